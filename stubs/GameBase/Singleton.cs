// Stand-in for TEngine's GameBase.Singleton<T> and ISingleton: a lazily created plain-object singleton,
// stored before its Init() runs (Init may reach Instance again), with Dispose() and Release().
// Stand-in only: EngineLoop.OnReset drops every instance.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameBase
{
    public interface ISingleton
    {
        void Dispose();
        void Release();
    }

    public abstract class Singleton<T> : ISingleton where T : Singleton<T>
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = (T)Activator.CreateInstance(typeof(T), true);
                    SingletonReset.Track(() => sInstance = null);
                    sInstance.Init();
                }
                return sInstance;
            }
        }

        public static bool IsValid => sInstance != null;

        protected virtual void Init()
        {
        }

        public virtual void Dispose()
        {
        }

        public void Release()
        {
            if (sInstance == this)
            {
                sInstance = null;
            }
        }
    }

    internal static class SingletonReset
    {
        private static readonly List<Action> mDrops = new List<Action>();
        private static bool mHooked;

        public static void Track(Action drop)
        {
            if (!mHooked)
            {
                mHooked = true;
                EngineLoop.OnReset += () =>
                {
                    foreach (var d in mDrops.ToArray())
                    {
                        d();
                    }
                    mDrops.Clear();
                };
            }
            mDrops.Add(drop);
        }
    }
}
