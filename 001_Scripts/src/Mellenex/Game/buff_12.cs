/*
 * Declares a buff with no overrides, so BattleActionBuff's behaviour applies unchanged.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_12 : BattleActionBuff
    {
    }
}
