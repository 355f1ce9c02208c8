/*
 * On OnBulletHit from its own emitter, with a chance out of 10000, makes an explosion at the hit
 * position. It shows an effect sized to the range and deals Link damage scaled by mDamageRate to
 * the other enemies nearby.
 */
using System;
using UnityEngine;
using Mellenex.Api;
using GameConfig;
using GameConfig.item;


namespace Mellenex.Game
{
    public class weapon_1106:BattleActionBase
    {
        private float mExplodeRange;
        private float mDamageRate;
        private float mProbability;
        private int mEmitterId;
        private string mExplodeEffect;

        public override void Def()
        {
            mExplodeRange = mCnf.NumParam1;
            mDamageRate = mCnf.NumParam2;
            mProbability = mCnf.NumParam3;
            mEmitterId = (int)mCnf.NumParam4;
            mExplodeEffect = mCnf.StrParam1;
            DefEvt(MellenexEvtId.OnBulletHit, mOwner, resultId: 1);

            DefResult(1).SetDebugMode(false).SetCondition((targets,param)=>
            {
                int emitterId = (int)param[3];
                // Passes only when the roll of 0 to 9999 is below mProbability and the hit came
                // from mEmitterId; a probability of 3000 gives 30%.
                return UnityEngine.Random.Range(0, 10000) < mProbability && emitterId == mEmitterId;
            }).SetPicker((param) =>
            {
                Vector2 pos = (Vector2)param[1];
                // Picks every enemy within mExplodeRange of the hit position.
                return mOwner.PickEnemyInRangeFrom(pos, mExplodeRange);
            }).SetPreAction((target,param)=>
            {
                GameEntity source = (GameEntity)param[0];
                Vector2 pos = (Vector2)param[1];
              // Scaled by twice the range so the effect matches the radius.
              ApiEffect.CreateEffect(mExplodeEffect, pos, Quaternion.identity).SetScale(mExplodeRange*2);
              
            }).SetLoopAction((target,param,index)=>
            {
                // The entity whose creation index is in param[2] is skipped, so the splash hits
                // only the others.
                if((int)param[2] == target.creationIndex)
                    return;
                
                mOwner.DoDamage(mOwner, target, default, DamageType.Link, mSkillId,0, true, mDamageRate);
            });


        }
    }
}
