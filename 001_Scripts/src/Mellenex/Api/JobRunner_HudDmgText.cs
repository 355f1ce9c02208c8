/*
 * Animates floating damage numbers: each active popup follows curves sampled from its config over
 * normalized lifetime, is offset by per-popup random values, is enlarged by a scale bonus, and
 * ends once its runtime reaches the configured duration. RunJob samples the curves on the main
 * thread into native arrays, runs a Burst transform job that writes each popup's local position
 * and scale and advances its runtime, then writes the runtimes back and ends finished popups. The
 * TransformAccessArray is filled in list order, so job index i refers to list item i. RunRegular
 * does the whole step on the main thread.
 */
using Unity.Burst;
using Unity.Jobs;
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Jobs;
using Unity.Mathematics;

namespace Mellenex.Api
{
    /// <summary>
    /// 伤害飘字更新
    /// </summary>
    public class JobRunner_HudDmgText : JobRunnerUnit
    {
        /// <summary>
        /// A slot is animated only while its item's mActive is true.
        /// </summary>
        public List<UI.HudDmgTextItem> mHudDmgTextJobItemList;

        NativeArray<bool> input_active;
        NativeArray<float> input_curve_x;
        NativeArray<float> input_curve_y;
        NativeArray<float> input_curve_scale;

        NativeArray<float> input_runtime;
        NativeArray<float> input_randomX;
        NativeArray<float> input_randomY;

        NativeArray<float3> input_offset;
        NativeArray<float> input_scalePlus;

        NativeArray<float> output_runtime;

        /// <summary>
        /// Kept alongside the access array and indexed like the item list.
        /// </summary>
        Transform[] transforms;
        TransformAccessArray transformAccessArray;

        public override int mItemCount { get { return mHudDmgTextJobItemList.Count; } }

        string DmgTexRegular = "DmgTexRegular";
        string DmgTexJob = "DmgTexJob";
        string DmgTexJob_InitData = "DmgTexJob.InitData";


        /// <summary>
        /// Indices of items that were active when inputs were copied this frame; only these get
        /// their runtime written back.
        /// </summary>
        HashSet<int> mActiveSet; 


        public JobRunner_HudDmgText()
        {
            Init();
        }

        public override void Init()
        {
            mHudDmgTextJobItemList = new List<UI.HudDmgTextItem>();
            mActiveSet = new HashSet<int>(mCurCount);
            CreateJobData();
        }

        public override void Dispose()
        {
            input_active.Dispose();
            input_curve_x.Dispose();
            input_curve_y.Dispose();
            input_curve_scale.Dispose();
            input_runtime.Dispose();
            input_randomX.Dispose();
            input_randomY.Dispose();
            input_offset.Dispose();
            input_scalePlus.Dispose();
            output_runtime.Dispose();
            transforms = null;
            transformAccessArray.Dispose();
            mHudDmgTextJobItemList.Clear();
        }

        /// <summary>
        /// On resize every native array and the access array are released before reallocation at
        /// the new capacity.
        /// </summary>
        protected override void CreateJobData(bool isResize = false)
        {
            if (isResize)
            {
                input_active.Dispose();
                input_curve_x.Dispose();
                input_curve_y.Dispose();
                input_curve_scale.Dispose();
                input_runtime.Dispose();
                input_randomX.Dispose();
                input_randomY.Dispose();
                input_offset.Dispose();
                input_scalePlus.Dispose();
                output_runtime.Dispose();
                transformAccessArray.Dispose();
            }
            input_active = new NativeArray<bool>(mCurCount, Allocator.Persistent);
            input_curve_x = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_curve_y = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_curve_scale = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_runtime = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_randomX = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_randomY = new NativeArray<float>(mCurCount, Allocator.Persistent);

            input_scalePlus = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_offset = new NativeArray<float3>(mCurCount, Allocator.Persistent);
            output_runtime = new NativeArray<float>(mCurCount, Allocator.Persistent);

            transforms = new Transform[mCurCount];
            // Starts empty; transforms are appended one per added item, or all at once in
            // OnExtendCheckPass after a resize.
            transformAccessArray = new TransformAccessArray(new Transform[0]);
        }

        public void AddHudDmgTextItem(UI.HudDmgTextItem item)
        {
            mHudDmgTextJobItemList.Add(item);
            // When ExtendCheck grew the buffers, OnExtendCheckPass has already re-added every item
            // including this one, so adding it here again is skipped.
            if (!ExtendCheck())
            {
                transforms[mHudDmgTextJobItemList.Count - 1] = item.mAnimRoot;
                transformAccessArray.Add(item.mAnimRoot);
            }
        }

        public void RemoveHudDmgTextItem(UI.HudDmgTextItem item)
        {
        }

