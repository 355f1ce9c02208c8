/*
 * On OnBulletHit from its own emitter, with a chance out of 10000, creates a new emit from config
 * at the hit position with no target. The entity in param[2] is put on that emit's hit list.
 */
using System;
using UnityEngine;
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;


namespace Mellenex.Game
{
    public class weapon_1107:BattleActionBase
    {
        private int mEmitId;
        private float mSplitChance;
        private int mEmitterId;

        public override void Def()
        {
            mEmitId = (int)mCnf.NumParam1;
            mSplitChance = mCnf.NumParam2;
            mEmitterId = (int)mCnf.NumParam4;
            DefEvt(MellenexEvtId.OnBulletHit, mOwner, resultId: 1);

            DefResult(1).SetDebugMode(false).SetCondition((targets,param)=>
            {
                int emitterId = (int)param[3];
                // A chance out of 10000: an mSplitChance of 1500 splits 15% of matching hits.
                return UnityEngine.Random.Range(0, 10000) < mSplitChance && emitterId == mEmitterId;
            }).SetPreAction((targets,param)=>
            {
                int hitEntityId = (int)param[2];
                Vector2 pos = (Vector2)param[1];
                var emitData = ApiEmit.NewEmitDataFromConfig(mEmitId);
                // The emit data is built from config first, so the hit entity's index can be added
                // to ex_hitlist before CreateEmit uses it.
                emitData.ex_hitlist.Add(hitEntityId);
                mOwner.CreateEmit(null, mEmitId, pos,0,emitData);
            });
        }
    }
}
