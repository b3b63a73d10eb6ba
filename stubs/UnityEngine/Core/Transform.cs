// Stand-in for Unity's UnityEngine.Transform (the engine is not available here).
// Position, rotation and scale relative to the parent; world values are composed up the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_localRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);

        internal Transform() { }

        // ---- local values ------------------------------------------------------------------

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = TMath.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        // ---- world values ------------------------------------------------------------------

        public Vector3 position
        {
            get { return IsRoot ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = IsRoot ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return IsRoot ? m_localRotation : TMath.Mul(m_parent.rotation, m_localRotation); }
            set
            {
                Quaternion q = TMath.Normalize(value);
                m_localRotation = IsRoot ? q : TMath.Normalize(TMath.Mul(TMath.Inverse(m_parent.rotation), q));
            }
        }

        /// World scale, ignoring rotation between the levels (as Unity's lossy approximation does for aligned axes).
        public Vector3 lossyScale
        {
            get { return IsRoot ? m_localScale : TMath.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward { get { return TMath.Rotate(rotation, new Vector3(0f, 0f, 1f)); } }

        bool IsRoot { get { return (object)m_parent == null; } }

        // ---- space conversions ---------------------------------------------------------------

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = TMath.Add(m_localPosition, TMath.Rotate(m_localRotation, TMath.Scale(m_localScale, position)));
            return IsRoot ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = IsRoot ? position : m_parent.InverseTransformPoint(position);
            p = TMath.Rotate(TMath.Inverse(m_localRotation), TMath.Sub(p, m_localPosition));
            return TMath.Scale(p, TMath.Reciprocal(m_localScale));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return TMath.Rotate(rotation, direction);
        }

        public void Translate(Vector3 translation)
        {
            position = TMath.Add(position, TransformDirection(translation));
        }

        public void LookAt(Transform target) { LookAt(target.position, new Vector3(0f, 1f, 0f)); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0f, 1f, 0f)); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = TMath.Sub(worldPosition, position);
            if (TMath.Dot(dir, dir) < 1e-12f) return;
            rotation = TMath.LookRotation(dir, worldUp);
        }

        // ---- hierarchy ---------------------------------------------------------------------

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent)) return;
            for (Transform t = parent; (object)t != null; t = t.m_parent)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot make a transform its own descendant.");

            bool wasActive = m_gameObject.activeInHierarchy;
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;

            if ((object)m_parent != null) m_parent.m_children.Remove(this);
            m_parent = parent;
            if ((object)parent != null) parent.m_children.Add(this);

            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = IsRoot ? new Vector3(1f, 1f, 1f) : m_parent.lossyScale;
                m_localScale = TMath.Scale(worldScale, TMath.Reciprocal(ps));
            }

            if (m_gameObject.m_inScene && wasActive != m_gameObject.activeInHierarchy)
                EngineLoop.OnActiveInHierarchyChanged(m_gameObject);
        }

        public int childCount { get { return m_children.Count; } }

        public Transform GetChild(int index)
        {
            // Out of range this stub throws ArgumentOutOfRangeException, while Unity throws a
            // UnityException with the same message.
            if (index < 0 || index >= m_children.Count) throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            return m_children[index];
        }

        /// The child with this name, or a path "a/b/c" of child names; null if absent. Inactive children count.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_children)
                    if (c.name == part) { found = c; break; }
                if ((object)found == null) return null;
                t = found;
            }
            return t;
        }

        /// Legacy name of Find.
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator()
        {
            // This stub enumerates a copy of the child list, so reparenting children inside a
            // foreach visits each of them, while Unity's enumerator reads the live children by
            // index and can skip some.
            return new List<Transform>(m_children).GetEnumerator();
        }

        public void SetSiblingIndex(int index)
        {
            // On a root transform this stub does nothing, while Unity reorders root objects in the
            // scene.
            if (IsRoot) return;
            List<Transform> list = m_parent.m_children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // Values copied when the transform is replaced by a RectTransform or cloned.
        internal virtual void CopyFrom(Transform other)
        {
            m_localPosition = other.m_localPosition;
            m_localRotation = other.m_localRotation;
            m_localScale = other.m_localScale;
        }
    }

    // Vector and quaternion arithmetic for Transform, on the plain x/y/z(/w) fields.
    // Rotations follow Unity: Euler angles in degrees applied Z, then X, then Y.
    internal static class TMath
    {
        public static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Reciprocal(Vector3 v)
        {
            return new Vector3(v.x == 0f ? 0f : 1f / v.x, v.y == 0f ? 0f : 1f / v.y, v.z == 0f ? 0f : 1f / v.z);
        }

        static Vector3 Normalize(Vector3 v)
        {
            float len = (float)Math.Sqrt(Dot(v, v));
            return len < 1e-9f ? new Vector3(0f, 0f, 0f) : new Vector3(v.x / len, v.y / len, v.z / len);
        }

        public static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-9f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        public static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v);
            t = new Vector3(2f * t.x, 2f * t.y, 2f * t.z);
            Vector3 c = Cross(u, t);
            return new Vector3(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = Normalize(forward);
            Vector3 r = Cross(up, f);
            if (Dot(r, r) < 1e-12f) r = Cross(Math.Abs(f.x) < 0.9f ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 0f, 1f), f);
            r = Normalize(r);
            Vector3 u = Cross(f, r);
            // Columns r, u, f form the rotation matrix.
            double m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            double trace = m00 + m11 + m22, qx, qy, qz, qw;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
            }
            return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }
    }
}
