// Stand-in for TEngine's GameModule (the module hub) and its small modules: Resource (assets by name through
// AssetLoader), Timer (driven by the frame loop), Audio (plays nothing, keeps volumes), ObjectPool; plus
// Version, Utility (Json via Newtonsoft, Unity coroutines on a hidden MonoBehaviour) and the stand-in-only
// driver object and reset (EngineLoop.OnReset closes windows, clears timers, events and singletons).
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace TEngine
{
    /// <summary>
    /// Each module is made on first access, which also hooks the reset once; a reset drops the UI,
    /// timer and procedure modules, while the resource, audio and object pool modules live on.
    /// </summary>
    public static class GameModule
    {
        private static UIModule mUI;
        private static ResourceModule mResource;
        private static TimerModule mTimer;
        private static AudioModule mAudio;
        private static ObjectPoolModule mObjectPool;
        private static ProcedureModule mProcedure;

        public static UIModule UI => Get(ref mUI);
        public static ResourceModule Resource => Get(ref mResource);
        public static TimerModule Timer => Get(ref mTimer);
        public static AudioModule Audio => Get(ref mAudio);
        public static ObjectPoolModule ObjectPool => Get(ref mObjectPool);
        public static ProcedureModule Procedure => Get(ref mProcedure);

        private static T Get<T>(ref T module) where T : class, new()
        {
            StubReset.Hook();
            return module ??= new T();
        }

        internal static void Reset()
        {
            mUI?.Drop();
            mUI = null;
            mTimer = null;
            mProcedure = null;
        }
    }

    public class ResourceModule
    {
        public T LoadAsset<T>(string location) where T : UnityEngine.Object
        {
            return AssetLoader.Load(location, typeof(T)) as T;
        }
    }

    public delegate void TimerHandler(params object[] args);

    public class TimerModule
    {
        private class Entry
        {
            public int Id;
            public TimerHandler Callback;
            public float Interval;
            public float Left;
            public bool Loop;
            public bool Unscaled;
            public object[] Args;
        }

        private readonly List<Entry> mTimers = new List<Entry>();
        private int mNextId;

        public int AddTimer(TimerHandler callback, float time, bool isLoop = false, bool isUnscaled = false, params object[] args)
        {
            Driver.Ensure();
            var e = new Entry { Id = ++mNextId, Callback = callback, Interval = time, Left = time, Loop = isLoop, Unscaled = isUnscaled, Args = args };
            mTimers.Add(e);
            return e.Id;
        }

        /// <summary>
        /// Timers are walked over a copy, so a callback may add or remove timers, and one removed
        /// earlier in the same pass is skipped; a looping timer keeps its overshoot, so interval 1
        /// with Left at -0.2 becomes 0.8.
        /// </summary>
        internal void Update()
        {
            foreach (var e in mTimers.ToArray())
            {
                if (!mTimers.Contains(e))
                {
                    continue;
                }
                e.Left -= e.Unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (e.Left > 1e-4f)
                {
                    continue;
                }
                if (e.Loop)
                {
                    e.Left += e.Interval > 0f ? e.Interval : 0f;
                }
                else
                {
                    mTimers.Remove(e);
                }
                e.Callback?.Invoke(e.Args);
            }
        }
    }

    public enum AudioType
    {
        Sound,
        UISound,
        Music,
        Voice,
    }

    public class AudioModule
    {
        public float SoundVolume { get; set; } = 1f;
        public float MusicVolume { get; set; } = 1f;

        public void Play(AudioType type, string path, bool bLoop = false, float volume = 1f, bool bAsync = false, bool bInPool = false)
        {
        }

        public void Stop(AudioType type, bool fadeout)
        {
        }
    }

    public class ObjectPoolModule
    {
        public void ReleaseAllUnused()
        {
        }
    }

    public static class Version
    {
        public static string GameVersion => "1.0.0";
    }

    public static class Utility
    {
        public static class Json
        {
            public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

            public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        }

        public static class Unity
        {
            public static Coroutine StartCoroutine(IEnumerator routine) => Driver.Ensure().StartCoroutine(routine);
        }
    }

    // Stand-in only: the hidden object whose Unity messages drive BehaviourSingletons, timers, windows and procedures.
    internal class Driver : MonoBehaviour
    {
        private static Driver sDriver;

        public static Driver Ensure()
        {
            StubReset.Hook();
            if (sDriver == null)
            {
                var go = new GameObject("[TEngine]");
                DontDestroyOnLoad(go);
                sDriver = go.AddComponent<Driver>();
            }
            return sDriver;
        }

        private void Update()
        {
            Safe(BehaviourSingletons.Update);
            Safe(GameModule.Timer.Update);
            Safe(GameModule.UI.Update);
            Safe(GameModule.Procedure.Update);
        }

        private void FixedUpdate()
        {
            Safe(BehaviourSingletons.FixedUpdate);
        }

        private void LateUpdate()
        {
            Safe(BehaviourSingletons.LateUpdate);
        }

        /// <summary>
        /// Each frame step runs on its own, so an exception in one is logged and the later steps of
        /// the same frame still run.
        /// </summary>
        private static void Safe(Action step)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    internal static class StubReset
    {
        private static bool mHooked;

        public static void Hook()
        {
            if (mHooked)
            {
                return;
            }
            mHooked = true;
            EngineLoop.OnReset += () =>
            {
                GameModule.Reset();
                GameEvent.Shutdown();
                BehaviourSingletons.Reset();
                AssetLoader.Reset();
            };
        }
    }
}
