// Stand-in for Unity.Mathematics: the float2/float3/float4/float4x4 vector types and the `math` functions the game calls,
// with the implicit conversions to and from UnityEngine's Vector2/Vector3/Matrix4x4 that the game relies on.
#pragma warning disable CS8981
using System;
using UnityEngine;

namespace Unity.Mathematics
{
    public struct float2
    {
        public float x;
        public float y;

        public static readonly float2 zero;

        public float2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float2 operator +(float2 a, float2 b) => new float2(a.x + b.x, a.y + b.y);
        public static float2 operator *(float2 a, float b) => new float2(a.x * b, a.y * b);
        public static float2 operator /(float2 a, float b) => new float2(a.x / b, a.y / b);

        public static implicit operator Vector2(float2 v) => new Vector2(v.x, v.y);
        public static implicit operator float2(Vector2 v) => new float2(v.x, v.y);
    }

    public struct float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Only subtraction is defined for float3 here, while Unity.Mathematics also gives it
        /// addition, multiplication, division and the other component-wise operators.
        /// </summary>
        public static float3 operator -(float3 a, float3 b) => new float3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static implicit operator Vector3(float3 v) => new Vector3(v.x, v.y, v.z);
        public static implicit operator float3(Vector3 v) => new float3(v.x, v.y, v.z);
    }

    public struct float4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public float4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public float4(float3 xyz, float w) : this(xyz.x, xyz.y, xyz.z, w)
        {
        }

        public static float4 operator /(float4 a, float b) => new float4(a.x / b, a.y / b, a.z / b, a.w / b);
    }

    // Column-major, as in Unity.Mathematics: c0..c3 are the columns.
    public struct float4x4
    {
        public float4 c0;
        public float4 c1;
        public float4 c2;
        public float4 c3;

        public static readonly float4x4 identity = new float4x4
        {
            c0 = new float4(1, 0, 0, 0),
            c1 = new float4(0, 1, 0, 0),
            c2 = new float4(0, 0, 1, 0),
            c3 = new float4(0, 0, 0, 1),
        };

        public static implicit operator float4x4(Matrix4x4 m) => new float4x4
        {
            c0 = new float4(m.m00, m.m10, m.m20, m.m30),
            c1 = new float4(m.m01, m.m11, m.m21, m.m31),
            c2 = new float4(m.m02, m.m12, m.m22, m.m32),
            c3 = new float4(m.m03, m.m13, m.m23, m.m33),
        };
    }

    public static class math
    {
        /// <summary>
        /// Only double overloads exist here, while Unity.Mathematics also has float ones; a float
        /// argument is widened and the double result needs an explicit cast back to float.
        /// </summary>
        public static double cos(double x) => Math.Cos(x);
        public static double sin(double x) => Math.Sin(x);

        public static float distance(float2 a, float2 b)
        {
            float dx = b.x - a.x;
            float dy = b.y - a.y;
            return MathF.Sqrt(dx * dx + dy * dy);
        }

        public static float4 mul(float4x4 m, float4 v) => new float4(
            m.c0.x * v.x + m.c1.x * v.y + m.c2.x * v.z + m.c3.x * v.w,
            m.c0.y * v.x + m.c1.y * v.y + m.c2.y * v.z + m.c3.y * v.w,
            m.c0.z * v.x + m.c1.z * v.y + m.c2.z * v.z + m.c3.z * v.w,
            m.c0.w * v.x + m.c1.w * v.y + m.c2.w * v.z + m.c3.w * v.w);
    }
}
