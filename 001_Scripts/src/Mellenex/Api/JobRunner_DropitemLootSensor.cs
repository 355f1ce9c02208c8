/*
 * Decides each frame which dropped items the local player is close enough to pick up, and triggers
 * their loot. Items enroll into a managed list through the add and remove methods. RunJob copies
 * each item's state into parallel native arrays sized by the inherited capacity, runs a Burst
 * parallel job that writes one hit flag per slot, then calls Loot on the main thread for each hit.
 * RunRegular does the same test directly over the list without native buffers. Both paths do
 * nothing while the local player entity is null.
 */
using Unity.Burst;
using Unity.Jobs;
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;

namespace Mellenex.Api
{
    /// <summary>
    /// 掉落物吸收感应器检测
    /// </summary>
    public class JobRunner_DropitemLootSensor : JobRunnerUnit
    {
        /// <summary>
        /// Index i here matches slot i in every native array during RunJob, so list order must not
        /// change between the copy and the Loot pass.
        /// </summary>
        public List<Game.Controller.DropItemController> mDropitemJobItemList;

        NativeArray<bool> input_active;
        NativeArray<bool> input_looting;
        NativeArray<float> input_pos_x;
        NativeArray<float> input_pos_y;
        NativeArray<float> input_radius;

        NativeArray<bool> output_hit;

        public override int mItemCount { get { return mDropitemJobItemList.Count; } }

        string SampleIdRegular = "Job Dropitem Regular";
        string DropitemJob = "DropitemJob";
        string DropitemJob_InitData = "DropitemJob.InitData";


        public JobRunner_DropitemLootSensor()
        {
            Init();
        }

        public override void Init()
        {
            mDropitemJobItemList = new List<Game.Controller.DropItemController>();
            CreateJobData();
        }

        public override void Dispose()
        {
            DisposeData();
            mDropitemJobItemList.Clear();
        }

        void DisposeData()
        {
            input_active.Dispose();
            input_looting.Dispose();
            input_pos_x.Dispose();
            input_pos_y.Dispose();
            input_radius.Dispose();
            output_hit.Dispose();
        }

        /// <summary>
        /// On resize the old buffers are released first, because the fields are simply overwritten
        /// and the old native memory would otherwise never be freed.
        /// </summary>
        protected override void CreateJobData(bool isResize = false)
        {
            if (isResize)
            {
                DisposeData();
            }
            input_active = new NativeArray<bool>(mCurCount, Allocator.Persistent);
            input_looting = new NativeArray<bool>(mCurCount, Allocator.Persistent);
            input_pos_x = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_pos_y = new NativeArray<float>(mCurCount, Allocator.Persistent);
            input_radius = new NativeArray<float>(mCurCount, Allocator.Persistent);

            output_hit = new NativeArray<bool>(mCurCount, Allocator.Persistent);
        }

        public void AddDropitemLootSensorJobItem(Game.Controller.DropItemController item)
        {
            mDropitemJobItemList.Add(item);
            // Grows the native buffers as soon as the list passes capacity, before the next RunJob
            // indexes them.
            ExtendCheck();
        }

        public void RemoveDropitemLootSensorJobItem(Game.Controller.DropItemController item)
        {
            mDropitemJobItemList.Remove(item);
        }

        [BurstCompile]
        struct DropitemtJob : IJobParallelFor
        {
            [ReadOnly] public float player_pos_x;
            [ReadOnly] public float player_pos_y;
            [ReadOnly] public float loot_range;

            [ReadOnly] public int input_count;
            [ReadOnly] public NativeArray<bool> input_active;
            [ReadOnly] public NativeArray<bool> input_looting;
            [ReadOnly] public NativeArray<float> input_pos_x;
            [ReadOnly] public NativeArray<float> input_pos_y;
            [ReadOnly] public NativeArray<float> input_radius;

            [WriteOnly] public NativeArray<bool> output_hit;

            public void Execute(int i)
            {
                // Cleared before any early return, so an item skipped as inactive or already
                // looting reads as no hit rather than a stale value.
                output_hit[i] = false;
                if (i >= input_count) return;
                if (!input_active[i] || input_looting[i]) return;

                //直接计算距离 没有与球的距离 欠缺高度判断 先不计算高度
                if ((player_pos_x - input_pos_x[i]) * (player_pos_x - input_pos_x[i]) + (player_pos_y - input_pos_y[i]) * (player_pos_y - input_pos_y[i]) <= (loot_range + input_radius[i]) * (loot_range + input_radius[i]))
                {
                    // Reached when squared XY distance is at most the squared sum of loot range
                    // and item radius, which avoids a square root; e.g. player (0,0), item (3,4),
                    // range 4, radius 1 gives 25 <= 25, a hit.
                    output_hit[i] = true;
                }
            }
        }
        protected override void OnExtendCheckPass()
        {
        }

        public override void RunRegular()
        {
            // With no local player there is no position to measure against.
            if (ApiWorld.EntityNull(Game.DataManager.mLocalPlayer)) return;
            var range = ApiAttr.GetAttr(Game.DataManager.mLocalPlayer, GameConfig.EGameAttrId.loot_range);
            Vector2 player_pos = ApiWorld.GetEntityPosition(Game.DataManager.mLocalPlayer);
            foreach (var item in mDropitemJobItemList)
            {
                // The player's 2D position becomes a Vector3 with z 0 here, while the item's
                // transform position keeps its own z.
                if (item.mActive && !item.mIsLooting && Vector3.Distance(player_pos, item.transform.position) <= (range + item.mRadius))
                {
                    // Loot is called while enumerating the list; any change to the list from
                    // inside it would make the enumerator throw.
                    item.Loot();
                }
            }
        }
        public override void RunJob()
        {
            if (ApiWorld.EntityNull(Game.DataManager.mLocalPlayer)) return;

            var count = mDropitemJobItemList.Count;
            if (count <= 0)
            {
                return;
            }
            // Ensures the native arrays hold at least count slots before they are written below.
            ExtendCheck();
            //筛选活跃数据

            for (int index = 0; index < count; index++)
            {
                Game.Controller.DropItemController item = mDropitemJobItemList[index];
                input_active[index] = item.mActive;
                input_looting[index] = item.mIsLooting;
                input_pos_x[index] = item.GetPosition().x;
                input_pos_y[index] = item.GetPosition().y;
                input_radius[index] = item.mRadius;
            }

            //新建JOB计算
            Vector2 player_pos = ApiWorld.GetEntityPosition(Game.DataManager.mLocalPlayer);
            var range = ApiAttr.GetAttr(Game.DataManager.mLocalPlayer, GameConfig.EGameAttrId.loot_range);
            var jobRun = new DropitemtJob()
            {
                player_pos_x = player_pos.x,
                player_pos_y = player_pos.y,
                loot_range = range,
                input_count = count,
                input_active = input_active,
                input_looting = input_looting,
                input_pos_x = input_pos_x,
                input_pos_y = input_pos_y,
                input_radius = input_radius,
                output_hit = output_hit,
            };
            // Runs in batches of 64 indices over exactly count items; the default handle means
            // there is no dependency.
            JobHandle handle = jobRun.Schedule(count, 64, new JobHandle());
            // Completing immediately blocks the main thread until all hits are written, so they
            // can be read in the same frame.
            handle.Complete();
            for (int i = 0; i < count; i++)
            {
                if (output_hit[i])
                {
                    // Loot is called here on the main thread because the Burst job cannot touch
                    // managed objects.
                    mDropitemJobItemList[i].Loot();
                }
            }
        }
    }
}
