// Stands in for the Unity engine's Object: names, the "destroyed equals null" rule, Instantiate,
// Destroy (end of frame or after a delay) and DontDestroyOnLoad.
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// Equal to null once destroyed (lists of objects rely on this too).
        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// Clones a GameObject with its hierarchy (the game instantiates nothing else).
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Cloner.Clone((GameObject)(Object)original);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// Takes effect at the end of the frame in which `t` seconds have passed.
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) PlayerLoop.ScheduleDestroy(obj, t);
        }

        /// There is one scene and it is never unloaded, so every object already stays.
        public static void DontDestroyOnLoad(Object target) { }
    }
}
