/*
 * Slows the owner by 0.1 speed_rate per layer, and removes the ice effect when the buff ends.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;

namespace Mellenex.Game
{
    public class buff_11 : BattleActionBuff
    {
        protected override void OnRemoveBuff()
        {
            mOwner.RemoveEffect("eff_buff_ice");

            //失效
            ApiAttr.ModAttr(mOwner, EGameAttrId.speed_rate, 0.1f * GetAttr(EActionAttrName.layer_count));
        }
        
        public override void OnLayerCountChange(float layerCount)
        {
            // Each change passes its layer count straight through, so a count of 3 lowers
            // speed_rate by 0.3.
            ApiAttr.ModAttr(mOwner, EGameAttrId.speed_rate, -0.1f * layerCount);
        }
    }
}
