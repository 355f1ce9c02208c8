/*
 * Raises the owner's weakness_rate by 0.5 while the buff is on and takes the same 0.5 back when it
 * is removed.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    // 弱点暴击
    public class buff_201 : BattleActionBuff
    {
        protected override void OnAddBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.weakness_rate, 0.5f);
        }

        protected override void OnRemoveBuff()
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.weakness_rate, -0.5f);
        }
    }
}
