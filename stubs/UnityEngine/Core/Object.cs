// Stand-in for UnityEngine.Object: Unity's == null for destroyed objects, Destroy at the end of the frame,
// DontDestroyOnLoad, FindObjectsOfType and Instantiate (a deep copy of the hierarchy, see Cloner).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextId;
        private readonly int mId = ++sNextId;
        private string mName;
        internal bool mDestroyed;

        public virtual string name
        {
            get => mName;
            set => mName = value;
        }

        public int GetInstanceID() => mId;

        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.mDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => mId;
        public override string ToString() => (mName ?? "") + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f)
        {
            if (Alive(obj))
            {
                EngineLoop.QueueDestroy(obj, t);
            }
        }

        internal virtual void DestroyNow()
        {
            mDestroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.mDontDestroy = true;
            }
        }

        /// <summary>
        /// Only components of live, active objects in the scene are found here, so asking for
        /// GameObject or another non-component type gives an empty array, unlike Unity, which
        /// returns those objects too.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in GameObject.sScene)
            {
                if (!go.mDestroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.mComponents)
                    {
                        if (c is T t && !c.mDestroyed)
                        {
                            list.Add(t);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, false, null, null);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            Cloner.Clone(original, parent, worldPositionStays, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, false, position, rotation);
    }
}
