/*
 * Battle buff behaviours built on BattleActionBuff hooks: periodic damage in OnLoop, paired
 * attribute changes on add and remove, and a mass change held for the buff's lifetime.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using Unity.Mathematics;
using UnityEngine;
using GameConfig.item;
using Random = UnityEngine.Random;
using Sirenix.OdinInspector;
using TEngine;

namespace Mellenex.Game
{
    /// <summary>
    /// 激光炮核弹跳动
    /// </summary>
    public class buff_10 : BattleActionBuff
    {
        protected override void OnLoop()
        {
            // The buff removes itself once the caster entity is gone, since the damage needs a
            // caster.
            if (ApiWorld.EntityNull(mCaster))
            {
                ApiBuff.RemoveBuff(mOwner, mBuffId);
                return;
            }

            var dmg = ApiBattle.CacluDamage(mCaster, mCaster, mOwner, DamageType.Explosion, 1f).Item1;
            // Deals 20% of an explosion damage estimate as a fixed amount, at least 1: an estimate
            // of 3 still deals 1.
            ApiBattle.DoDamageCustom(mCaster, mCaster, mOwner, Mathf.Max(dmg * 0.2f, 1f), false, mOwner.GetAnchorPos(EAnchorId.anchor_above),DamageType.FixNum,0,0,true);
        }
    }

    /// <summary>
    /// 攻击减速
    /// </summary>
    public class buff_100 : BattleActionBuff
    {
        protected override void OnAddBuff()
        {
            // Adds 0.2 weakness rate. OnRemoveBuff subtracts the same amount, so both values must
            // change together.
            ApiAttr.ModAttr(mOwner, EGameAttrId.weakness_rate, 0.2f);
        }

        protected override void OnRemoveBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.weakness_rate, -0.2f);
        }
    }

    /// <summary>
    /// ghost重型能力
    /// </summary>
    public class buff_101 : BattleActionBuff
    { 
        public override void Def()
        {
            mOwner.SetMass(50f);
        }

        public override void OnDispose()
        {
            // Sets mass back to 1, not to any value held before Def.
            mOwner.SetMass(1f);
        }
    }
    
    public class buff_102 :BattleActionBuff
    {
        protected override void OnLoop()
        {
            // The damage type comes from the caster's damage_type attribute, cast to the enum.
            ApiBattle.DoDamage(mCaster,mCaster,mOwner,default,(DamageType)ApiAttr.GetAttr(mCaster,EGameAttrId.damage_type),1005,mBuffId,true);
            ApiEffect.CreateEffect("eff_hit_laser", mOwner.GetAnchorPos(EAnchorId.anchor_body));
        }

    }
}
