// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour: the messages (Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy) found by name and sent as Unity sends them; an exception
// thrown from a message is logged and the caller goes on. Coroutines are run by the EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken;
        internal bool mEnabledCalled;
        internal bool mStarted;
        internal Messages mMessages;

        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject?.mTransform;

        public override string name
        {
            get => mGameObject?.name;
            set => mGameObject.name = value;
        }

        public string tag
        {
            get => mGameObject.tag;
            set => mGameObject.tag = value;
        }

        /// <summary>
        /// This is a plain string comparison, so a tag that was never defined gives false here,
        /// where Unity reports it as an error.
        /// </summary>
        public bool CompareTag(string t) => mGameObject.tag == t;
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => mGameObject.GetComponent(type);
        public T[] GetComponents<T>() => mGameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => mGameObject.GetComponentInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            mGameObject.SendMessage(methodName, value, options);

        internal Messages Msg => mMessages ??= Messages.For(GetType());
        internal virtual bool EnabledSelf => true;

        // The object became (or was created) active in the hierarchy.
        internal void Wake()
        {
            if (mDestroyed || this is Transform || !mGameObject.activeInHierarchy)
            {
                return;
            }
            if (!mAwoken)
            {
                mAwoken = true;
                EngineLoop.Register(this);
                Call(Msg.Awake);
                if (mDestroyed || !mGameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (EnabledSelf && !mEnabledCalled)
            {
                mEnabledCalled = true;
                Call(Msg.OnEnable);
            }
        }

        // The object became inactive, the behaviour disabled, or it is being destroyed.
        internal void Sleep()
        {
            if (mEnabledCalled)
            {
                mEnabledCalled = false;
                if (!mGameObject.activeInHierarchy || mGameObject.mDying)
                {
                    EngineLoop.StopCoroutines(this);
                }
                Call(Msg.OnDisable);
            }
        }

        internal override void DestroyNow()
        {
            if (mDestroyed)
            {
                return;
            }
            if (this is Transform && !mGameObject.mDying)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            Sleep();
            EngineLoop.StopCoroutines(this);
            if (mAwoken)
            {
                Call(Msg.OnDestroy);
            }
            mDestroyed = true;
            mGameObject.mComponents.Remove(this);
        }

        internal void Call(MethodInfo m, object[] args = null)
        {
            if (m == null)
            {
                return;
            }
            try
            {
                object r = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message that returns an IEnumerator is started as a coroutine here. Unity
                // allows that for Start but not for Awake, OnEnable or Update.
                if (r is IEnumerator e && this is MonoBehaviour mb)
                {
                    mb.StartCoroutine(e);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    // The message methods a component type declares (any visibility, base classes included).
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> sCache = new Dictionary<Type, Messages>();

        /// <summary>
        /// Only these nine messages are looked up here. Others that Unity sends, such as
        /// OnValidate, OnApplicationQuit or the collision and trigger messages, are not found.
        /// </summary>
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy;

        public bool Ticks => Start != null || Update != null || FixedUpdate != null || LateUpdate != null || OnGUI != null;

        public static Messages For(Type type)
        {
            if (!sCache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    FixedUpdate = Find(type, "FixedUpdate"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnGUI = Find(type, "OnGUI"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                };
                sCache[type] = m;
            }
            return m;
        }

        private static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;

        internal override bool EnabledSelf => mEnabled;

        public bool enabled
        {
            get => mEnabled;
            set
            {
                if (mEnabled == value)
                {
                    return;
                }
                mEnabled = value;
                if (mDestroyed || mGameObject == null || !mGameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    Wake();
                }
                else
                {
                    Sleep();
                }
            }
        }

    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }
}
