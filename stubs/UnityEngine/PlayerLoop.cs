// Stands in for the Unity engine's player loop and scene (the stand-in's own API, shared by the host
// and the tests): Awake/OnEnable on activation, Start before the first Update, Update, coroutines,
// end-of-frame and delayed Destroy, OnApplicationQuit, and a Reset between runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// Seconds per frame.
        internal const float Step = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        internal static double time;
        internal static int frameCount;

        /// One frame: Start for new behaviours, Update, coroutines, then the destroys due.
        public static void Frame()
        {
            frameCount++;
            time += Step;

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !mb.enableCalled) continue;
                mb.started = true;
                Messages.Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.enableCalled) Messages.Call(mb, "Update");
            foreach (MonoBehaviour mb in behaviours.ToArray())
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (c.Ready()) c.Step();
            // Destroys wait for the end of the frame, so no behaviour above was destroyed.
            DestroyDue();
        }

        /// Runs as many whole frames as `seconds` needs (at least one).
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// OnApplicationQuit to every behaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                Messages.Call(mb, "OnApplicationQuit");
        }

        /// Destroys every object (OnDisable / OnDestroy run) and clears the scene and the clock.
        /// PlayerPrefs in memory are kept.
        public static void Reset()
        {
            Application.isPlaying = true;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            time = 0;
            frameCount = 0;
            Input.downFrame = 0;
            Debug.log.Clear();
        }

        // --- scene bookkeeping used by the engine classes ---

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        /// The object became active in the hierarchy: Awake / OnEnable, parents before children.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && go.activeInHierarchy) Wake(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// The object left the hierarchy's active part: OnDisable, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                mb.StopAllCoroutines();
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy) return;
            if (mb.m_enabled) Wake(mb);
            else if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + t - 1e-6));
        }

        static void DestroyDue()
        {
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                var p = pendingDestroys[i];
                if (p.Value > time) continue;
                pendingDestroys.RemoveAt(i--);
                if (p.Key.destroyed) continue;
                if (p.Key is GameObject) DestroyNow((GameObject)p.Key);
                else if (p.Key is Component) DestroyNow((Component)p.Key);
                else p.Key.destroyed = true;
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken) Messages.Call(mb, "OnDestroy");
                c.destroyed = true;
                if (mb != null) behaviours.Remove(mb);
            }
            go.destroyed = true;
            go.transform.DetachFromParent();
            objects.Remove(go);
        }

        static void DestroyNow(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }
    }

    /// Finds and calls the engine's message methods (Awake, Update, SendMessage targets...) by
    /// name, public or not, declared on the class or a base class.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo[] Candidates(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.GetParameters().Length > 1) continue;
                    if (list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) continue;
                    list.Add(m);
                }
            }
            found = list.ToArray();
            cache[key] = found;
            return found;
        }

        /// The method that best takes `value`: one whose parameter accepts it, else one with none.
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo none = null, loose = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; continue; }
                Type pt = ps[0].ParameterType;
                if (value != null && pt.IsInstanceOfType(value)) return m;
                if (value == null && loose == null) loose = m;
            }
            if (value != null) return none;
            return none ?? loose;
        }

        internal static object Arg(MethodInfo m, object value)
        {
            Type pt = m.GetParameters()[0].ParameterType;
            if (value == null && pt.IsValueType) return Activator.CreateInstance(pt);
            return value;
        }

        /// Calls the method of that name if the behaviour has one.
        internal static void Send(MonoBehaviour mb, string name, object value)
        {
            Invoke(mb, Find(mb.GetType(), name, value), value);
        }

        /// An exception in the method is logged and the caller goes on, as in the engine.
        static void Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new object[] { Arg(m, value) } : null;
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// An engine message: the method of that name taking no parameter.
        internal static void Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            MethodInfo m;
            if (!messageCache.TryGetValue(key, out m))
            {
                m = Array.Find(Candidates(key.Item1, name), x => x.GetParameters().Length == 0);
                messageCache[key] = m;
            }
            Invoke(mb, m, null);
        }
    }
}
