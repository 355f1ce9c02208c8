/*
 * A weapon that fires an emit at the nearest enemy on a cooldown and makes an explosion where its
 * bullet dies. On UpdateTime, result 1 aims, plays the animation and muzzle effect, creates the
 * emit and restarts the cooldown. On OnBulletDead for its own emit id, result 2 shows an
 * explosion, may leave a burning area, damages and pushes every enemy in explode_range, and with
 * burn_attr_enhance schedules ring-shaped split explosions. Results 3 and 4 add and remove the
 * burn buff as entities enter and leave areas.
 */
using System;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using GameConfig.item;
using TEngine;
using TMPro;
using UnityEngine;


namespace Mellenex.Game
{
    public class weapon_1003 : BattleActionBase
    {
        /// <summary>
        /// Config-driven values read in Def: NumParam1 to NumParam5 in the order declared.
        /// </summary>
        private int mEmitId;
        private int mSplitCount;
        private float mSplitDistance;
        private float mSplitAttrRate;
        private int mBurnBuffId;

        public override void Def()
        {
            mEmitId = (int)mCnf.NumParam1;
            mSplitCount = (int)mCnf.NumParam2;
            mSplitDistance = mCnf.NumParam3;
            mSplitAttrRate = mCnf.NumParam4;
            mBurnBuffId = (int)mCnf.NumParam5;

            // Sets the starting cooldown from the owner's wp_cd attribute, which EnterCD reads
            // again after every shot.
            SetCD(mOwner.GetAttr(EGameAttrId.wp_cd));
            DefEvt(MellenexEvtId.UpdateTime, mOwner, resultId:1);
            DefEvt(MellenexEvtId.OnBulletDead, mOwner, resultId:2);
            DefEvt(MellenexEvtId.OnEnterAoe, mOwner, resultId: 3);
            DefEvt(MellenexEvtId.OnExitAoe, mOwner, resultId: 4);
            DefResult(1).SetDebugMode(false).CheckCd().SetPicker(param =>
            {
                // Picks one enemy, the nearest, within the superior entity's atk_range.
                return mOwner.PickEnemyInRange(mOwner.GetSuperior().GetAttr(EGameAttrId.atk_range), 1, EPickSortMode.Nearest);
            }).SetLoopAction( (target,param,index) =>
            {
                if(target == null || mOwner == null)
                    return;

                Vector2 targetPos = target.GetAnchorPos( EAnchorId.anchor_body);
                mOwner.PlayAnim(mCnf.StrParam1);
                mOwner.AimTo(targetPos);
                var anchor=mOwner.GetAnchor(EAnchorId.anchor_fire_01);
                // The muzzle effect is created only when StrParam2 is non-empty, and it is
                // parented to the fire anchor so it follows the barrel.
                if (!mCnf.StrParam2.Equals(string.Empty))
                {
                    ApiEffect.CreateEffect(mCnf.StrParam2, anchor.position, anchor.rotation)
                        .SetTransParent(anchor);
                }
                mOwner.CreateEmit(target,mEmitId);

                if (!mCnf.StrParam3.Equals(string.Empty))
                    GameModule.Audio.Play(TEngine.AudioType.Sound, mCnf.StrParam3, false);

                // The cooldown is read again from wp_cd on every shot, so changes to the attribute
                // apply to the next cooldown.
                EnterCD(mOwner.GetAttr(EGameAttrId.wp_cd));
            });
            DefResult(2).SetDebugMode(false).CheckCd(false).SetCondition((targets,param)=>
            {
                // Only deaths of bullets from this weapon's mEmitId set off the explosion.
                int emitId= (int)param[1];
                return emitId == mEmitId;
            }).SetPicker(param =>
            {
                Vector2 pos= (Vector2)param[2];
                var range = mOwner.GetAttr(EGameAttrId.explode_range);

         
                var explodeFx = ApiEffect.CreateEffect("eff_explode", pos, Quaternion.identity);
                // The effect is scaled by range*2, so an explode_range of 1.5 gives a 3-unit
                // effect, treating the range as a radius.
                explodeFx.transform.localScale = Vector3.one * range*2;
                
                CreateBurn(range, pos);
                // The search is done from the dead-bullet entity in param[0], with up to 99
                // targets and no sorting.
                return (param[0] as GameEntity).PickEnemyInRange(mOwner.GetAttr(EGameAttrId.explode_range), 99, EPickSortMode.None);
            }).SetLoopAction((target,param,index) =>
            {
                if(target == null || mOwner == null)
                    return;

                // Explode damage is credited to the superior entity, with a multiplier of 1.
                mOwner.DoDamage(mOwner.GetSuperior(), target, default, DamageType.Explode, mSkillId,0, true, 1);

             
                var pushForce=mOwner.GetAttr(EGameAttrId.push_force);
                if (pushForce > 0)
                {
                    // Pushes each target straight away from the explosion center, only when
                    // push_force is positive.
                    Vector2 dirction = (target.GetEntityPosition() - ((Vector2)param[2]));
                    target.DoPushForce(dirction.normalized, pushForce);
                }
            }).SetPreAction((targets,param)=>
            {
                Vector2 pos = (Vector2)param[2];
                // Split explosions happen only while the owner has burn_attr_enhance.
                if (mOwner.HasSkill(ESkillId.burn_attr_enhance))
                {
                    // Splits use the explode range scaled by mSplitAttrRate, and the same rate
                    // scales their damage.
                    var explodeRange = mOwner.GetAttr(EGameAttrId.explode_range) * mSplitAttrRate;
                    int randomInt = UnityEngine.Random.Range(0, 360);
                    for (int i = 0; i < mSplitCount; i++)
                    {
                        // Each split point is mSplitDistance from the center. A random start angle
                        // is advanced by 360/mSplitCount in integer division: with 4 splits and a
                        // start of 30 the points sit at 30, 120, 210 and 300 degrees, and with 7
                        // splits the step is 51. With zero splits the loop body never runs.
                        Vector2 v = ((Vector2)RMath.Rotate(Vector2.right * mSplitDistance, randomInt)) + pos;
                        randomInt += 360 / mSplitCount;
                        // v is declared inside the loop, so each delayed callback keeps its own
                        // point; after 0.2 seconds it shows the effect and deals Link damage to
                        // the enemies within explodeRange of that point.
                        Delay(0.2f,()=>
                        {
                            var explodeFx = ApiEffect.CreateEffect("eff_explode", v, Quaternion.identity);
                            explodeFx.transform.localScale = Vector3.one * explodeRange*2;
                            foreach (var e in mOwner.PickEnemyInRangeFrom(v, explodeRange))
                            {
                                mOwner.DoDamage(mOwner.GetSuperior(), e, default,DamageType.Link,mSkillId, 0,  true, mSplitAttrRate);
                            }
                        });
                        
                    }
                }
                
            });
            DefResult(3).SetDebugMode(false).SetLoopAction((target,param,index)=>
            {
                if(target == null || mOwner == null)
                    return;

                GameEntity targetEntity = param[0] as GameEntity;
                // Adds the burn buff from config to the entity that entered.
                targetEntity.AddBuff(mOwner, mBurnBuffId);

            });
            DefResult(4).SetDebugMode(false).SetLoopAction( (target,param,index)=>
            {
                if(target == null || mOwner == null)
                    return;

                GameEntity targetEntity = param[0] as GameEntity;
                // Removes the burn buff when the entity leaves.
                targetEntity.RemoveBuff(mBurnBuffId);
            });
        }

        /// <summary>
        /// Creates a burning area only when the owner has burn_burn_enhance. It uses the StrParam4
        /// prefab, is scaled by size*2 at the explosion point, and is tagged with the owner's camp
        /// and creationIndex.
        /// </summary>
        private void CreateBurn(float size,Vector2 pos)
        {
            if (!mOwner.HasSkill(ESkillId.burn_burn_enhance))
                return;
            ApiSource.
                GetAoeSensor(mCnf.StrParam4, pos, Vector3.one * size*2, ApiCamp.GetCamp(mOwner), mOwner.creationIndex, 2f, true, null, 0f);
        }
    }
}
