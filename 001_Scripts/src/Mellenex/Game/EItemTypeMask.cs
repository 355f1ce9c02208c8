using System;

namespace Mellenex.Game
{
    [Serializable]
    public enum EItemTypeMask
    {
        /// <summary>
        /// Bit flags: Regular is 0, meaning no bits set; for example Mats|Equip is 5.
        /// </summary>
        Regular = 0,//普通物品
        Mats = 1 << 0, //素材
        Consu = 1 << 1, //消耗品
        Equip = 1 << 2, //装备物品
    }
}
