/*
 * Result of a placement test on an inventory grid: hit, placement and capacity flags, the hit
 * panel, cell index, item and instance ids.
 */
using System.Collections.Generic;

namespace Mellenex.Data
{
    [System.Serializable]
    public struct InventoryCastInfo
    {
        public bool isHit;//是否命中某个格子
        public bool canPlace;//是否放置成功
        public bool canCapacity;//是否有足够容量放置
        public int hitCapacity;//【场景Map】背包容量
        public Mellenex.UI.UiInventoryPanel uiInventoryPanel;//当前命中内容中的背包
        public int gridIndex;//命中格子的index
        public ItemInfo itemInfo;//物品数据
        public List<int> itemInstanceIds;
    }
}
