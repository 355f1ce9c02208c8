/*
 * Flags an entity dead once the game clock reaches its DelayDeath value, which is an absolute
 * Time.time rather than a remaining duration.
 */
using Entitas;
using UnityEngine;

// 到时死亡（子弹寿命）
public class DelayDeathSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public DelayDeathSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.DelayDeath).NoneOf(GameMatcher.Death));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            if (Time.time >= e.delayDeath.Value)
            {
                e.isDeath = true;
            }
        }
    }
}
