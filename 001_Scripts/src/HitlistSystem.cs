/*
 * Empties each entity's hit list on a timer. When Time.time reaches ResetTime the list is cleared
 * and the next reset is set one interval from now, e.g. a check at 2.03 with interval 0.5 gives
 * 2.53.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;


public class HitlistSystem : IExecuteSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group;

    public HitlistSystem(Contexts contexts)
    {
        context = contexts.game;
        group = context.GetGroup(GameMatcher.AllOf(GameMatcher.Hitlist, GameMatcher.HitlistReset));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            if (Time.time >= e.hitlistReset.ResetTime)
            {
                e.hitlist.Value.Clear();
                e.hitlistReset.ResetTime = Time.time + e.hitlistReset.ResetInterval;
            }
        }
    }
}
