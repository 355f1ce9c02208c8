/*
 * After inventory data is applied, boosts every weapon in the largest group of identical weapons.
 * Each gains the group size times NumParam1 in atk_rate and times NumParam2 in atk_speed_rate.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using UnityEngine;

namespace Mellenex.Game
{
    //同类武器增益
    public class skill_4001 : BattleActionBase
    {
        public override void Def()
        {
            DefEvt(MellenexEvtId.AfterApplyInventoryData, mOwner, A(1));
            DefResult(1)
                .SetDebugMode(false)
                .SetPreAction((targets, param) =>
                {
                    (int sameWeaponCount, List<UserWeaponData> sameWeapons) = ApiPlayer.GetMaxSameWeaponInfo(mOwner);
                    foreach (UserWeaponData weaponData in sameWeapons)
                    {
                        // With three matching weapons and a NumParam1 of 0.05, each weapon gains
                        // 0.15 atk_rate.
                        ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.atk_rate, sameWeaponCount * mCnf.NumParam1);
                        ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.atk_speed_rate, sameWeaponCount * mCnf.NumParam2);
                    }
                });
        }
    }
}
