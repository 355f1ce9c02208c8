/*
 * Wraps UnityTimer.Timer registration in static helpers and supplies a UTC tick timestamp. Dispose
 * cancels every registered timer, so no timer outlives the singleton.
 */
using System;
using GameBase;
using UnityEngine;
using Object = System.Object;

namespace Mellenex.Api
{
    public class ApiTime : Singleton<ApiTime>
    {
        protected override void Init()
        {
            
        }

        public override void Dispose()
        {
            UnityTimer.Timer.CancelAllRegisteredTimers();
        }

        public static UnityTimer.Timer NewTimer(float duration, Action onComplete,
            Action<float> onUpdate = null, bool isLooped = false, bool usesRealTime = false)
        {
            return UnityTimer.Timer.Register(duration, onComplete, onUpdate, isLooped, usesRealTime);
        }

        /// <summary>
        /// A one-shot timer with no per-update callback.
        /// </summary>
        public static UnityTimer.Timer Delay(float time, Action onComplete = null, bool useRealTime = false)
        {
            return UnityTimer.Timer.Register(time, onComplete, useRealTime: useRealTime);
        }
        
        public static long GetCurrentTimeStamp()
        {
            // Ticks are 100-nanosecond units, so the difference between two stamps divided by
            // TimeSpan.TicksPerSecond (10,000,000) gives seconds.
            return DateTime.UtcNow.Ticks;
        }
    }
}
