// Stands in for the Unity engine's GameObject: components, activity in the hierarchy, tags,
// Find / FindGameObjectsWithTag and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_active = true;
        readonly Transform m_transform = new Transform();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            m_transform.Attach(this);
            components.Add(m_transform);
            PlayerLoop.objects.Add(this);
        }

        /// For clones: no scene work beyond registration.
        internal GameObject(string name, bool active) : this(name)
        {
            m_active = active;
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.m_active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_active || destroyed) return;
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now) PlayerLoop.Activate(this);
                else PlayerLoop.Deactivate(this);
            }
        }

        // --- components ---

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Attach(typeof(T));
            // A particle system comes with its renderer, as in the engine.
            if (c is ParticleSystem) AddComponent<ParticleSystemRenderer>();
            PlayerLoop.Added(c);
            return c;
        }

        /// A new component of that type on this object, with no lifecycle calls yet.
        internal Component Attach(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T && !c.destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// This object first, then its children depth first; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T && !c.destroyed) list.Add((T)(object)c);
            foreach (Transform child in go.m_transform.children)
                Collect(child.gameObject, includeInactive, list);
        }

        // --- messages ---

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// Calls the method of that name on every behaviour of this (active) object, public or not,
        /// with the value, or without it when the method takes no parameter.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Messages.Send(mb, methodName, value);
            }
        }

        // --- finding ---

        /// The first active object of that name, or at a path "a/b" (an object b under an object a).
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.name != parts[0] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.objects)
                if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
