/*
 * On OnBulletHit, rolls a chance and adds the configured buff to the GameEntity in param[0] if
 * that entity is still alive.
 */
using System;
using UnityEngine;
using Mellenex.Api;
using GameConfig;


namespace Mellenex.Game
{
    public class weapon_1101:BattleActionBase
    {
        public override void Def()
        {
            DefEvt(MellenexEvtId.OnBulletHit, mOwner, resultId: 1);

            DefResult(1).SetDebugMode(false).SetLoopAction( (target,param,index) =>
            {
                var sourceObj = param[0];
                if(sourceObj == null)
                    return;

                GameEntity actorEntity = sourceObj as GameEntity;
                if (!actorEntity.IsEntityAlive())
                    return;

                // The roll is 0 to 9999, so NumParam1 is a chance out of 10000: 2500 means 25%.
                var roll = UnityEngine.Random.Range(0, 10000);
                if (roll < mCnf.NumParam1)
                {
                    actorEntity.AddBuff(mOwner,(int)mCnf.NumParam2, 0f);

                }
            });
        }
    }
}
