/*
 * Zeroes position.Delta and direction.Delta on every entity that has them, so amounts added with
 * += elsewhere, as in LockTargetSystem, don't carry over past this point into later accumulation.
 */
using Entitas;
using UnityEngine;
using Unity.Jobs;
using Unity.Collections;
using Unity.Burst;
using Unity.Mathematics;

public class MoveClearSystem : IExecuteSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group_pos;
    readonly IGroup<GameEntity> group_dir;
    public MoveClearSystem(Contexts contexts)
    {
        context = contexts.game;
        group_pos = context.GetGroup(GameMatcher.Position);
        group_dir = context.GetGroup(GameMatcher.Direction);
    }

    public void Execute()
    {
        foreach (var e in group_pos.GetEntities())
        {
            e.position.Delta = 0;
        }
        foreach (var e in group_dir.GetEntities())
        {
            e.direction.Delta = 0;
        }
    }
}
