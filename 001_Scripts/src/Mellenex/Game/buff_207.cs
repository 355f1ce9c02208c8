/*
 * Each loop tick lowers the owner's shield_count_used by 0.1 while it is above zero.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    //过载
    public class buff_207 : BattleActionBuff
    {
        protected override void OnLoop()
        {
            //武器未衰减，不进行修复
            if (ApiAttr.GetAttr(mOwner, EGameAttrId.shield_count_used) <= 0)
            {
                return;
            }
            
            // A value of 0.05 ends at -0.05, after which the check above stops further ticks.
            ApiAttr.ModAttr(mOwner, EGameAttrId.shield_count_used, -0.1f);
        }
    }
}
