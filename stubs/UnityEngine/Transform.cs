// Stands in for the Unity engine's Transform: parent and children, local and world position,
// rotation and scale (setting `parent` keeps the world values), euler angles read back in
// [0, 360), Find / FindChild, GetChild, foreach over the children and InverseTransformPoint.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        Quaternion m_localRotation = Quaternion.identity;
        // The euler angles last set, so they read back as set (normalised) rather than recomputed.
        Vector3? m_euler;

        internal Transform() { }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; m_euler = null; }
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
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
        }

        Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        /// A point in this transform's local space, in world space.
        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + m_localRotation * Vector3.Scale(localScale, point);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }

        /// A world point in this transform's local space.
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_parent == null ? point : m_parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(m_localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        // A window tweened from scale zero has no inverse: its points all map to its origin.
        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // --- hierarchy ---

        /// Re-parents, keeping the world position, rotation and scale.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (value == m_parent) return;
                bool wasActive = gameObject.activeInHierarchy;
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                if (m_parent != null) m_parent.children.Remove(this);
                m_parent = value;
                if (value != null) value.children.Add(this);
                position = wp;
                // The local rotation (and the euler angles set) change only if the turn differs.
                Quaternion local = value == null ? wr : Quaternion.Inverse(value.rotation) * wr;
                if (Quaternion.Dot(local, m_localRotation) < 0.999999f) localRotation = local;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                bool isActive = gameObject.activeInHierarchy;
                if (wasActive != isActive)
                {
                    if (isActive) PlayerLoop.Activate(gameObject);
                    else PlayerLoop.Deactivate(gameObject);
                }
            }
        }

        /// For clones: the same local values.
        internal void CopyLocal(Transform src)
        {
            localPosition = src.localPosition;
            m_localRotation = src.m_localRotation;
            localScale = src.localScale;
            m_euler = src.m_euler;
        }

        /// For clones: a place under `p` without any re-parenting work.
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

        /// A child by name (inactive ones too).
        public Transform Find(string name)
        {
            foreach (Transform c in children)
                if (c.name == name) return c;
            return null;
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
