/*
 * After the owner takes damage, adds buff NumParam1 to the owner and starts the cooldown.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using Unity.Mathematics;
using UnityEngine;

namespace Mellenex.Game
{
    public class skill_9 : BattleActionSkill
    {
        public override void Def()
        {
            SetCD(mCnf.Cd);

            DefEvt(MellenexEvtId.AfterBeDamage, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    // A dead owner gets no buff, and skipping EnterCD leaves the skill ready for
                    // the next hit.
                    if (!ApiWorld.IsEntityAlive(mOwner))
                    {
                        return;
                    }

                    ApiBuff.AddBuff(mOwner, mOwner, (int)mCnf.NumParam1);
                    
                    EnterCD();
                });
        }
    }
}
