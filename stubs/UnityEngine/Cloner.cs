// Stands in for the Unity engine's Instantiate copy: clones a GameObject hierarchy as a new root
// named "<name>(Clone)" with each object's name, tag, activeSelf and local transform, and for every
// component its saved fields (public or [SerializeField], walking base classes): values, strings,
// structs, engine object references (remapped into the clone when they point inside the original),
// arrays and List<T> of these, and [Serializable] plain classes copied by the same rules. Other
// fields keep their initial values. Awake / OnEnable run once everything is copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneObjects(original, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Transform || !(kv.Key is Component)) continue;
                CopyFields(kv.Key, kv.Value, map);
                Behaviour b = kv.Key as Behaviour;
                if (b != null) ((Behaviour)kv.Value).m_enabled = b.m_enabled;
                MonoBehaviour mb = kv.Value as MonoBehaviour;
                if (mb != null) PlayerLoop.behaviours.Add(mb);
            }
            PlayerLoop.Activate(root);
            return root;
        }

        static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, src.activeSelf);
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = dst.Attach(c.GetType());
            foreach (Transform child in src.transform.children)
                CloneObjects(child.gameObject, map).transform.AttachTo(dst.transform);
            return dst;
        }

        /// The fields the engine saves: public or [SerializeField], not static, readonly or
        /// delegates; the engine's own base classes are not walked.
        static FieldInfo[] SavedFields(Type type)
        {
            FieldInfo[] found;
            if (fieldCache.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            found = list.ToArray();
            fieldCache[type] = found;
            return found;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SavedFields(src.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
            }
        }

        /// The copy of a saved value; false for a type the engine does not save. A missing array or
        /// list is saved as an empty one.
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (type.IsValueType || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped)) copy = mapped;
                return true;
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                Array a = value as Array ?? Array.CreateInstance(et, 0);
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    TryCopy(a.GetValue(i), et, map, out e);
                    na.SetValue(e, i);
                }
                copy = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(type);
                if (value != null)
                    foreach (object item in (IList)value)
                    {
                        object e;
                        TryCopy(item, et, map, out e);
                        nl.Add(e);
                    }
                copy = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                if (value == null) return true;
                copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
