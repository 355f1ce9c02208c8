/*
 * Declares a buff type with no overrides of BattleActionBuff behaviour.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_empty : BattleActionBuff
    {
    }
}
