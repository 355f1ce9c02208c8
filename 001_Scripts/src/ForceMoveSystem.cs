/*
 * Advances active forces each frame and removes each one once startTime + duration has passed.
 * Entities without a view move through position.Delta and have their direction set to the force
 * direction. Entities with a view are driven through their velocity instead, with position read
 * back from the view. Death and FallDown take entities out of both groups.
 */
using Entitas;
using Mellenex.Api;
using Mellenex.Game;
using GameConfig;
using UnityEngine;


public class ForceMoveSystem : IExecuteSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group;
    readonly IGroup<GameEntity> group_view;
    public ForceMoveSystem(Contexts contexts)
    {
        context = contexts.game;
        group = context.GetGroup(
            GameMatcher.AllOf(GameMatcher.Force, GameMatcher.Position, GameMatcher.Direction)
            .NoneOf(GameMatcher.Death, GameMatcher.FallDown, GameMatcher.View));
        group_view = context.GetGroup(
            GameMatcher.AllOf(GameMatcher.Force, GameMatcher.Position, GameMatcher.Direction, GameMatcher.View)
            .NoneOf(GameMatcher.Death, GameMatcher.FallDown));
    }

    public void Execute()
    {
        foreach (var entity in group.GetEntities())
        {
            if (entity.force.startTime + entity.force.duration <= Time.time)
            {
                entity.RemoveForce();
                continue;
            }
            else
            {
                entity.direction.Value = entity.force.dir;
                entity.position.Delta = entity.force.value * Time.deltaTime;
                entity.force.value += entity.force.acc * Time.deltaTime;
            }
        }

        // The velocity contribution stays equal to dir * value: each frame adds dir * acc * dt and
        // raises value by the same amount, e.g. value 5, acc 2, dt 0.5 adds 1 and makes value 6,
        // so the subtraction on expiry removes exactly what was added.
        foreach (var entity in group_view.GetEntities())
        {
            entity.position.Value = ApiWorld.GetEntityViewPosition(entity);
            if (entity.force.startTime + entity.force.duration <= Time.time)
            {
                entity.view.Value.ModVelocity(-entity.force.dir * entity.force.value);
                entity.RemoveForce();
            }
            else
            {
                var dt = entity.force.acc * Time.deltaTime;
                entity.view.Value.ModVelocity(entity.force.dir * dt);
                entity.force.value += dt;
            }
        }
    }
}
