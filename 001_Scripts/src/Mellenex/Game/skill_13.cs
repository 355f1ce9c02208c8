/*
 * Sets the same DataManager enemy HP and coin rates as skill_12. On the global actor-death event
 * it may also spawn an emitter at an enemy that was killed.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using Random = UnityEngine.Random;

namespace Mellenex.Game
{
    public class skill_13 : BattleActionBase
    {
        public override void Def()
        {
            DataManager.mEnemyHpRate = mCnf.NumParam1;
            DataManager.mBattleCoinGotRate = mCnf.NumParam2;
            
            DefEvt(MellenexEvtId.OnActorDeadEntityGlobal, mOwner, A(1));
            
            DefResult(1)
                .SetDebugMode(false)
                .CheckCd(true)
                .SetPreAction((targets, param) =>
                {
                    GameEntity enemy = param[0] as GameEntity;
                    // Only deaths flagged isKilled count; a NumParam4 of 0.25 spawns emitter
                    // NumParam3 on about one kill in four, with a null target.
                    if (enemy != null && enemy.isKilled)
                    {
                        if (Random.value <= mCnf.NumParam4)
                        {
                            ApiEmit.CreateEmit(enemy, null, (int)mCnf.NumParam3);
                        }
                    }
                });
        }
    }
}
