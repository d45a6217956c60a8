// Stands in for the Unity engine's Transform: parent and children, local and world position,
// rotation and scale (setting `parent` keeps the world values), euler angles read back in
// [0, 360), Find / FindChild, GetChild, foreach over the children, TransformPoint and
// InverseTransformPoint.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;
        // The euler angles last set, so they read back as set (normalised) rather than recomputed.
        Vector3? m_euler;

        internal Transform() { }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; m_euler = null; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_euler.HasValue ? Normalise(m_euler.Value) : m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); m_euler = value; }
        }

        static Vector3 Normalise(Vector3 e)
        {
            return new Vector3(Quaternion.Wrap(e.x), Quaternion.Wrap(e.y), Quaternion.Wrap(e.z));
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        /// A point in this transform's local space, in world space.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, point);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }

        /// A world point in this transform's local space.
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_parent == null ? point : m_parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(p.x, m_localScale.x), Div(p.y, m_localScale.y), Div(p.z, m_localScale.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // --- hierarchy ---

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// Re-parents; with worldPositionStays the world position, rotation and scale are kept.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            for (Transform t = p; t != null; t = t.m_parent)
                if (t == this) { Debug.LogError("A transform cannot be parented under itself"); return; }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Quaternion oldLocal = m_localRotation;
            Vector3? euler = m_euler;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                if (m_localRotation == oldLocal) { m_localRotation = oldLocal; m_euler = euler; }
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                if (isActive) PlayerLoop.Activate(gameObject);
                else PlayerLoop.Deactivate(gameObject);
            }
        }

        /// For clones: the same local values, and a place under `p` without any re-parenting work.
        internal void CopyLocal(Transform src)
        {
            m_localPosition = src.m_localPosition;
            m_localRotation = src.m_localRotation;
            m_localScale = src.m_localScale;
            m_euler = src.m_euler;
        }

        internal void AttachTo(Transform p)
        {
            m_parent = p;
            p.children.Add(this);
        }

        internal void DetachFromParent()
        {
            // By reference: a destroyed transform no longer equals itself under Object's ==.
            if (m_parent != null) m_parent.children.RemoveAll(t => ReferenceEquals(t, this));
            m_parent = null;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// A child by name (inactive ones too), or a path "a/b" below this transform.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        /// The children at the time of the call, so the loop may re-parent or destroy them.
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
