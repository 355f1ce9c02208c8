/*
 * Produces low-discrepancy 2D points from the radical inverse of a single index in two different
 * bases.
 */
using UnityEngine;

namespace Mellenex.Game
{
    public static class HaltonSequence
    {
        public static Vector2 GenerateHaltonPoint(int index, int baseX, int baseY)
        {
            // 计算 X 和 Y 坐标
            float x = Halton(index, baseX);
            float y = Halton(index, baseY);

            return new Vector2(x, y);
        }

        private static float Halton(int index, int baseVal)
        {
            float result = 0f;
            float f = 1f / baseVal;
            int i = index;

            while (i > 0)
            {
                // Mirrors the index's digits behind the point. Index 5 in base 2 (101) gives
                // 0.625, and in base 3 (12) gives 7/9; index 0 gives 0.
                result += f * (i % baseVal);
                i = Mathf.FloorToInt(i / baseVal);
                f /= baseVal;
            }

            return result;
        }
    }
}
