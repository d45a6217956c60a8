// Stand-in for NGUI's EventDelegate: a call kept as a plain delegate, or as a target behaviour and
// a method name (serializable, so Instantiate copies it and a view can point at a private handler).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    /// <summary>The object handed to a method that takes one parameter.</summary>
    public UnityEngine.Object parameter;
    Callback mCallback;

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
    /// Runs the call. A named method is found on the target's class and its bases, public or not,
    /// as SendMessage finds it: one with a parameter gets the parameter (or its type's default).
    /// Nothing runs once the target is destroyed.
    /// </summary>
    public void Execute()
    {
        if (mCallback != null)
            mCallback();
        else if (mTarget != null)
            Messages.Send(mTarget, mMethodName, parameter);
    }

    /// <summary>Runs every delegate of the list in order (the list may change while it runs).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
            list[i].Execute();
    }
}
