/*
 * Comparers for ordering picked entities by current hp, by max hp, or by a per-frame random key.
 */
using GameConfig;
using UnityEngine;

namespace Mellenex.Api
{
    public partial class ApiPicker
    {
        //当前血量高的优先
        protected static int _SortByHpHigher(GameEntity a, GameEntity b)
        {
            // b is compared to a so the order is descending. With a at 50 hp and b at 80 the
            // result is 1, which places b first.
            return ApiAttr.GetAttr(b, EGameAttrId.cur_hp).CompareTo(ApiAttr.GetAttr(a, EGameAttrId.cur_hp));
        }

        //当前血量低的优先
        protected static int _SortByHPLower(GameEntity a, GameEntity b)
        {
            return ApiAttr.GetAttr(a, EGameAttrId.cur_hp).CompareTo(ApiAttr.GetAttr(b, EGameAttrId.cur_hp));
        }

        //等级（以最大血量衡量）高的优先
        protected static int _SortByLevel(GameEntity a, GameEntity b)
        {
            return ApiAttr.GetAttr(b, EGameAttrId.hp).CompareTo(ApiAttr.GetAttr(a, EGameAttrId.hp));
        }

        //随机：同一帧内每个实体的随机键固定
        protected static int _SortByRandom(GameEntity a, GameEntity b)
        {
            return RandomKey(a).CompareTo(RandomKey(b));
        }

        /// <summary>
        /// The key depends only on creationIndex and the frame count. It therefore stays stable
        /// throughout a sort within one frame and changes between frames.
        /// </summary>
        private static uint RandomKey(GameEntity e)
        {
            return unchecked((uint)(e.creationIndex * 2654435761u) ^ (uint)(Time.frameCount * 40503));
        }
    }
}
