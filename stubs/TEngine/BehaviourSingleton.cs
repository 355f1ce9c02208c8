// Stand-in for TEngine's BehaviourSingleton<T>: a plain-object singleton that the frame loop drives:
// Update/FixedUpdate/LateUpdate each frame when the class carries the matching attribute.
using System;
using System.Collections.Generic;

namespace TEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UpdateAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class FixedUpdateAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class LateUpdateAttribute : Attribute
    {
    }

    public abstract class BaseBehaviourSingleton
    {
        public virtual void Update()
        {
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual void LateUpdate()
        {
        }
    }

    public abstract class BehaviourSingleton<T> : BaseBehaviourSingleton where T : BehaviourSingleton<T>, new()
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                    BehaviourSingletons.Add(sInstance, () => sInstance = null);
                }
                return sInstance;
            }
        }
    }

    internal static class BehaviourSingletons
    {
        private static readonly List<BaseBehaviourSingleton> mAll = new List<BaseBehaviourSingleton>();
        private static readonly List<Action> mDrops = new List<Action>();

        public static void Add(BaseBehaviourSingleton singleton, Action drop)
        {
            Driver.Ensure();
            mAll.Add(singleton);
            mDrops.Add(drop);
        }

        public static void Update()
        {
            foreach (var s in mAll.ToArray())
            {
                if (s.GetType().IsDefined(typeof(UpdateAttribute), true))
                {
                    s.Update();
                }
            }
        }

        public static void FixedUpdate()
        {
            foreach (var s in mAll.ToArray())
            {
                if (s.GetType().IsDefined(typeof(FixedUpdateAttribute), true))
                {
                    s.FixedUpdate();
                }
            }
        }

        public static void LateUpdate()
        {
            foreach (var s in mAll.ToArray())
            {
                if (s.GetType().IsDefined(typeof(LateUpdateAttribute), true))
                {
                    s.LateUpdate();
                }
            }
        }

        public static void Reset()
        {
            foreach (var d in mDrops)
            {
                d();
            }
            mAll.Clear();
            mDrops.Clear();
        }
    }
}
