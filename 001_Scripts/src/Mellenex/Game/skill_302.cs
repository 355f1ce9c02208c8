/*
 * Periodically strikes a random point near the local player: a warning circle appears, and after
 * mCnf.Duration an AoE sensor of the StrParam1 prefab is placed there. OnEnterAoe events for the
 * owner raise result 2, which deals this skill's damage to the entity in param[0].
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    public class skill_302 : BattleActionBase
    {
        /// <summary>
        /// Spread of the strike point around the player, passed to RMath.GetRandomPointFrom.
        /// </summary>
        private float mRandomRange;

        /// <summary>
        /// Used both as the warning circle's radius and as the sensor's scale.
        /// </summary>
        private float mDamageRadius;

        private float mAtkDuration;
        
        public override void Def()
        {
            mRandomRange = mCnf.NumParam1;
            mDamageRadius = mCnf.NumParam2;
            mAtkDuration = mCnf.NumParam3;
            
            SetCD(mCnf.Cd);
            // Cooldown is already entered in Def, so the cooldown-gated strike does not fire on
            // the first update.
            EnterCD(2);
            
            DefEvt(MellenexEvtId.UpdateTime, mOwner, A(1));
            DefEvt(MellenexEvtId.OnEnterAoe, mOwner, A(2));

            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    // Returning before EnterCD leaves the skill off cooldown, so it retries on the
                    // next update.
                    if (!ApiWorld.IsEntityAlive(DataManager.mLocalPlayer))
                    {
                        return;
                    }
                    
                    RMath.GetRandomPointFrom(ApiWorld.GetEntityPosition(DataManager.mLocalPlayer), mRandomRange, out Vector2 spawnPoint);
                    
                    if (mCnf.Duration > 0)
                    {
                        ApiEffect.CreateAlertCircle(mCnf.Duration, spawnPoint, Vector2.right, mDamageRadius);
                        
                        // spawnPoint is captured, so the sensor lands exactly where the warning
                        // was shown.
                        Delay(mCnf.Duration, () =>
                        {
                            ApiSource.GetAoeSensor(mCnf.StrParam1, spawnPoint
                                , Vector3.one * mDamageRadius, ApiCamp.GetCamp(mOwner), mOwner.creationIndex, mAtkDuration, false, null, 0);
                        });
                        
                    }
                    
                    EnterCD();
                });

            DefResult(2)
                .SetDebugMode(false)
                .SetLoopAction((target, param, index) =>
                {
                    if (target == null || mOwner == null)
                    {
                        return;
                    }

                    GameEntity damageTarget = param[0] as GameEntity;
                    ApiBattle.DoDamage(mOwner, mOwner, damageTarget, Vector2.zero, GameConfig.item.DamageType.Hited, mSkillId, 0, true, 1);
                });
        }
    }
}
