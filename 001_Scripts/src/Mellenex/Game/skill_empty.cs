/*
 * Declares a battle action with no overrides of BattleActionBase.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class skill_empty : BattleActionBase
    {
    }
}
