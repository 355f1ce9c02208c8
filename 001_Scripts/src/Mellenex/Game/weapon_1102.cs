/*
 * Builds charge on bullet hits and spends it on the next bullet created once the charge is full.
 * That bullet gets extra atk_rate and catapult base, and its catapult damp is set to 0.8.
 */
using UnityEngine;
using Mellenex.Api;
using GameConfig;


namespace Mellenex.Game
{
    public class weapon_1102:BattleActionBase
    {
        private float mCurCharge;
        /// <summary>
        /// The default of 100 is overwritten by NumParam1 in Def.
        /// </summary>
        private float mChargeMax = 100;
        
        public override void Def()
        {
            mChargeMax = mCnf.NumParam1;
            DefEvt(MellenexEvtId.OnBulletHit, mOwner, resultId: 1);
            DefEvt(MellenexEvtId.OnBulletCreated, mOwner, resultId: 2);

            DefResult(1).SetDebugMode(false).SetPreAction((target,param)=>
            {
                // Each hit adds NumParam2, or twice that with catapult_charge_enhance. With
                // NumParam2 of 10 and a max of 100, ten hits fill the charge, or five with the
                // skill.
                mCurCharge += mCnf.NumParam2;
                if (mOwner.HasSkill(ESkillId.catapult_charge_enhance))
                {
                    mCurCharge += mCnf.NumParam2;
                }
            });

            DefResult(2).SetDebugMode(false).SetPreAction((target,param)=>
            {
                // Below the max nothing happens and the charge is kept, so it carries over to
                // later bullets.
                if(mCurCharge < mChargeMax)
                    return;
                
                var bulletEntity = param[0] as GameEntity;
                if(!bulletEntity.IsEntityAlive())
                    return;
                bulletEntity.ModAttr(EGameAttrId.atk_rate, mCnf.NumParam3);
                bulletEntity.ModAttr(EGameAttrId.bul_catapult_base, mCnf.NumParam4);
                bulletEntity.SetAttr(EGameAttrId.bul_catapult_damp, 0.8f);
                // Charge is reset only after a live bullet has been empowered, and any amount
                // above the max is dropped.
                mCurCharge = 0;
            });
        }
    }
}
