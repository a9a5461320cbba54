// Stand-in for the Unity engine: Transform hierarchy with real local/world math, and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only Self is declared; Unity also has World, with value 0.
    /// </summary>
    public enum Space
    {
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition_;
        Quaternion localRotation_ = Quaternion.identity;
        Vector3 localScale_ = Vector3.one;

        public Vector3 localPosition
        {
            get => localPosition_;
            set => localPosition_ = value;
        }

        public Quaternion localRotation
        {
            get => localRotation_;
            set => localRotation_ = Quaternion.Normalize(value);
        }

        public Vector3 localScale
        {
            get => localScale_;
            set => localScale_ = value;
        }

        public Vector3 position
        {
            get => parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_);
            set => localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation_ : parent_.rotation * localRotation_;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation_.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition_ + localRotation_ * Vector3.Scale(localScale_, p);
            return parent_ == null ? v : parent_.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parent_ == null ? p : parent_.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation_) * (v - localPosition_);
            return new Vector3(Div(v.x, localScale_.x), Div(v.y, localScale_.y), Div(v.z, localScale_.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        // Only rotations about the object's own axes are asked for.
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => localRotation = localRotation_ * Quaternion.Euler(eulers);
        /// <summary>
        /// The space argument is passed on and then ignored, so a world-space rotation turns about
        /// the object's own axes here, unlike Unity.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);

        public Transform parent => parent_;
        public Transform root => parent_ == null ? this : parent_.root;
        /// <summary>
        /// Root transforms report 0 here and SetSiblingIndex leaves them in place, while Unity
        /// keeps an order among a scene's roots.
        /// </summary>
        public int GetSiblingIndex() => parent_ == null ? 0 : parent_.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parent_ != null)
            {
                parent_.children.Remove(this);
                parent_.children.Insert(Mathf.Clamp(index, 0, parent_.children.Count), this);
            }
        }

        // A direct child by name, or a path "a/b" down the children.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshTree(gameObject);
        }

        internal void SetParentRaw(Transform p)
        {
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
        }

        internal virtual void CopyFrom(Transform src)
        {
            localPosition_ = src.localPosition_;
            localRotation_ = src.localRotation_;
            localScale_ = src.localScale_;
        }

        // Hands the place in the hierarchy over to a replacement transform on the same object.
        internal void MoveTo(Transform other)
        {
            Transform p = parent_;
            int index = GetSiblingIndex();
            SetParentRaw(null);
            other.SetParentRaw(p);
            other.SetSiblingIndex(index);
            foreach (Transform c in children.ToArray())
            {
                c.SetParentRaw(other);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // With anchors together, the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            // Anchors, pivot, sizeDelta and the parent's rect play no part here; Unity derives the
            // anchored position from them.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal override void CopyFrom(Transform src)
        {
            base.CopyFrom(src);
            if (src is RectTransform r)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
            }
        }
    }
}
