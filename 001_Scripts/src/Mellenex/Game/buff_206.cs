/*
 * Each layer-count change adds the given layer count straight to the owner's atk_rate.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_206 : BattleActionBuff
    {
        public override void OnLayerCountChange(float layerCount)
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.atk_rate, layerCount);
        }
    }
}
