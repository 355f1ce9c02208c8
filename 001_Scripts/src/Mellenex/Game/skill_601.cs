/*
 * Runs a three-emitter attack at the local player each time the cooldown ends. Result 1 fires
 * emitter NumParam1 and adds buff 205 to the owner. It then schedules, on the timeline, a second
 * NumParam1 shot from anchor_fire_02 followed by emitters NumParam2 and NumParam3, and restarts
 * the cooldown.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    public class skill_601 : BattleActionSkill
    {
        private int mEmitterId1, mEmitterId2, mEmitterId3;
        
        public override void Def()
        {
            SetCD(mCnf.Cd);
            EnterCD(1);
            
            DefEvt(MellenexEvtId.UpdateTime, mOwner, A(1));

            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    // The ids are re-read from config on every activation rather than once in Def.
                    mEmitterId1 = (int)mCnf.NumParam1;
                    mEmitterId2 = (int)mCnf.NumParam2;
                    mEmitterId3 = (int)mCnf.NumParam3;
                    
                    ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId1);
                    ApiBuff.AddBuff(mOwner, mOwner, 205);
                    
                    Timeline(3, () =>
                    {
                        // The emit data is built from config with only its Anchor changed, so this
                        // shot leaves from anchor_fire_02.
                        EmitData data1 = ApiEmit.NewEmitDataFromConfig(mEmitterId1);
                        data1.Anchor = EAnchorId.anchor_fire_02;
                        ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId1, data1);
                    });

                    Timeline(30, () =>
                    {
                        ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId2);
                    });
                    
                    Timeline(55, () =>
                    {
                        ApiEmit.CreateEmit(mOwner, DataManager.mLocalPlayer, mEmitterId3);
                    });
                    
                    EnterCD();
                });
        }
    }
}
