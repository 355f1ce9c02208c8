/*
 * On each cooldown, dashes the owner toward the local player with a force set by NumParam1 to
 * NumParam3. It also shows a trail effect and adds buff 101, passing NumParam2 as that buff's last
 * argument.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;

namespace Mellenex.Game
{
    public class skill_401 : BattleActionSkill
    {
        public override void Def()
        {
            SetCD(mCnf.Cd);
            // Entering cooldown in Def keeps the first dash from firing on the first update.
            EnterCD();

            DefEvt(MellenexEvtId.UpdateTime, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetLoopAction((target, param, index) =>
                {
                    ApiWorld.AddForce(mOwner, ApiWorld.GetDirBetween(mOwner, DataManager.mLocalPlayer), mCnf.NumParam1, mCnf.NumParam2, mCnf.NumParam3);
                    
                    mOwner.AddEffect("eff_dush_tile", EAnchorId.anchor_root);
                    // NumParam2 also sets when the trail is removed.
                    Delay(mCnf.NumParam2, () =>
                    {
                        mOwner.RemoveEffect("eff_dush_tile");
                    });
                    
                    ApiBuff.AddBuff(mOwner, mOwner, 101, 0, mCnf.NumParam2);
                    
                    EnterCD();
                });
        }
    }
}
