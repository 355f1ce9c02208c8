// Stand-in for UnityEngine.Transform: parenting (activation follows the parent), local and world position,
// rotation and scale, child lookup by path, sibling order, and point conversions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition;
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = Vector3.one;

        internal Transform()
        {
        }

        public virtual Vector3 localPosition
        {
            get => mLocalPosition;
            set => mLocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => mLocalRotation;
            set => mLocalRotation = value;
        }

        public Vector3 localScale
        {
            get => mLocalScale;
            set => mLocalScale = value;
        }

        public Vector3 position
        {
            get => mParent != null ? mParent.TransformPoint(localPosition) : localPosition;
            set => localPosition = mParent != null ? mParent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation;
            set => mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value;
        }

        public Vector3 lossyScale => mParent != null ? Vector3.Scale(mParent.lossyScale, mLocalScale) : mLocalScale;

        /// <summary>
        /// This is write-only here, while Unity's localEulerAngles can also be read back.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set => mLocalRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => mParent;
            set => SetParent(value, true);
        }

        public Transform root => mParent != null ? mParent.root : this;
        public int childCount => mChildren.Count;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(newParent, null) || newParent.mDestroyed)
            {
                newParent = null;
            }
            if (newParent == mParent)
            {
                return;
            }
            for (Transform t = newParent; t != null; t = t.mParent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent: a transform cannot be parented to its own child.");
                    return;
                }
            }
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            mParent?.mChildren.Remove(this);
            mParent = newParent;
            newParent?.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != go.activeInHierarchy)
            {
                go.ActiveChanged(!was);
            }
        }

        private static float Div(float a, float b) => b == 0f ? a : a / b;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.mChildren)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        /// <summary>
        /// On a root transform this does nothing, while Unity reorders root objects within the
        /// scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (mParent == null)
            {
                return;
            }
            List<Transform> list = mParent.mChildren;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < mChildren.Count; i++)
            {
                yield return mChildren[i];
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
            return mParent != null ? mParent.TransformPoint(v) : v;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = mParent != null ? mParent.InverseTransformPoint(p) : p;
            v = Quaternion.Inverse(mLocalRotation) * (v - localPosition);
            return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
        }

        internal virtual void CopyFrom(Transform src)
        {
            mLocalPosition = src.mLocalPosition;
            mLocalRotation = src.mLocalRotation;
            mLocalScale = src.mLocalScale;
        }

        // A RectTransform replacing this transform on its object keeps its place in the hierarchy.
        internal void TakeOver(Transform old)
        {
            CopyFrom(old);
            mParent = old.mParent;
            if (mParent != null)
            {
                mParent.mChildren[mParent.mChildren.IndexOf(old)] = this;
            }
            localPosition = old.localPosition;
            foreach (Transform c in old.mChildren)
            {
                c.mParent = this;
                mChildren.Add(c);
            }
            old.mChildren.Clear();
            old.mParent = null;
            old.mDestroyed = true;
        }
    }
}
