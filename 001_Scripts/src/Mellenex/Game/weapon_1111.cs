/*
 * Before a bullet from its own emitter hits, rolls a chance out of 10000 and on success adds
 * mDamageRate to that bullet's atk_rate.
 */
using System;
using UnityEngine;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;


namespace Mellenex.Game
{
    public class weapon_1111:BattleActionBase
    {
        public float mOverloadChance;
        public int mEmitterId;
        public float mDamageRate = 1;
        public override void Def()
        {
            mOverloadChance = mCnf.NumParam1;
            mDamageRate = mCnf.NumParam2;
            mEmitterId = (int)mCnf.NumParam3;
            DefEvt(MellenexEvtId.BeforeBulletHit, mOwner, resultId: 1);

            DefResult(1).SetDebugMode(false).SetCondition((targets,param)=>
            {
                int emitterId = (int)param[3];
                // Passes when the roll of 0 to 9999 is below mOverloadChance, for example 1000 for
                // 10%, and the emitter matches.
                return UnityEngine.Random.Range(0, 10000) < mOverloadChance && emitterId == mEmitterId;
            }).SetPreAction((targets,param)=>
            {
                var bulletEntity = (GameEntity)param[4];
                // Changes the bullet entity from param[4] rather than the target.
                bulletEntity.ModAttr(EGameAttrId.atk_rate, mDamageRate);
                
            });
        }
    }
}
