/*
 * After inventory data is applied, takes the count from GetDiffWeaponCount and gives every user
 * weapon atk_rate and crit_damage scaled by that count.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using UnityEngine;

namespace Mellenex.Game
{
    //异类武器增益
    public class skill_4002 : BattleActionBase
    {
        public override void Def()
        {
            DefEvt(MellenexEvtId.AfterApplyInventoryData, mOwner, A(1));
            DefResult(1)
                .SetDebugMode(false)
                .SetPreAction((targets, param) =>
                {
                    var diffCount = ApiPlayer.GetDiffWeaponCount(mOwner);
                    // Nothing is changed when GetUserWeapons returns false.
                    if (ApiBattle.GetUserWeapons(mOwner, out Dictionary<int, UserWeaponData> weapons))
                    {
                        foreach (UserWeaponData weaponData in weapons.Values)
                        {
                            // Four distinct weapons with a NumParam1 of 0.1 add 0.4 atk_rate per
                            // weapon; NumParam2 scales crit_damage the same way.
                            ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.atk_rate, diffCount * mCnf.NumParam1);
                            ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.crit_damage, diffCount * mCnf.NumParam2);
                        }
                    }
                });
        }
    }
}
