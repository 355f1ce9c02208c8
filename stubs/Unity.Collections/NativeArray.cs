// Stand-in for Unity.Collections: NativeArray<T> over a managed array (copies of the struct share the buffer, as
// the job structs expect), the Allocator the game passes, and the ReadOnly/WriteOnly job field markers.
using System;

namespace Unity.Collections
{
    public enum Allocator
    {
        Persistent,
    }

    public struct NativeArray<T> where T : struct
    {
        T[] mBuffer;

        public NativeArray(int length, Allocator allocator)
        {
            mBuffer = new T[length];
        }

        public int Length => mBuffer == null ? 0 : mBuffer.Length;

        public T this[int index]
        {
            get => mBuffer[index];
            set => mBuffer[index] = value;
        }

        // Disposing a never-created array is harmless (JobRunner_HudItemBase.CreateJobData does it on first use).
        public void Dispose()
        {
            mBuffer = null;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)]
    public sealed class WriteOnlyAttribute : Attribute
    {
    }
}
