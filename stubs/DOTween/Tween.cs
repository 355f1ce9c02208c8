// Stand-in for DOTween's Tween/Tweener/Sequence: tweens advanced each frame by DOTween (scaled or unscaled time),
// with ease, loops (Restart/Yoyo), autoKill, pause/play/restart and the onUpdate/onComplete callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutCubic,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        public Action onComplete;
        public Action onUpdate;
        internal UnityEngine.Object mTarget;
        internal bool mKilled;
        protected float mDuration;
        protected Ease mEase = Ease.OutQuad;
        bool mAutoKill = true;
        bool mUnscaled;
        bool mPlaying = true;
        bool mStarted;
        bool mComplete;
        int mLoops = 1;
        int mCompletedLoops;
        LoopType mLoopType;
        float mPosition;

        protected Tween()
        {
            DOTween.Add(this);
        }

        protected abstract void Startup();

        protected abstract void Apply(float position, bool backwards);

        public Tween SetEase(Ease ease)
        {
            mEase = ease;
            return this;
        }

        public Tween SetAutoKill(bool autoKill = true)
        {
            mAutoKill = autoKill;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            mUnscaled = isIndependentUpdate;
            return this;
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            mLoops = loops;
            mLoopType = loopType;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        public Tween OnUpdate(Action action)
        {
            onUpdate = action;
            return this;
        }

        public Tween Pause()
        {
            mPlaying = false;
            return this;
        }

        public Tween Play()
        {
            if (!mComplete)
            {
                mPlaying = true;
            }
            return this;
        }

        public void Restart()
        {
            if (mKilled)
            {
                return;
            }
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            mPosition = 0;
            mCompletedLoops = 0;
            mComplete = false;
            mPlaying = true;
            Apply(0, false);
        }

        internal void DoKill()
        {
            if (!mKilled)
            {
                mKilled = true;
                DOTween.Remove(this);
            }
        }

        internal void Update(float scaledDelta, float unscaledDelta)
        {
            if (!mPlaying || mKilled)
            {
                return;
            }
            if (mTarget is not null && mTarget == null)
            {
                DoKill();
                return;
            }
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            mPosition += mUnscaled ? unscaledDelta : scaledDelta;
            bool done = false;
            while (mPosition >= mDuration)
            {
                mCompletedLoops++;
                if (mLoops >= 0 && mCompletedLoops >= mLoops)
                {
                    done = true;
                    mPosition = mDuration;
                    break;
                }
                if (mDuration <= 0)
                {
                    break;
                }
                mPosition -= mDuration;
            }
            int loopIndex = done ? mCompletedLoops - 1 : mCompletedLoops;
            Apply(mPosition, mLoopType == LoopType.Yoyo && loopIndex % 2 == 1);
            onUpdate?.Invoke();
            if (done)
            {
                mComplete = true;
                mPlaying = false;
                onComplete?.Invoke();
                if (mAutoKill)
                {
                    DoKill();
                }
            }
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> mStartup;
        Action<float> mSet;

        internal Tweener(Func<Action<float>> startup, float duration)
        {
            mStartup = startup;
            mDuration = duration;
        }

        protected override void Startup()
        {
            mSet = mStartup();
        }

        protected override void Apply(float position, bool backwards)
        {
            float t = mDuration > 0 ? position / mDuration : 1;
            mSet(EaseManager.Evaluate(mEase, backwards ? 1 - t : t));
        }
    }

    /// <summary>
    /// Holds only intervals and callbacks. DOTween sequences can also append, join and insert
    /// tweens.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float time, Action callback)> mCallbacks = new List<(float, Action)>();
        float mLast = -1;

        internal Sequence()
        {
        }

        public Sequence AppendInterval(float interval)
        {
            mDuration += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            mCallbacks.Add((mDuration, callback));
            return this;
        }

        protected override void Startup()
        {
        }

        protected override void Apply(float position, bool backwards)
        {
            if (position < mLast)
            {
                mLast = -1;
            }
            foreach (var (time, callback) in mCallbacks.ToArray())
            {
                if (time > mLast && time <= position && !mKilled)
                {
                    callback?.Invoke();
                }
            }
            mLast = position;
        }
    }

    // DOTween's tween methods are extensions: calling them on a null tween does nothing
    public static class TweenExtensions
    {
        /// <summary>
        /// This Kill takes no complete flag. DOTween's Kill(bool complete = false) can first jump
        /// the tween to its end.
        /// </summary>
        public static void Kill(this Tween tween)
        {
            tween?.DoKill();
        }
    }
}
