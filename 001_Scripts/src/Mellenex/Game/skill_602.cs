/*
 * Runs a multi-stage emitter pattern on each cooldown and damages entities reported by OnEnterAoe.
 * Result 1 fires emitter NumParam1 and adds buff 205 to the owner. The timeline then fires emitter
 * NumParam2, three EmitLunch1 bursts, three EmitLunch2 bursts and finally RandomPointAtk.
 * RandomPointAtk places warning circles around the owner and drops an AoE sensor on each one a
 * second later. Result 2 applies this skill's damage to the entity in param[0].
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    public class skill_602 : BattleActionSkill
    {
        private int mEmitterId1, mEmitterId2, mEmitterId3, mEmitterId4, mEmitterId5;
        
        public override void Def()
        {
            mEmitterId1 = (int)mCnf.NumParam1;
            mEmitterId2 = (int)mCnf.NumParam2;
            mEmitterId3 = (int)mCnf.NumParam3;
            mEmitterId4 = (int)mCnf.NumParam4;
            mEmitterId5 = (int)mCnf.NumParam5;
            
            SetCD(mCnf.Cd);
            EnterCD(1);
            
            DefEvt(MellenexEvtId.UpdateTime, mOwner, A(1));
            DefEvt(MellenexEvtId.OnEnterAoe, mOwner, A(2));

            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId1);
                    ApiBuff.AddBuff(mOwner, mOwner, 205);
                    
                    Timeline(10, () =>
                    {
                        ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId2);
                    });
                    
                    // Marks 30, 32 and 34 fire emitter NumParam3; marks 40, 42 and 44 fire emitter
                    // NumParam4.
                    Timeline(30, EmitLunch1);
                    Timeline(32, EmitLunch1);
                    Timeline(34, EmitLunch1);
                    Timeline(40, EmitLunch2);
                    Timeline(42, EmitLunch2);
                    Timeline(44, EmitLunch2);
                    
                    
                    // RandomPointAtk reads the owner's position when it runs, not when result 1
                    // started.
                    Timeline(60, RandomPointAtk);
                    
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

        void EmitLunch1()
        {
            ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId3);
        }
        
        void EmitLunch2()
        {
            ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId4);
        }

        void RandomPointAtk()
        {
            Vector2 pos = ApiWorld.GetEntityPosition(mOwner);
            
            // The float NumParam5 is compared with i, so 4 gives four points and 2.5 gives three.
            for (int i = 0; i < mCnf.NumParam5; i++)
            {
                Vector2 newPos = CircleDiffusion.GetRandomPositionInCircle(i, 10, pos);
                // The warning and the sensor share radius 2 and the one-second delay, so damage
                // appears where the warning was.
                ApiEffect.CreateAlertCircle(1, newPos, Vector2.right, 2);
                
                // newPos is declared inside the loop, so each delayed call captures its own point.
                Delay(1, () =>
                {
                    ApiSource.GetAoeSensor(mCnf.StrParam1, newPos
                        , Vector3.one * 2, ApiCamp.GetCamp(mOwner), mOwner.creationIndex, 0.3f, false, null, 0);
                });

            }
        }
    }
}
