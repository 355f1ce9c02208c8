/*
 * Def writes the config's NumParam1 and NumParam2 into the shared DataManager enemy HP rate and
 * battle coin rate.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using Unity.Mathematics;

namespace Mellenex.Game
{
    public class skill_12 : BattleActionBase
    {
        public override void Def()
        {
            DataManager.mEnemyHpRate = mCnf.NumParam1;
            DataManager.mBattleCoinGotRate = mCnf.NumParam2;
        }
    }
}
