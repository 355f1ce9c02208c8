/*
 * Once per Execute, advances the position of each entity that has Position and Direction but none
 * of View, DisMove, Death or FallDown.
 */
using Entitas;
using Mellenex.Api;
using UnityEngine;

// 无视图实体（子弹等）的位移：SimpleMove 按速度前进，LockTarget/Force 已写入本帧位移量 position.Delta
public class MoveProcessPosSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public MoveProcessPosSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.Direction)
            .NoneOf(GameMatcher.View, GameMatcher.DisMove, GameMatcher.Death, GameMatcher.FallDown));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            // Only plain movers take their step from the speed attribute: speed 6 over a 1/60 s
            // frame gives a Delta of 0.1. Other entities reuse the Delta already set.
            if (e.isSimpleMove && !e.hasLockTargetMove && !e.hasForce)
            {
                e.position.Delta = ApiAttr.GetAttr(e, GameConfig.EGameAttrId.speed) * Time.deltaTime;
            }
            e.position.LastValue = e.position.Value;
            // Direction is normalized, so its length never scales the step. Distance adds up the
            // Delta of every frame.
            e.position.Value += e.direction.Value.normalized * e.position.Delta;
            e.position.Distance += e.position.Delta;
        }
    }
}
