/*
 * After inventory data is applied, scales bonuses by the count from GetBattleEquipDriverCount. The
 * owner's speed_rate changes through CanRevertModAttr, while every user weapon's atk_rate and
 * atk_speed_rate change directly through ApiAttr.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using UnityEngine;

namespace Mellenex.Game
{
    //货车增益
    public class skill_4004 : BattleActionBase
    {
        /// <summary>
        /// Per-driver bonuses, read from NumParam1 to NumParam3 in Def.
        /// </summary>
        private float mDamageAdd;
        
        private float mAttackSpeedAdd;

        private float mMoveSpeedAdd;
        
        public override void Def()
        {
            mDamageAdd = mCnf.NumParam1;
            mAttackSpeedAdd = mCnf.NumParam2;
            mMoveSpeedAdd = mCnf.NumParam3;
            
            DefEvt(MellenexEvtId.AfterApplyInventoryData, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .SetPreAction((targets, param) =>
                {
                    int driveCount = ApiPlayer.GetBattleEquipDriverCount(mOwner);
                    // A count of zero or less leaves every attribute unchanged.
                    if (driveCount <= 0)
                    {
                        return;
                    }
                    
                    // Two drivers with an mMoveSpeedAdd of 0.1 give 0.2 speed_rate; the weapon
                    // bonuses multiply the same way.
                    CanRevertModAttr(EGameAttrId.speed_rate, driveCount * mMoveSpeedAdd);
                    if (ApiBattle.GetUserWeapons(mOwner, out Dictionary<int, UserWeaponData> weapons))
                    {
                        foreach (UserWeaponData weaponData in weapons.Values)
                        {
                            ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.atk_rate, driveCount * mDamageAdd);
                            ApiAttr.ModAttr(weaponData.mEntity, EGameAttrId.atk_speed_rate, driveCount * mAttackSpeedAdd);
                        }
                    }
                });
        }
    }
}
