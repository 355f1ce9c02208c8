// Stand-in for DOTween's DOTween class and shortcut extensions: keeps the live tweens and advances them at the end of
// every frame of the stand-in engine loop (EngineLoop.FrameEnd); EngineLoop.OnReset drops them all.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> sTweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.FrameEnd += Update;
            EngineLoop.OnReset += sTweens.Clear;
        }

        internal static void Add(Tween tween)
        {
            sTweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            sTweens.Remove(tween);
        }

        static void Update()
        {
            float scaled = Time.deltaTime;
            float unscaled = Time.unscaledDeltaTime;
            foreach (var tween in sTweens.ToArray())
            {
                try
                {
                    tween.Update(scaled, unscaled);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween threw and was killed: " + e);
                    tween.DoKill();
                }
            }
        }

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(() =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            }, duration);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static Tween To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue,
            float duration)
        {
            var tween = new Tweener(() =>
            {
                var start = getter();
                return t => setter(start + (endValue - start) * t);
            }, duration);
            tween.mTarget = target;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            // DOTween tweens only x here. This version writes all three axes, so y and z move from
            // their values at startup toward the values read when the tween was created.
            return DOTween.To(target, () => target.localScale, v => target.localScale = v,
                new Vector3(endValue, target.localScale.y, target.localScale.z), duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var tween = DOTween.To(() => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
            tween.mTarget = target;
            return tween;
        }

        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1)
        {
            var tween = new Tweener(() =>
            {
                var start = target.localScale;
                return t =>
                {
                    float swing = Mathf.Sin(t * vibrato * Mathf.PI);
                    if (swing < 0)
                    {
                        swing *= elasticity;
                    }
                    target.localScale = start + punch * ((1 - t) * swing);
                };
            }, duration);
            tween.mTarget = target;
            return tween;
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float t)
        {
            // The overshoot is fixed here. DOTween also uses 1.70158 by default, but lets SetEase
            // set another value.
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2 - t);
                case Ease.OutCubic:
                    t -= 1;
                    return t * t * t + 1;
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((back + 1) * t + back) + 1;
                default:
                    return t;
            }
        }
    }
}
