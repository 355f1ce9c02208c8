/*
 * On each item drop, rolls a chance to loot the dropped item for the owner and then enters
 * cooldown. An attempt that finds the drop missing or already being looted sets mSameDropFix,
 * which doubles the chance on the next roll.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using Mellenex.Game.Controller;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mellenex.Game
{
    public class skill_3003 : BattleActionSkill
    {
        private float mRandomRate;
        private bool mSameDropFix;
        public override void Def()
        {
            mRandomRate = mCnf.NumParam1;
            SetCD(mCnf.Cd);
            DefEvt(MellenexEvtId.OnDropItem, mOwner, A(1));

            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetPreAction((target, param) =>
                {
                    // A NumParam1 of 1 or more always passes. With 0.3, a roll of 0.5 fails, but
                    // once mSameDropFix is set the threshold is 0.6 and the same roll passes.
                    if (mRandomRate < 1 && Random.value >= mRandomRate * (mSameDropFix ? 2 : 1))
                    {
                        return;
                    }

                    DropItemController dropItemController = param[0] as DropItemController;
                    if (dropItemController == null || dropItemController.mIsLooting)
                    {
                        mSameDropFix = true;
                        return;
                    }
                    
                    mSameDropFix = false;
                    dropItemController.Loot();
                    EnterCD();
                });
        }
    }
}
