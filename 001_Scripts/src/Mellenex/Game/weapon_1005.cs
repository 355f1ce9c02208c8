/*
 * A laser weapon built on one AoeSensor that follows the owner's root anchor. Entering and leaving
 * that sensor adds and removes the slow and crit buffs when the matching skills are owned.
 * OnStayAoe damages every living entity inside and shows a hit effect. When laser_aoe is added,
 * the sensor is replaced with a larger one. mAoeSensor is created in Def, swapped in result 3, and
 * recycled and set to null in OnRecycle.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game.Controller;
using GameConfig;
using GameConfig.item;
using UnityEngine;



namespace Mellenex.Game
{
    public class weapon_1005:BattleActionBase
    {
        private AoeSensor mAoeSensor;
        private float mDamageFreq;
        private float mAoeRange;
        private int mDecelBuffId;
        private int mCritBuffId;
        private float mAoeRange2;
        
        public override void Def()
        {
            mDamageFreq = mCnf.NumParam1;
            mAoeRange = mCnf.NumParam2;
            mDecelBuffId = (int)mCnf.NumParam3;
            mCritBuffId = (int)mCnf.NumParam4;
            mAoeRange2 = mCnf.NumParam5;
            // The sensor's size starts at mAoeRange2 if laser_aoe is already owned and mAoeRange
            // otherwise. It is parented to anchor_root and given mDamageFreq.
            mAoeSensor = ApiSource.GetAoeSensor(mCnf.StrParam1, mOwner.GetEntityPosition(),Vector3.one * (mOwner.HasSkill(ESkillId.laser_aoe) ? mAoeRange2:mAoeRange),ApiCamp.GetCamp(mOwner),mOwner.creationIndex,0,false,mOwner.GetAnchor(EAnchorId.anchor_root),mDamageFreq);

            DefEvt(MellenexEvtId.OnEnterAoe, mOwner, resultId:1);
            DefEvt(MellenexEvtId.OnExitAoe, mOwner, resultId:2);
            DefEvt(MellenexEvtId.OnAddSkill, mOwner, resultId:3);
            DefEvt(MellenexEvtId.OnStayAoe, mOwner, resultId:4);

            DefResult(1).SetDebugMode(false).SetLoopAction((target,param,index)=>
            {
                if(target == null || mOwner == null)
                    return;

                // AOE events can come from any sensor, so only those whose id matches this
                // weapon's sensor are handled.
                if(mAoeSensor.mOid != (int)param[1])
                    return;

                GameEntity targetEntity = param[0] as GameEntity;
                if (mOwner.HasSkill(ESkillId.laser_decel))
                {
                    targetEntity.AddBuff(mOwner, mDecelBuffId);
                }

                if (mOwner.HasSkill(ESkillId.laser_crit))
                {
                    targetEntity.AddBuff(mOwner, mCritBuffId);
                }

            });
            DefResult(2).SetDebugMode(false).SetLoopAction((target,param,index)=>
            {
                if(target == null || mOwner == null)
                    return;
                if(mAoeSensor.mOid != (int)param[1])
                    return;

                GameEntity targetEntity = param[0] as GameEntity;
                // The skill is checked again at exit time, so a buff added before a skill was lost
                // is not removed here.
                if (mOwner.HasSkill(ESkillId.laser_decel))
                {
                    targetEntity.RemoveBuff(mDecelBuffId);
                }

                if (mOwner.HasSkill(ESkillId.laser_crit))
                {
                    targetEntity.RemoveBuff(mCritBuffId);
                }
            });
            DefResult(3).SetDebugMode(false).SetLoopAction((target,param,index)=>
            {
                int skillId = (int)param[0];
                // Only the laser_aoe skill triggers a rebuild, and only while the owner is alive
                // and a sensor exists.
                if (skillId != ESkillId.laser_aoe)
                    return;
                if (!mOwner.IsEntityAlive())
                    return;
                if (mAoeSensor == null)
                    return;
                    
                // The old sensor is recycled before the new mAoeRange2 sensor is created, so only
                // one is active; the new sensor's mOid is what later filters compare with.
                mAoeSensor.Recycle();
                mAoeSensor= ApiSource.GetAoeSensor(mCnf.StrParam1, mOwner.GetEntityPosition(), Vector3.one * mAoeRange2, ApiCamp.GetCamp(mOwner), mOwner.creationIndex, 0, false, mOwner.GetAnchor(EAnchorId.anchor_root), mDamageFreq);
            });
            DefResult(4).SetDebugMode(false).SetPicker(( param) =>
            {
                List<GameEntity> resultList = new();
                // param[1] holds creation indices, and dead entities are dropped before damage.
                foreach (var targetId in (HashSet<int>)param[1])
                {
                    var target = mOwner.GetEntityByCreationIndex(targetId);
                    if(target.IsEntityAlive())
                        resultList.Add(target);
                }
                return resultList;
            }).SetLoopAction( (target,param,index)=>
            {
                // The damage type is read from the owner's damage_type attribute, a float cast
                // through int to DamageType, and mBuffId is passed along with the damage.
                mOwner.DoDamage(mOwner, target, default, (DamageType)(int)mOwner.GetAttr(EGameAttrId.damage_type), mSkillId, mBuffId);
                ApiEffect.CreateEffect("eff_hit_laser", target.GetAnchorPos(EAnchorId.anchor_body), default);
            });
            
        }

        /// <summary>
        /// Recycles the sensor and clears the field, so result 3's null check skips any later
        /// rebuild.
        /// </summary>
        protected override void OnRecycle()
        {
            mAoeSensor.Recycle();
            mAoeSensor = null;
        }

        /// <summary>
        /// Disposal runs the same cleanup as recycling.
        /// </summary>
        public override void OnDispose()
        {
            OnRecycle();
        }
    }
}
