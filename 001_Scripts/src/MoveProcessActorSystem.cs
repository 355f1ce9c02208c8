/*
 * Syncs view-driven movers each frame. It reads the actual position from the view, keeps the
 * previous one as LastValue, sets Delta to the distance moved and adds it to Distance. It then
 * sets the view velocity to (direction + input Dmove) * the speed attribute. The mUseJob setting
 * picks either a plain loop or a copy into persistent NativeArrays processed by CacluVelocityJob;
 * the arrays start at 100 entries, grow on demand and are freed only in TearDown. Force, DisMove,
 * Death and FallDown exclude entities, which leaves forced motion to ForceMoveSystem.
 */
using Entitas;
using UnityEngine;
using Unity.Jobs;
using Unity.Collections;
using Unity.Burst;
using Unity.Mathematics;
using TEngine;
using Mellenex;
using Mellenex.Api;

public class MoveProcessActorSystem : IExecuteSystem, ITearDownSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group_actor;
    const string LOG_ACTOR = "MoveActorSystem.Actor";
    /// <summary>
    /// These parallel buffers are indexed by an entity's place in the GetEntities snapshot, so slot
    /// i in each array belongs to the same entity, for one frame only.
    /// </summary>
    private NativeArray<float2> input_last_value;
    private NativeArray<float2> input_value;
    private NativeArray<float> input_distance;
    private NativeArray<float2> input_dir;
    private NativeArray<float2> input_dmove;
    private NativeArray<float> input_speed;
    private NativeArray<float> output_delta;
    private NativeArray<float> output_distance;
    private NativeArray<float2> output_velocity;
    /// <summary>
    /// Slack added when the buffers grow, e.g. 130 entities against a capacity of 100 give 150
    /// slots.
    /// </summary>
    readonly int extendCount = 20;
    public MoveProcessActorSystem(Contexts contexts)
    {
        input_last_value = new NativeArray<float2>(100, Allocator.Persistent);
        input_value = new NativeArray<float2>(100, Allocator.Persistent);
        input_distance = new NativeArray<float>(100, Allocator.Persistent);
        input_dir = new NativeArray<float2>(100, Allocator.Persistent);
        input_dmove = new NativeArray<float2>(100, Allocator.Persistent);
        input_speed = new NativeArray<float>(100, Allocator.Persistent);
        output_delta = new NativeArray<float>(100, Allocator.Persistent);
        output_distance = new NativeArray<float>(100, Allocator.Persistent);
        output_velocity = new NativeArray<float2>(100, Allocator.Persistent);
        context = contexts.game;
        group_actor = context.GetGroup(GameMatcher.AllOf(GameMatcher.View, GameMatcher.Position, GameMatcher.Direction)
            .AnyOf(GameMatcher.SimpleMove, GameMatcher.LockTargetMove, GameMatcher.LockPositionMove, GameMatcher.InputSignal)
            .NoneOf(GameMatcher.DisMove, GameMatcher.Death, GameMatcher.FallDown,GameMatcher.Force));
    }

    [BurstCompile]
    public void Execute()
    {
        bool useJob = MellenexFramework.Instance.mGameSetting.mUseJob;
        if (useJob)
        {
            ProcessJos(group_actor.GetEntities());
        }
        else
        {
            ProcessRegular();
        }

    }

    /// <summary>
    /// Frees the Persistent allocations; the arrays are unusable afterward.
    /// </summary>
    public void TearDown()
    {
        input_last_value.Dispose();
        input_value.Dispose();
        input_distance.Dispose();
        input_dir.Dispose();
        input_dmove.Dispose();
        input_speed.Dispose();
        output_delta.Dispose();
        output_distance.Dispose();
        output_velocity.Dispose();
    }
    void ProcessRegular()
    {
        foreach (var entity in group_actor.GetEntities())
        {
            entity.position.LastValue = entity.position.Value;
            entity.position.Value = entity.view.Value.GetPostition();
            // Delta is the straight-line distance between the last and current view positions, not
            // the requested movement; Distance accumulates it.
            entity.position.Delta = Vector2.Distance(entity.position.LastValue, entity.position.Value);
            entity.position.Distance += entity.position.Delta;
            Vector2 dir = entity.direction.Value;
            if (entity.hasInputSignal)
            {
                dir += entity.inputSignal.Dmove;
            }
            // Input is added to the facing, e.g. direction (1,0), Dmove (0,1) and speed 3 give
            // velocity (3,3).
            entity.view.Value.SetVelocity(dir * ApiAttr.GetAttr(entity, GameConfig.EGameAttrId.speed));

        }
    }
    [BurstCompile]
    private void ProcessJos(GameEntity[] entities)
    {
        int count = entities.Length;
        if (count == 0)
            return;
        // The arrays only grow. Old contents are discarded, which is harmless because every slot
        // in use is refilled below before the job runs.
        if (count > input_last_value.Length)
        {
            int newCount = count + extendCount;
            while (count > newCount)
            {
                newCount += extendCount;
            }
            input_last_value.Dispose();
            input_value.Dispose();
            input_distance.Dispose();
            input_dir.Dispose();
            input_dmove.Dispose();
            input_speed.Dispose();
            output_delta.Dispose();
            output_distance.Dispose();
            output_velocity.Dispose();

            input_last_value = new NativeArray<float2>(newCount, Allocator.Persistent);
            input_value = new NativeArray<float2>(newCount, Allocator.Persistent);
            input_distance = new NativeArray<float>(newCount, Allocator.Persistent);
            input_dir = new NativeArray<float2>(newCount, Allocator.Persistent);
            input_dmove = new NativeArray<float2>(newCount, Allocator.Persistent);
            input_speed = new NativeArray<float>(newCount, Allocator.Persistent);
            output_delta = new NativeArray<float>(newCount, Allocator.Persistent);
            output_distance = new NativeArray<float>(newCount, Allocator.Persistent);
            output_velocity = new NativeArray<float2>(newCount, Allocator.Persistent);
        }
        // As in the plain path, position is updated on the entity here; the job only derives
        // Delta, Distance and velocity from the copied values.
        for (int i = 0; i < count; i++)
        {
            var entity = entities[i];
            entity.position.LastValue = entity.position.Value;
            entity.position.Value = entity.view.Value.GetPostition();
            input_last_value[i] = entity.position.LastValue;
            input_value[i] = entity.position.Value;
            input_distance[i] = entity.position.Distance;
            input_dir[i] = entity.direction.Value;
            if (entity.hasInputSignal)
            {
                input_dmove[i] = entity.inputSignal.Dmove;
            }
            else
            {
                input_dmove[i] = float2.zero;
            }
            input_speed[i] = ApiAttr.GetAttr(entity, GameConfig.EGameAttrId.speed);
        }
        // Schedule().Complete() blocks until the job finishes, so the outputs are ready for the
        // write-back loop and no running job still holds the arrays.
        new CacluVelocityJob
        {
            count = count,
            input_last_value = input_last_value,
            input_value = input_value,
            input_distance = input_distance,
            input_dir = input_dir,
            input_dmove = input_dmove,
            input_speed = input_speed,
            output_delta = output_delta,
            output_distance = output_distance,
            output_velocity = output_velocity,
        }
        .Schedule()
        .Complete();

        // Runs in the same order as the fill loop, so output slot i goes back to entities[i].
        for (int i = 0; i < count; i++)
        {
            var entity = entities[i];
            entity.position.Delta = output_delta[i];
            entity.position.Distance = output_distance[i];
            entity.view.Value.SetVelocity((Vector2)output_velocity[i]);
        }
    }

    /// <summary>
    /// Performs ProcessRegular's per-entity arithmetic on the copied values, for the first count
    /// slots only.
    /// </summary>
    [BurstCompile]
    private struct CacluVelocityJob : IJob
    {
        [ReadOnly] public int count;
        [ReadOnly] public NativeArray<float2> input_last_value;
        [ReadOnly] public NativeArray<float2> input_value;
        [ReadOnly] public NativeArray<float> input_distance;
        [ReadOnly] public NativeArray<float2> input_dir;
        [ReadOnly] public NativeArray<float2> input_dmove;
        [ReadOnly] public NativeArray<float> input_speed;
        /// <summary>
        /// Not WriteOnly, because the loop reads output_delta back right after writing it to
        /// compute the distance.
        /// </summary>
        public NativeArray<float> output_delta;
        [WriteOnly] public NativeArray<float> output_distance;
        [WriteOnly] public NativeArray<float2> output_velocity;
        public void Execute()
        {

            for (int i = 0; i < count; i++)
            {
                output_delta[i] = math.distance(input_last_value[i], input_value[i]);
                output_distance[i] = input_distance[i] + output_delta[i];
                output_velocity[i] = (input_dir[i] + input_dmove[i]) * input_speed[i];
            }
        }
    }
}
