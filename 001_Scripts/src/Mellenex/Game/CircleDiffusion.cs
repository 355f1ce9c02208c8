/*
 * Turns a non-negative index into a fixed, evenly spread point inside a circle using a Halton
 * (2,3) sequence.
 */
using UnityEngine;

namespace Mellenex.Game
{
    public static class CircleDiffusion
    {
        // 这里 index 要求是非负整数
        public static Vector2 GetRandomPositionInCircle(int index, float radius, Vector2 origin)
        {
            // 特殊情况：如果索引为0，则返回圆心
            if (index == 0) return origin;

            // 使用2D Halton生成随机点
            var haltonPoint = HaltonSequence.GenerateHaltonPoint((index - 1), 2, 3);  // 使用2和3作为base值
            
            // 将Halton点映射到圆内
            float angle = haltonPoint.x * Mathf.PI * 2; // 角度
            // The square root keeps the density even by area. For example, index 6 uses Halton
            // point (0.625, 0.778), which gives an angle of 225 degrees at about 0.88 of the
            // radius. Index 1 uses Halton point (0, 0), so it also lands on the origin.
            float r = Mathf.Sqrt(haltonPoint.y) * radius; // 极径

            // 计算出最终的点坐标
            return new Vector2(r * Mathf.Cos(angle) + origin.x, r * Mathf.Sin(angle) + origin.y);
        }
    }

}
