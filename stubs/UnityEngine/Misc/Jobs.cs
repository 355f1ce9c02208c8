// Stand-in for UnityEngine.Jobs: TransformAccessArray (a list of transforms), TransformAccess (a handle on one), and
// IJobParallelForTransform whose Schedule runs Execute at once on the calling thread for each live transform in order.
using System.Collections.Generic;
using Unity.Jobs;

namespace UnityEngine.Jobs
{
    public struct TransformAccess
    {
        readonly Transform mTransform;

        internal TransformAccess(Transform transform)
        {
            mTransform = transform;
        }

        public Vector3 localPosition
        {
            get => mTransform.localPosition;
            set => mTransform.localPosition = value;
        }

        public Vector3 localScale
        {
            get => mTransform.localScale;
            set => mTransform.localScale = value;
        }
    }

    public struct TransformAccessArray : System.IDisposable
    {
        List<Transform> mTransforms;

        public TransformAccessArray(Transform[] transforms)
        {
            mTransforms = new List<Transform>(transforms);
        }

        internal List<Transform> Transforms => mTransforms ?? new List<Transform>();

        public void Add(Transform transform)
        {
            mTransforms.Add(transform);
        }

        public void Dispose()
        {
            mTransforms?.Clear();
        }
    }

    public interface IJobParallelForTransform
    {
        void Execute(int index, TransformAccess transform);
    }

    public static class IJobParallelForTransformExtensions
    {
        /// <summary>
        /// This runs every Execute at once on the calling thread, skips null entries and returns a
        /// default handle; Unity instead queues the job for worker threads.
        /// </summary>
        public static JobHandle Schedule<T>(this T jobData, TransformAccessArray transforms, JobHandle dependsOn = default)
            where T : struct, IJobParallelForTransform
        {
            var list = transforms.Transforms;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    jobData.Execute(i, new TransformAccess(list[i]));
                }
            }
            return default;
        }
    }
}
