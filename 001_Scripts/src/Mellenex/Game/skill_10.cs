/*
 * Gives the owner a loot-pickup sensor and three reactions. Def creates an AoE sensor attached to
 * the owner's root anchor and sized from loot_range. It then wires enemy collisions to contact
 * damage against the owner, revives to a knockback of nearby enemies, and loot-range changes to
 * resizing the sensor. OnCreate adds a UnityCollisionSensor to the owner's view. OnDispose, which
 * OnRecycle also runs, recycles the sensor and removes that component.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;
using Mellenex.Game.Controller;

namespace Mellenex.Game
{
    public class skill_10 : BattleActionBase
    {
        /// <summary>
        /// Created once in Def and kept until OnDispose recycles it; result 3 resizes it.
        /// </summary>
        private AoeSensor mLootAoeSensor;

        private float mReviveDamageRadius;

        private string mLootSensorName;
        
        public override void Def()
        {
            mLootSensorName = mCnf.StrParam1;
            mReviveDamageRadius = mCnf.NumParam1;
            
            mLootAoeSensor = ApiSource.GetAoeSensor(mLootSensorName, ApiWorld.GetEntityPosition(mOwner), Vector3.one
                                        , ApiCamp.GetCamp(mOwner), mOwner.creationIndex, 0, false, mOwner.GetAnchor(EAnchorId.anchor_root), 0);
            mLootAoeSensor.SetRadius(ApiAttr.GetAttr(mOwner, EGameAttrId.loot_range), 0);
            
            SetCD(mCnf.Cd);
            
            DefEvt(MellenexEvtId.OnEnemyCollisionEnter, mOwner, A(1));
            DefEvt(MellenexEvtId.OnActorRevive, mOwner, A(2));
            DefEvt(MellenexEvtId.OnLootRangeChanged, mOwner, A(3));

            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    // param[1] carries the colliding enemy.
                    GameEntity enemy = param[1] as GameEntity;

                    // Contact damage is half the enemy's atk, so 40 atk deals 20, with the enemy
                    // as source and the owner as target.
                    float damage = ApiAttr.GetAttr(enemy, EGameAttrId.atk) * 0.5f;
                    ApiBattle.DoDamageCustom(enemy, enemy, mOwner, damage, false, mOwner.GetAnchorPos(EAnchorId.anchor_body)
                        , GameConfig.item.DamageType.Hited, mSkillId, mBuffId);
                    
                    EnterCD();
                });
            
            //执行复活时调用一次
            DefResult(2)
                .SetPicker((param) =>
                {
                    // Picks enemies within NumParam1 of the owner, passing 99 as the count,
                    // nearest first.
                    return ApiPicker.PickEnemyInRange(mOwner, mReviveDamageRadius, 99, EPickSortMode.Nearest);
                })
                .CheckCd(false)
                .SetLoopAction((target, param, index) =>
                {
                    // Each picked enemy is pushed along the direction from the owner to it, that
                    // is, away from the owner.
                    ApiWorld.AddForce(target, ApiWorld.GetDirBetween(mOwner, target), 15, 1, -15);
                });
            
            DefResult(3)
                .CheckCd(false)
                .SetLoopAction((target, param, index) =>
                {
                    // param[0] holds the new range as a float; the ?. skips the call if the sensor
                    // is null.
                    mLootAoeSensor?.SetRadius((float)param[0], 1);
                });
        }

        public override void OnCreate()
        {
            // Without a view there is no GameObject to attach the collision sensor to.
            if (mOwner == null || !mOwner.hasView)
            {
                return;
            }
            
            var transView         = mOwner.view.Value.transform;
            if (transView != null)
            {
                transView.gameObject.AddComponent<UnityCollisionSensor>().ownerId = mOwner.creationIndex;
            }
        }

        public override void OnDispose()
        {
            // The sensor is recycled before the view check, so it is released even when the owner
            // has no view.
            mLootAoeSensor.Recycle();
            if (mOwner == null || !mOwner.hasView)
            {
                return;
            }
            
            var transView         = mOwner.view.Value.transform;
            if (transView != null)
            {
                Object.Destroy(transView.gameObject.GetComponent<UnityCollisionSensor>());
            }
        }

        protected override void OnRecycle()
        {
            // Recycling runs the same teardown as disposal.
            OnDispose();
        }
    }
}
