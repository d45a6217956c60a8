// Stand-in for NGUI's EventDelegate: a call kept as a plain delegate, or as a target behaviour and
// a method name (serializable, so Instantiate copies it and a view can point at a private handler).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    /// <summary>The object handed to a method that takes one parameter (NGUI's bound parameter).</summary>
    public UnityEngine.Object parameter;
    [NonSerialized] Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>
    /// Runs the call. A named method is looked up on the target's class and its bases, public or
    /// not; one with a parameter gets the bound parameter, or else that parameter's default value. Returns false when there is
    /// nothing to call (no callback, a destroyed target or no such method).
    /// </summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }

        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
            return false;

        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                if (method.Name != mMethodName)
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length > 1)
                    continue;

                object[] args = new object[parameters.Length];
                if (parameters.Length == 1)
                {
                    Type pt = parameters[0].ParameterType;
                    if (parameter != null && pt.IsInstanceOfType(parameter))
                        args[0] = parameter;
                    else
                        args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                }
                try
                {
                    method.Invoke(mTarget, args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
        }

        Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
        return false;
    }

    /// <summary>Runs every delegate of the list in order (the list may change while it runs).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null)
                del.Execute();
        }
    }
}
