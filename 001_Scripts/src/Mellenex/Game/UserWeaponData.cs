/*
 * Links a weapon entity to its item data, in-battle instance id and item id.
 */
namespace Mellenex.Game
{
    public struct UserWeaponData
    {
        public GameEntity mEntity;         // ActorIns对应的entity。
        
        public Mellenex.Data.ItemInfo mItemInfo;      // 物品信息。
        public int mInstanceId;         // 用于局内干涉。
        public int mItemId;             // 是装备的物品id。
    }
}
