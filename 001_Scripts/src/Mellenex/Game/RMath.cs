/*
 * Static math helpers for gameplay: box overlap tests, random picks, 2D rotation and angle
 * conversion, inventory grid indexing and distance checks. Most are marked for Burst. Rotate,
 * Vec2ToQuaternion and Vec2ToAngle are extension methods.
 */
using System;
using System.Collections.Generic;
using Mellenex.Api;
using Unity.Burst;
using Unity.Mathematics;
using UnityEngine;
using ApiCfg = Mellenex.Api.ApiCfg;

namespace Mellenex.Game
{
    public static class RMath
    {
        public static readonly double Deg2Rad = 0.0174533;

        [BurstCompile]
        public static bool ColliderCast(Vector4 attacker, Vector4 target)
        {
            // Each Vector4 is a box with centre x, y and size z, w. The boxes overlap only when
            // the centre gap is strictly below half the summed size on both axes. For example, two
            // boxes of size 2 with centres 1.5 apart overlap, but centres 2 apart do not.
            if (Mathf.Abs(attacker.x - target.x) < (attacker.z + target.z) * 0.5f &&
                Mathf.Abs(attacker.y - target.y) < (attacker.w + target.w) * 0.5f)
            {
                return true;
            }

            return false;
        }

        [BurstCompile]
        public static Vector2 GetColliderCastPoint(Vector4 attacker, Vector4 body)
        {
            return new Vector2((attacker.x + body.x) * 0.5f, (attacker.y + body.y) * 0.5f);
        }

        [BurstCompile]
        public static int ClampValueAndRandom(bool isRandom, int value, Vector2Int range)
        {
            // The int overload of Random.Range excludes range.y, while the float overload below
            // includes it.
            if (isRandom)
            {
                return UnityEngine.Random.Range(range.x, range.y);
            }
            else
            {
                return value;
            }
        }
        
        [BurstCompile]
        public static float ClampValueAndRandom(bool isRandom, float value, Vector2 range)
        {
            if (isRandom)
            {
                return UnityEngine.Random.Range(range.x, range.y);
            }
            else
            {
                return value;
            }
        }

        [BurstCompile]
        public static Vector2 GetVertical(Vector2 org)
        {
            if (org.y == 0)
            {
                return Vector2.up;
            }
            else
            {
                // Returns a unit vector perpendicular to org. For example, (2, 1) gives (1, -2)
                // normalized, and the dot product is 0. When y is 0 it returns up, including for
                // the zero vector.
                return new Vector2(1, org.x / org.y * -1).normalized;
            }
        }

        [BurstCompile]
        public static float2 Rotate(this float2 offset, float nDegrees)
        {
            if (nDegrees % 360 == 0)
            {
                return offset;
            }
            else
            {
                // Brings the angle into [0, 360): -90 becomes 270, because C# % keeps the sign of
                // the dividend.
                var n = nDegrees % 360;
                if (n < 0)
                {
                    n += 360;
                }
                
                double theta = n * Deg2Rad;
                float cos = (float)math.cos(theta);
                float sin = (float)math.sin(theta);
                return new Vector2(offset.x * cos - offset.y * sin, offset.x * sin + offset.y * cos);
            }
        }

        [BurstCompile]
        public static Quaternion Vec2ToQuaternion(this Vector2 vec)
        {
            return Quaternion.Euler(0, 0, Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg);
        }
        
        [BurstCompile]
        public static float Vec2ToAngle(this Vector2 vec)
        {
            return Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
        }

        [BurstCompile]
        public static void GridIndexToGridPos(Data.EInventoryType inventoryType, int index, out int row, out int col)
        {
            ApiCfg.GetInventoryConfig((int)inventoryType, out var inventoryConfig);
            // Uses a row-major layout: with width 5, index 12 is row 2, column 2.
            row = index / inventoryConfig.Width;
            col = index % inventoryConfig.Width;
        }

        [BurstCompile]
        public static bool DistanceEnough(Vector3 pos1, Vector3 pos2, float distance)
        {
            return Vector3.Distance(pos1, pos2) < distance;
        }

        public static bool GetRandomPointFrom(Vector2 center, float range, out Vector2 point)
        {
            float randomAngle = UnityEngine.Random.Range(0f, 360f);
            // The distance is uniform in [0, range] and the angle is uniform in degrees. The
            // method always returns true.
            float randomRange = UnityEngine.Random.Range(0, range);
            point = center + (Vector2)Rotate(Vector2.right * randomRange, randomAngle);
            return true;
        }

        public static int RandomListCounter(List<float> probabilities)
        {
            int counter = 0;
            // Each entry is an independent chance, so the result ranges from 0 to the list length.
            // An entry of 0 never counts.
            foreach (float probability in probabilities)
            {
                if (UnityEngine.Random.value < probability)
                {
                    counter++;
                }
            }

            return counter;
        }
    }
}