        [BurstCompile]
        struct DmgTextJob : IJobParallelForTransform
        {
            [ReadOnly] public float deltaTime;
            public int input_count;
            [ReadOnly] public NativeArray<bool> input_active;
            [ReadOnly] public NativeArray<float> input_curve_x;
            [ReadOnly] public NativeArray<float> input_curve_y;
            [ReadOnly] public NativeArray<float> input_curve_scale;
            [ReadOnly] public NativeArray<float> input_runtime;
            [ReadOnly] public NativeArray<float> input_randomX;
            [ReadOnly] public NativeArray<float> input_randomY;
            [ReadOnly] public NativeArray<float> input_scalePlus;

            [WriteOnly] public NativeArray<float> output_runtime;

            public void Execute(int index, TransformAccess root)
            {
                // The job runs once per transform in the access array; indices at or past the list
                // count are skipped.
                if (index >= input_count) return;
                if (!input_active[index]) return;

                // Example: curve scale 1.2 and scale bonus 0.5 give 1.2 * 1.5 = 1.8 on x and y,
                // while z stays 1.
                var scale = input_curve_scale[index] * (1 + input_scalePlus[index]);
                root.localPosition = new Vector3(input_curve_x[index] + input_randomX[index], input_curve_y[index] + input_randomY[index], 0);
                root.localScale = new float3(scale , scale, 1);
                // Runtime is advanced here and copied back to the item on the main thread after
                // completion.
                output_runtime[index] = input_runtime[index] + deltaTime;
            }
        }
        protected override void OnExtendCheckPass()
        {
            // Refills the freshly emptied access array in list order, so transform i matches item
            // i again.
            for (int i = 0; i < mHudDmgTextJobItemList.Count; i++)
            {
                transforms[i] = mHudDmgTextJobItemList[i].mAnimRoot;
                transformAccessArray.Add(mHudDmgTextJobItemList[i].mAnimRoot);
            }
        }

        public override void RunRegular()
        {
            foreach (var item in mHudDmgTextJobItemList)
            {
                if (item.mActive)
                {
                    // Example: runtime 0.3 of duration 1.2 gives 0.25, used both to sample the
                    // curves and to scale the random x drift.
                    var normalizeTime = item.mRuntime / item.mConfig.mDuration;
                    float x, y, scale;
                    item.mConfig.GetCurveValue(normalizeTime, out x, out y, out scale);
                    item.mAnimRoot.localPosition = new Vector3(x + item.mRunningRandomX* normalizeTime, y, 0);
                    item.mAnimRoot.localScale = new Vector3(scale, scale,1);
                    // Advanced after positioning, so each frame shows the pose for the runtime it
                    // started with.
                    item.mRuntime += Time.deltaTime;
                    if (item.mRuntime >= item.mConfig.mDuration)
                    {
                        item.End();
                    }

                }
            }
        }
        public override void RunJob()
        {
            var count = mHudDmgTextJobItemList.Count;
            if (count <= 0)
            {
                return;
            }
            // Capacity check before count slots are written; a resize also rebuilds the access
            // array.
            ExtendCheck();
            mActiveSet.Clear();
            //筛选活跃数据
            for (int index = 0; index < count; index++)
            {
                //新建JOB计算
                UI.HudDmgTextItem item = mHudDmgTextJobItemList[index];
                // Written for every slot so the job skips popups that became inactive; the other
                // inputs are refreshed only for active ones.
                input_active[index] = item.mActive;
                if (item.mActive)
                {
                    mActiveSet.Add(index);
                    var normalizeTime = item.mRuntime / item.mConfig.mDuration;
                    float x, y, scale;
                    item.mConfig.GetCurveValue(normalizeTime, out x, out y, out scale);
                    input_curve_x[index] = x;
                    input_curve_y[index] = y;
                    input_curve_scale[index] = scale;
                    input_runtime[index] = item.mRuntime;
                    // Random x drift grows with normalized time, while random y is a fixed offset.
                    input_randomX[index] = item.mRunningRandomX * normalizeTime;
                    input_randomY[index] = item.mRunningRandomY;
                    input_scalePlus[index] = item.mScalePlus;
                }
            }
            var jobRun = new DmgTextJob()
            {
                deltaTime = Time.deltaTime,
                input_count = count,
                input_active = input_active,
                input_curve_x = input_curve_x,
                input_curve_y = input_curve_y,
                input_curve_scale = input_curve_scale,
                input_runtime = input_runtime,
                input_randomX = input_randomX,
                input_randomY = input_randomY,
                input_scalePlus = input_scalePlus,
                output_runtime = output_runtime
            };

            // Scheduled over the access array, so the job's length is its transform count rather
            // than count.
            JobHandle handle = jobRun.Schedule(transformAccessArray);
            handle.Complete();

            // Only active slots are read back, since the job leaves output_runtime untouched for
            // the rest and those values may be stale.
            foreach (var index in mActiveSet)
            {
                var item = mHudDmgTextJobItemList[index];
                item.mRuntime = output_runtime[index];
                if (item.mRuntime >= item.mConfig.mDuration)
                {
                    // End is called after the write-back, once runtime reaches the configured
                    // duration.
                    item.End();
                }
            }
        }
    }
}
