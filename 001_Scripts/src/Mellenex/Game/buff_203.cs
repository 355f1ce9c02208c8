/*
 * Lowers the owner's speed_rate by 0.5 when the buff is added and adds the same 0.5 back when it
 * is removed.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_203 : BattleActionBuff
    {
        protected override void OnAddBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.speed_rate, -0.5f);
        }

        protected override void OnRemoveBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.speed_rate, 0.5f);
        }
    }
}
