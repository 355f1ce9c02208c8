/*
 * Keeps a shield-recovery buff on the owner from Def until OnRecycle removes it. Each time the
 * owner takes damage, adds the damage buff to every user weapon, with the owner as caster.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using UnityEngine;

namespace Mellenex.Game
{
    public class skill_4005 : BattleActionBase
    {
        /// <summary>
        /// Buff id from NumParam1, applied to each weapon entity after the owner is damaged.
        /// </summary>
        public int mDamageBuffId;

        /// <summary>
        /// Buff id from NumParam2, stored so that OnRecycle removes the same buff Def added.
        /// </summary>
        public int mShieldRecoverBuff;
        
        public override void Def()
        {
            mDamageBuffId = (int)mCnf.NumParam1;
            mShieldRecoverBuff = (int)mCnf.NumParam2;
            ApiBuff.AddBuff(mOwner, mOwner, mShieldRecoverBuff);
            DefEvt(MellenexEvtId.AfterBeDamage, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .SetPreAction((targets, param) =>
                {
                    if (ApiBattle.GetUserWeapons(mOwner, out Dictionary<int, UserWeaponData> weapons))
                    {
                        foreach (UserWeaponData weaponData in weapons.Values)
                        {
                            ApiBuff.AddBuff(weaponData.mEntity, mOwner, mDamageBuffId);
                        }
                    }
                });
        }

        protected override void OnRecycle()
        {
            ApiBuff.RemoveBuff(mOwner, mShieldRecoverBuff);
        }
    }
}
