/*
 * Applies each frame's accumulated direction.Delta to direction.Value through RMath.Rotate, first
 * saving the old value as LastValue. It covers entities using SimpleMove, LockTargetMove or
 * LockPositionMove that are not stopped by DisMove, Death or FallDown. As in
 * MoveProcessActorSystem, mUseJob chooses a plain loop or CacluDirectionJob over persistent
 * NativeArrays that start at 100 slots, grow on demand and are freed in TearDown. Delta values
 * come from systems such as LockTargetSystem.
 */
using Entitas;
using UnityEngine;
using Unity.Jobs;
using Unity.Collections;
using Mellenex.Game;
using Unity.Burst;
using Unity.Mathematics;
using TEngine;
using Mellenex;

public class MoveProcessDirSystem : IExecuteSystem, ITearDownSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group_dir;
    private NativeArray<float2> input_dir_value;
    private NativeArray<float> input_dir_delta;
    private NativeArray<float2> new_dir_last_value;
    private NativeArray<float2> new_dir_value;
    const string LOG_DIR = "MoveDirSystem.Direction";
    readonly int extendCount = 20;
    public MoveProcessDirSystem(Contexts contexts)
    {
        input_dir_value = new NativeArray<float2>(100, Allocator.Persistent);
        input_dir_delta = new NativeArray<float>(100, Allocator.Persistent);
        new_dir_last_value = new NativeArray<float2>(100, Allocator.Persistent);
        new_dir_value = new NativeArray<float2>(100, Allocator.Persistent);
        context = contexts.game;
        group_dir = context.GetGroup(GameMatcher.AllOf(GameMatcher.Direction)
            .AnyOf(GameMatcher.SimpleMove, GameMatcher.LockTargetMove, GameMatcher.LockPositionMove)
            .NoneOf(GameMatcher.DisMove, GameMatcher.Death, GameMatcher.FallDown));
    }

    [BurstCompile]
    public void Execute()
    {
        bool useJob = MellenexFramework.Instance.mGameSetting.mUseJob;
        if (useJob)
        {
            ProcessJob(group_dir.GetEntities());
        }
        else
        {
            ProcessRegular();
        }

    }

    /// <summary>
    /// Frees the persistent arrays; they are unusable after this.
    /// </summary>
    public void TearDown()
    {
        input_dir_value.Dispose();
        input_dir_delta.Dispose();
        new_dir_last_value.Dispose();
        new_dir_value.Dispose();
    }
    void ProcessRegular()
    {
        foreach (var entity in group_dir.GetEntities())
        {
            entity.direction.LastValue = entity.direction.Value;
            // A zero Delta leaves Value untouched instead of passing it through Rotate.
            if (entity.direction.Delta != 0)
            {
                entity.direction.Value = (Vector2)RMath.Rotate(entity.direction.Value, entity.direction.Delta);
            }

        }
    }
    private void ProcessJob(GameEntity[] dir_group)
    {
        if (dir_group.Length == 0)
            return;
        int count = dir_group.Length;
        // Grows to count + extendCount, e.g. 130 entities give 150 slots. Old contents are dropped
        // because every slot in use is refilled next.
        if (count > input_dir_value.Length)
        {
            int newCount = count + extendCount;
            while (count > newCount)
            {
                newCount += extendCount;
            }
            input_dir_value.Dispose();
            input_dir_delta.Dispose();
            new_dir_last_value.Dispose();
            new_dir_value.Dispose();
            input_dir_value = new NativeArray<float2>(newCount, Allocator.Persistent);
            input_dir_delta = new NativeArray<float>(newCount, Allocator.Persistent);
            new_dir_last_value = new NativeArray<float2>(newCount, Allocator.Persistent);
            new_dir_value = new NativeArray<float2>(newCount, Allocator.Persistent);
        }

        // Slot i holds entity dir_group[i], for this frame only.
        for (int i = 0; i < count; i++)
        {
            GameEntity p = dir_group[i];
            input_dir_value[i] = p.direction.Value;
            input_dir_delta[i] = p.direction.Delta;
        }
        // Completed immediately, so the outputs are ready for the loop below.
        new CacluDirectionJob
        {
            count = count,
            input_dir_value = input_dir_value,
            input_dir_delta = input_dir_delta,
            new_dir_last_value = new_dir_last_value,
            new_dir_value = new_dir_value,
        }
        .Schedule()
        .Complete();
        for (int i = 0; i < count; i++)
        {
            GameEntity p = dir_group[i];
            p.direction.LastValue = (Vector2)new_dir_last_value[i];
            // The job rotates every entry, but only non-zero Deltas are written back. This matches
            // ProcessRegular, so both paths leave a direction unchanged when it didn't turn.
            if (p.direction.Delta != 0)
            {
                p.direction.Value = (Vector2)new_dir_value[i];
            }
        }
    }

    /// <summary>
    /// Copies each current direction to the last-value output and rotates it by its Delta, for the
    /// first count slots.
    /// </summary>
    [BurstCompile]
    private struct CacluDirectionJob : IJob
    {
        [ReadOnly] public float count;
        [ReadOnly] public NativeArray<float2> input_dir_value;
        [ReadOnly] public NativeArray<float> input_dir_delta;
        [WriteOnly] public NativeArray<float2> new_dir_last_value;
        [WriteOnly] public NativeArray<float2> new_dir_value;
        public void Execute()
        {
            for (int i = 0; i < count; i++)
            {
                new_dir_last_value[i] = input_dir_value[i];
                new_dir_value[i] = RMath.Rotate(input_dir_value[i], input_dir_delta[i]);
            }
        }
    }
}
