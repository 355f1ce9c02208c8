// Stand-in for UnityEngine.GameObject: components, active state (Awake/OnEnable/OnDisable as Unity calls them),
// the hierarchy's component searches, tags, layers and SendMessage.
// Stand-in only: GameObject.CreateAsset(name) makes an object outside the scene (a prefab): its components never
// get messages; Object.Instantiate copies it into the scene, where the copy wakes up.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> sScene = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> sMessageCache = new Dictionary<(Type, string), MethodInfo>();

        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mAsset;
        internal bool mDontDestroy;
        internal bool mDying;
        private bool mActiveSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            sScene.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name);
            go.mAsset = true;
            sScene.Remove(go);
            return go;
        }

        public Transform transform => mTransform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, unlike Unity, which logs an error and refuses a layer outside 0
        /// to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => mActiveSelf;

        /// <summary>
        /// A destroyed object reads as inactive here, unlike Unity, which throws when a property of
        /// a destroyed GameObject is read.
        /// </summary>
        public bool activeInHierarchy =>
            mActiveSelf && !mAsset && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was != activeInHierarchy)
            {
                ActiveChanged(value);
            }
        }

        // Called after this object's activeInHierarchy changed: wakes or disables the subtree.
        internal void ActiveChanged(bool now)
        {
            foreach (Component c in mComponents.ToArray())
            {
                if (now)
                {
                    c.Wake();
                }
                else
                {
                    c.Sleep();
                }
            }
            foreach (Transform child in mTransform.mChildren.ToArray())
            {
                if (child.gameObject.mActiveSelf)
                {
                    child.gameObject.ActiveChanged(now);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Only the attribute's first type is added here, unlike Unity, which also adds the
            // second and third types a RequireComponent can name.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = Attach(type);
            if (activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        // Creates the component without messages (AddComponent and Instantiate send them).
        internal Component Attach(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(mTransform is RectTransform))
                {
                    var rt = new RectTransform();
                    rt.mGameObject = this;
                    rt.TakeOver(mTransform);
                    mComponents[mComponents.IndexOf(mTransform)] = rt;
                    mTransform = rt;
                }
                return mTransform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = mTransform; t != null; t = t.mParent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default;
        }

        private void Collect<T>(List<T> list, bool includeInactive, bool selfOnly)
        {
            if (!selfOnly && !includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in mComponents)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            if (!selfOnly)
            {
                foreach (Transform child in mTransform.mChildren)
                {
                    child.gameObject.Collect(list, includeInactive, false);
                }
            }
        }

        // Calls the named method (no argument, or one that takes the value) on every MonoBehaviour of the object.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in mComponents.ToArray())
            {
                if (!(c is MonoBehaviour) || c.mDestroyed)
                {
                    continue;
                }
                MethodInfo m = FindMessage(c.GetType(), methodName);
                if (m != null)
                {
                    received = true;
                    c.Call(m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver on {name}");
            }
        }

        private static MethodInfo FindMessage(Type type, string methodName)
        {
            if (!sMessageCache.TryGetValue((type, methodName), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                sMessageCache[(type, methodName)] = found;
            }
            return found;
        }

        internal override void DestroyNow()
        {
            if (mDestroyed || mDying)
            {
                return;
            }
            mDying = true;
            var all = new List<GameObject>();
            Gather(all);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.mComponents.ToArray())
                {
                    c.Sleep();
                }
            }
            foreach (GameObject go in all)
            {
                go.mDying = true;
                foreach (Component c in go.mComponents.ToArray())
                {
                    c.DestroyNow();
                }
            }
            foreach (GameObject go in all)
            {
                go.mDestroyed = true;
            }
            mTransform.mParent?.mChildren.Remove(mTransform);
            mTransform.mParent = null;
        }

        private void Gather(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform child in mTransform.mChildren)
            {
                child.gameObject.Gather(all);
            }
        }
    }
}
