// Stands in for the Unity engine's Instantiate copy: clones a GameObject hierarchy as a new root
// named "<name>(Clone)" with each object's name, tag, layer, activeSelf and local transform, and for
// every component its saved fields (public or [SerializeField], walking base classes): values,
// strings, structs, engine object references (remapped into the clone when they point inside the
// original), arrays and List<T> of these, and [Serializable] plain classes copied deeply by the same
// rules. Other fields keep their initial values. Awake / OnEnable run once everything is copied.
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

        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // An asset: a shallow copy.
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneObjects(go, map);
            root.name = go.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Transform || !(kv.Key is Component)) continue;
                CopyFields(kv.Key, kv.Value, map, 0);
                Behaviour b = kv.Key as Behaviour;
                if (b != null) ((Behaviour)kv.Value).m_enabled = b.m_enabled;
            }
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                MonoBehaviour mb = kv.Value as MonoBehaviour;
                if (mb != null) PlayerLoop.behaviours.Add(mb);
            }
            PlayerLoop.Activate(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, src.activeSelf);
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = dst.AttachClone(c.GetType());
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject d = CloneObjects(child.gameObject, map);
                d.transform.AttachTo(dst.transform);
            }
            return dst;
        }

        static FieldInfo[] AllFields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return list.ToArray();
        }

        /// The fields the engine saves: public or [SerializeField], not static, const, readonly,
        /// [NonSerialized] or delegates; the engine's own base classes are not walked.
        static FieldInfo[] SavedFields(Type type)
        {
            FieldInfo[] found;
            if (fieldCache.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            found = list.ToArray();
            fieldCache[type] = found;
            return found;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SavedFields(src.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(src), f.FieldType, map, depth, out value)) f.SetValue(dst, value);
            }
        }

        /// The copy of a saved value; false for a type the engine does not save.
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
            {
                copy = value;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = value as Object;
                Object mapped;
                copy = o != null && map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            if (type.IsValueType)
            {
                // A struct: copied by value, with its saved fields copied by the same rules.
                if (value == null) return false;
                if (type.Namespace != "UnityEngine") CopyFields(value, value, map, depth + 1);
                copy = value;
                return true;
            }
            if (depth > 7) return false;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Type et = type.GetElementType();
                Array a = value as Array;
                if (a == null) { copy = Array.CreateInstance(et, 0); return Saves(et); }
                if (!Saves(et)) return false;
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (TryCopy(a.GetValue(i), et, map, depth + 1, out e)) na.SetValue(e, i);
                }
                copy = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                if (!Saves(et)) return false;
                IList nl = (IList)Activator.CreateInstance(type);
                IList l = value as IList;
                if (l != null)
                    foreach (object item in l)
                    {
                        object e;
                        TryCopy(item, et, map, depth + 1, out e);
                        nl.Add(e);
                    }
                copy = nl;
                return true;
            }
            if (type.IsClass && type != typeof(object) && Marked(type) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsAbstract
                && !typeof(IEnumerable).IsAssignableFrom(type))
            {
                if (value == null) return true;
                ConstructorInfo ctor = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                object n = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(value.GetType());
                CopyFields(value, n, map, depth + 1);
                copy = n;
                return true;
            }
            return false;
        }

        static bool Marked(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// Whether the engine saves values of this type.
        static bool Saves(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t)
                || t.IsValueType || (t.IsClass && t != typeof(object) && Marked(t) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));
        }
    }
}
