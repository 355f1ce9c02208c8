/*
 * Steers entities locked onto a target entity by adding per-frame movement and turn amounts to
 * position.Delta and direction.Delta. If the target is not found, the lock is removed and the
 * entity switches to SimpleMove. Force, DisMove and Death exclude an entity.
 */
using Entitas;
using GameConfig;
using Mellenex.Game;
using Mellenex.Api;
using UnityEngine;

public class LockTargetSystem : IExecuteSystem
{
    readonly GameContext context;
    readonly IGroup<GameEntity> group;
    public LockTargetSystem(Contexts contexts)
    {
        context = contexts.game;
        group = context.GetGroup(
            GameMatcher.AllOf(GameMatcher.Position,GameMatcher.Direction, GameMatcher.LockTargetMove)
            .NoneOf(GameMatcher.Death, GameMatcher.DisMove, GameMatcher.Force));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            var target = ApiWorld.GetEntityByCreationIndex(e.lockTargetMove.targetId);
            if (target == null)
            {
                e.RemoveLockTargetMove();
                e.isSimpleMove = true;
                continue;
            }
            // The turn is capped per frame: turn_speed 180 and dt 0.02 allow 3.6, so a signed
            // angle of 40 to the target is clamped to 3.6.
            float max_angle = ApiAttr.GetAttr(e, EGameAttrId.turn_speed) * Time.deltaTime;
            var toTarget = ApiWorld.GetEntityPosition(target) - e.position.Value;
            var angle = Mathf.Clamp(Vector2.SignedAngle(e.direction.Value, toTarget), -max_angle, max_angle);
            e.position.Delta += ApiAttr.GetAttr(e, EGameAttrId.speed) * Time.deltaTime;
            e.direction.Delta += angle;
        }
    }
}
