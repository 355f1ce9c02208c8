/*
 * Each frame this finds targets overlapping every live round attack area and resolves the hits.
 * Execute scans the colliders in the entity's layer mask. It skips targets that are dead,
 * invincible or already on the entity's hit list, and hands the rest to Hit. Hit adds the target
 * to the hit list and sends the before-hit and after-hit events around the damage, push and hit
 * effects. It then tries pierce, catapult and rebound in that order through Use, each of which
 * lowers atk_base. When Hit reports the entity finished, Execute flags it dead and DeathSystem
 * takes over.
 */
using Entitas;
using GameConfig;
using GameConfig.item;
using Mellenex.Api;
using Mellenex.Game;
using UnityEngine;

// 圆形攻击区（子弹）：命中目标阵营层上的身体碰撞体，发 BeforeBulletHit/OnBulletHit 给发射者（武器），造成伤害；
// 之后按 穿透 → 弹射 → 反弹 继续飞行（每次按衰减降低攻击），都用完则死亡
public class AttackerCircleSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> group;

    public AttackerCircleSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.AttackerCircle, GameMatcher.Position).NoneOf(GameMatcher.Death));
    }

    public void Execute()
    {
        foreach (var e in group.GetEntities())
        {
            var circle = e.attackerCircle;
            // mSize is treated as a diameter, so a size of 2 gives a sphere radius of 1.
            foreach (var col in Physics.OverlapSphere(e.position.Value, circle.mSize * 0.5f, circle.mLayerMask))
            {
                var target = ApiWorld.GetEntityByColliderId(col.GetInstanceID());
                if (!ApiWorld.IsEntityAlive(target) || target.isInvincibleState || ApiEmit.IsInHitlist(e, target))
                {
                    continue;
                }
                // A false result lets the same entity keep testing the remaining colliders this
                // frame, so a piercing hit can reach several targets at once.
                if (Hit(e, target))
                {
                    e.isDeath = true;
                    break;
                }
            }
        }
    }

    // 返回 true 表示子弹结束
    static bool Hit(GameEntity e, GameEntity target)
    {
        int superiorId = e.hasSuperior ? e.superior.id : 0;
        Vector2 hitPos = e.isOptimizeHitPos ? target.GetAnchorPos(EAnchorId.anchor_body) : e.position.Value;
        int emitId = e.hasEmitId ? e.emitId.Valaue : 0;
        // The target goes on the hit list before any event is sent, so later overlaps with the
        // same target are filtered out in Execute.
        ApiEmit.AddToHitlist(e, target);
        ApiBattle.SendBattleEvt(MellenexEvtId.BeforeBulletHit, superiorId, target, hitPos, target.creationIndex, emitId, e);
        ApiBattle.DoDamage(e, ApiWorld.GetSuperior(e), target, hitPos, (DamageType)ApiAttr.GetAttr(e, EGameAttrId.damage_type));
        ApiWorld.DoPushForce(target, e.direction.Value, ApiAttr.GetAttr(e, EGameAttrId.push_force));
        if (e.hasHitEffect)
        {
            foreach (var eff in e.hitEffect.Value)
            {
                ApiEffect.CreateEffect(eff, hitPos);
            }
        }
        ApiBattle.SendBattleEvt(MellenexEvtId.OnBulletHit, superiorId, target, hitPos, target.creationIndex, emitId, e);

        if (Use(e, EGameAttrId.bul_through, EGameAttrId.bul_through_used, EGameAttrId.bul_through_damp))
        {
            return false;
        }
        // Catapult succeeds only when an enemy lies within atk_range of the struck target's
        // position. If no enemy is found, Use is not called, so no use is recorded and atk_base is
        // unchanged.
        if (ApiAttr.GetAttr(e, EGameAttrId.bul_catapult) >= 1)
        {
            var next = ApiPicker.PickEnemyInRangeFrom(e, target.GetEntityPosition(), ApiAttr.GetAttr(e, EGameAttrId.atk_range), 1);
            bool found = next.Count > 0 && Use(e, EGameAttrId.bul_catapult, EGameAttrId.bul_catapult_used, EGameAttrId.bul_catapult_damp);
            if (found)
            {
                e.direction.Value = (next[0].GetAnchorPos(EAnchorId.anchor_body) - e.position.Value).normalized;
            }
            // The picked list comes from the shared pool and is returned here whether or not a
            // target was found.
            GameBase.Singleton<ApiSource>.Instance.mList_GameEntity_Pool.Recycle(next);
            if (found)
            {
                return false;
            }
        }
        if (Use(e, EGameAttrId.bul_rebound, EGameAttrId.bul_rebound_used, EGameAttrId.bul_rebound_damp))
        {
            e.direction.Value = -e.direction.Value;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Succeeds only while the count attribute is at least 1. It then adds one to the used
    /// attribute and multiplies atk_base by the damp attribute. For example, atk_base 100 with damp
    /// 0.8 becomes 80, then 64 on the next use.
    /// </summary>
    static bool Use(GameEntity e, int count, int used, int damp)
    {
        if (ApiAttr.GetAttr(e, count) < 1)
        {
            return false;
        }
        ApiAttr.ModAttr(e, used, 1);
        ApiAttr.SetAttr(e, EGameAttrId.atk_base, ApiAttr.GetAttr(e, EGameAttrId.atk_base) * ApiAttr.GetAttr(e, damp));
        return true;
    }
}
