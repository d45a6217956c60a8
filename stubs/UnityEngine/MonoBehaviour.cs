// Stands in for the Unity engine's MonoBehaviour and coroutines: StartCoroutine (an IEnumerator,
// or a method by name with one argument), WaitForSeconds, yields of null / any other value (one
// frame), plus print.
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
        internal bool done;
        double waitUntil = double.NegativeInfinity;
        int lastStepFrame;

        /// Runs the routine to its next yield and records how long it waits.
        internal void Step()
        {
            lastStepFrame = PlayerLoop.frameCount;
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
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            waitUntil = wait != null ? PlayerLoop.time + wait.seconds - 1e-6 : double.NegativeInfinity;
        }

        /// Ready to run again in this frame's coroutine pass.
        internal bool Ready()
        {
            return !done && lastStepFrame != PlayerLoop.frameCount && PlayerLoop.time >= waitUntil;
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
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started: the game object '" + name + "' is inactive");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        /// Starts the coroutine method of that name (public or not) with its one argument.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value);
            return StartCoroutine((IEnumerator)m.Invoke(this, new object[] { value }));
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Finish();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
