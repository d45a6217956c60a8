// Stands in for the Unity engine's Component and Behaviour: the link to the GameObject, its
// transform, tag and name, GetComponent lookups, and Behaviour.enabled with OnEnable / OnDisable.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_gameObject;

        internal void Attach(GameObject go)
        {
            m_gameObject = go;
        }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        /// <summary>
        /// Read only in this stub, unlike the Unity engine, where Component.tag can also be set and
        /// then retags the game object.
        /// </summary>
        public string tag { get { return m_gameObject.tag; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !destroyed) PlayerLoop.EnabledChanged(mb);
            }
        }
    }
}
