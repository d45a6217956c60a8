// Stands in for the Unity engine's MonoBehaviour and coroutines: StartCoroutine (an IEnumerator,
// or a method by name with one argument), StopCoroutine, StopAllCoroutines, WaitForSeconds,
// yields of null / any value (one frame) and nested coroutines, plus print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// A running coroutine: steps with the player loop until its routine ends or it is stopped.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal double waitUntil = double.NegativeInfinity;
        internal Coroutine waitFor;
        // The coroutine that waits for this one; it goes on as soon as this one ends.
        internal Coroutine waiter;
        internal int lastStepFrame;

        /// Runs the routine to its next yield and records what it waits for.
        internal void Step()
        {
            lastStepFrame = PlayerLoop.frameCount;
            waitFor = null;
            waitUntil = double.NegativeInfinity;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                Finish();
                Coroutine w = waiter;
                if (w != null && !w.done && w.waitFor == this && !w.owner.destroyed) w.Step();
                return;
            }
            object y = routine.Current;
            if (y is WaitForSeconds) waitUntil = PlayerLoop.time + ((WaitForSeconds)y).seconds - 1e-6;
            else if (y is Coroutine) waitFor = (Coroutine)y;
            else if (y is IEnumerator) waitFor = owner.StartCoroutine((IEnumerator)y);
            if (waitFor != null && !waitFor.done) waitFor.waiter = this;
        }

        /// Ready to run again in this frame's coroutine pass.
        internal bool Ready()
        {
            if (done || lastStepFrame == PlayerLoop.frameCount) return false;
            if (waitFor != null) return waitFor.done;
            return PlayerLoop.time >= waitUntil;
        }

        internal void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        /// Starts the coroutine method of that name (public or not) with its one argument.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { Messages.Arg(m, value) } : null;
            IEnumerator routine = m.Invoke(this, args) as IEnumerator;
            return routine == null ? null : Begin(routine, methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.methodName == methodName) c.Finish();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.routine == routine) c.Finish();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Finish();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
