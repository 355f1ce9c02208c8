/*
 * Keeps HUD elements pinned over world positions by projecting each element's world point to UI
 * coordinates every frame. RunJob first lets each active element refresh its world position on the
 * main thread and copies positions and active flags into native arrays. It then snapshots the main
 * camera's position, axes, projection and pixel size into the job and runs a Burst transform job
 * that writes each element's local position. RunRegular calls RunJob, so this runner uses the job
 * path whichever setting is chosen.
 */
using Unity.Burst;
using Unity.Jobs;
using System.Collections.Generic;
using System;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Jobs;
using Unity.Mathematics;

namespace Mellenex.Api
{
    /// <summary>
    /// 界面ui更新
    /// </summary>
    public class JobRunner_HudItemBase : JobRunnerUnit
    {
        /// <summary>
        /// List order defines slot order in the native arrays and in the access array.
        /// </summary>
        public List<UI.HudItemBase> mHudItemBaseJobItemList;

        NativeArray<bool> input_active;
        NativeArray<float3> input_world_pos;
        Transform[] transforms;
        TransformAccessArray transformAccessArray;

        public override int mItemCount { get { return mHudItemBaseJobItemList.Count; } }

        string HudBaseJob = "HudBaseJob";

        public JobRunner_HudItemBase()
        {
            Init();
        }

        public override void Init()
        {
            mHudItemBaseJobItemList = new List<UI.HudItemBase>();
            CreateJobData();
        }

        public override void Dispose()
        {
            mHudItemBaseJobItemList.Clear();
            input_active.Dispose();
            input_world_pos.Dispose();
            transforms = null;
            transformAccessArray.Dispose();
        }

        /// <summary>
        /// Capacity comes from mCurCount; the access array restarts empty and is refilled by
        /// OnExtendCheckPass or by each add.
        /// </summary>
        protected override void CreateJobData(bool isResize = false)
        {
            input_active.Dispose();
            input_world_pos.Dispose();
            if (isResize)
            {
                transformAccessArray.Dispose();
            }
            input_active = new NativeArray<bool>(mCurCount, Allocator.Persistent);
            input_world_pos = new NativeArray<float3>(mCurCount, Allocator.Persistent);
            transforms = new Transform[mCurCount];
            transformAccessArray = new TransformAccessArray(new Transform[0]);
        }

        protected override void OnExtendCheckPass()
        {
            // After a resize every item's position, active flag and transform are copied into the
            // new buffers in list order.
            for (int i = 0; i < mHudItemBaseJobItemList.Count; i++)
            {
                var item = mHudItemBaseJobItemList[i];
                input_world_pos[i] = item.mPosition;
                input_active[i] = item.mActive;
                transforms[i] = item.transform;
                transformAccessArray.Add(item.transform);
            }
        }

        [BurstCompile]
        struct HudItemUpdateUiPosJob : IJobParallelForTransform
        {
            [ReadOnly]
            public float3 cameraPos;
            [ReadOnly]
            public float4x4 camProjMatrix;
            [ReadOnly]
            public float3 camUp;
            [ReadOnly]
            public float3 camRight;
            [ReadOnly]
            public float3 camForward;
            [ReadOnly]
            public float pixelWidth;
            [ReadOnly]
            public float pixelHeight;
            [ReadOnly]
            public int count;
            [ReadOnly]
            public NativeArray<bool> input_active;
            [ReadOnly]
            public NativeArray<float3> input_world_pos;
            public void Execute(int index, TransformAccess trans)
            {
                if (index >= count) return;
                if (!input_active[index]) return;
                // The projected point is cast to Vector2, so the element's local z becomes 0.
                trans.localPosition = (Vector2)ApiCamera.WorldToUiPoint(input_world_pos[index], cameraPos, camProjMatrix, camUp, camRight, camForward, pixelWidth, pixelHeight);
            }
        }

        [BurstCompile]
        public override void RunJob()
        {
            if (mHudItemBaseJobItemList.Count == 0)
            {
                return;
            }

            //筛选活跃数据
            for (int index = 0; index < mHudItemBaseJobItemList.Count; index++)
            {
                //新建JOB计算
                UI.HudItemBase item = mHudItemBaseJobItemList[index];
                if (item.mActive)
                {
                    // Only active elements recompute their world position; inactive ones still
                    // have their last position copied.
                    item.UpdatePosition();
                }
                input_world_pos[index] = item.mPosition;
                input_active[index] = item.mActive;
            }

            // Camera values are copied into plain fields because the Burst job cannot read the
            // Camera object.
            var cam = ApiCamera.Instance.mMainCam;

            var jobRun = new HudItemUpdateUiPosJob()
            {
                cameraPos = cam.transform.position,
                camProjMatrix = cam.projectionMatrix,
                camUp = cam.transform.up,
                camRight = cam.transform.right,
                camForward = cam.transform.forward,
                pixelWidth = cam.pixelWidth,
                pixelHeight = cam.pixelHeight,
                count = mHudItemBaseJobItemList.Count,
                input_active = input_active,
                input_world_pos = input_world_pos,
            };
            // Completed immediately so all HUD positions are final before the frame continues.
            JobHandle handle = jobRun.Schedule(transformAccessArray);
            handle.Complete();
        }

        public override void RunRegular()
        {
            RunJob();
        }

        public void AddHudItemBaseJobItem(UI.HudItemBase item)
        {
            mHudItemBaseJobItemList.Add(item);
            if (!ExtendCheck())
            {
                // Without a resize only the new item's transform is appended; after a resize
                // OnExtendCheckPass has already added it.
                transforms[mHudItemBaseJobItemList.Count - 1] = item.transform;
                transformAccessArray.Add(item.transform);
            }
        }

        public void RemoveHudItemBaseJobItem(UI.HudItemBase item)
        {
        }
    }
}
