/*
 * Asset holding the curves for floating damage text. GetCurveValue samples the X offset, Y offset
 * and scale at the same normalised time.
 */
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// 伤害飘字动画配置：按归一化时间采样位移与缩放曲线
    /// </summary>
    [CreateAssetMenu(fileName = "PopTextAnimConfig", menuName = "Mellenex/PopTextAnimConfig")]
    public class PopTextAnimConfig : ScriptableObject
    {
        public float mDuration = 1f;
        public float mRandomX;
        public float mRandomY;
        public AnimationCurve mCurveX;
        public AnimationCurve mCurveY;
        public AnimationCurve mCurveScale;

        /// <summary>
        /// t is not scaled here; all three curves are evaluated at t exactly as given.
        /// </summary>
        public void GetCurveValue(float t, out float x, out float y, out float scale)
        {
            x = mCurveX.Evaluate(t);
            y = mCurveY.Evaluate(t);
            scale = mCurveScale.Evaluate(t);
        }
    }
}
