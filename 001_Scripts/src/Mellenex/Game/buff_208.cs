/*
 * Each layer-count change adds the given layer count to the owner's invincible_state attribute.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;

namespace Mellenex.Game
{
    public class buff_208 : BattleActionBuff
    {
        public override void OnLayerCountChange(float layerCount)
        {
            ApiAttr.ModAttr(mOwner, EGameAttrId.invincible_state, layerCount);
        }
    }
}
