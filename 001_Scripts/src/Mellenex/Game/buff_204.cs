/*
 * Adds 1 to the owner's crit_damage_weakness while the buff is on and subtracts the same 1 when it
 * is removed.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_204 : BattleActionBuff
    {
        protected override void OnAddBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.crit_damage_weakness, 1f);
        }

        protected override void OnRemoveBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.crit_damage_weakness, -1f);
        }
    }
}
