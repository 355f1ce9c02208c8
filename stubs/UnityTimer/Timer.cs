// Stand-in for UnityTimer's Timer: timers registered with a duration run on the stand-in engine loop (checked at
// EngineLoop.FrameEnd, in scaled or real time), call onUpdate with the elapsed time and onComplete when due,
// restart when looped; EngineLoop.OnReset drops them all.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityTimer
{
    public class Timer
    {
        static readonly List<Timer> sTimers = new List<Timer>();

        readonly float mDuration;
        readonly Action mOnComplete;
        readonly Action<float> mOnUpdate;
        readonly bool mLooped;
        readonly bool mRealTime;
        float mStart;
        bool mCancelled;
        bool mCompleted;

        static Timer()
        {
            EngineLoop.FrameEnd += UpdateAll;
            EngineLoop.OnReset += sTimers.Clear;
        }

        Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime)
        {
            mDuration = duration;
            mOnComplete = onComplete;
            mOnUpdate = onUpdate;
            mLooped = isLooped;
            mRealTime = useRealTime;
            mStart = Now;
        }

        public bool isDone => mCompleted || mCancelled;

        float Now => mRealTime ? Time.unscaledTime : Time.time;

        public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
            bool isLooped = false, bool useRealTime = false)
        {
            var timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime);
            sTimers.Add(timer);
            return timer;
        }

        public static void CancelAllRegisteredTimers()
        {
            foreach (var timer in sTimers)
            {
                timer.mCancelled = true;
            }
            sTimers.Clear();
        }

        public void Cancel()
        {
            mCancelled = true;
            sTimers.Remove(this);
        }

        static void UpdateAll()
        {
            foreach (var timer in sTimers.ToArray())
            {
                if (!timer.isDone)
                {
                    try
                    {
                        timer.Update();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                if (timer.isDone)
                {
                    sTimers.Remove(timer);
                }
            }
        }

        void Update()
        {
            float elapsed = Now - mStart;
            mOnUpdate?.Invoke(elapsed);
            if (elapsed < mDuration)
            {
                return;
            }
            // The restart or completion is set before onComplete runs, so the callback already
            // sees isDone; the UnityTimer library calls onComplete first.
            if (mLooped)
            {
                mStart = Now;
            }
            else
            {
                mCompleted = true;
            }
            mOnComplete?.Invoke();
        }
    }
}
