namespace GameConfig.item
{

/// <summary>
/// 物品类型枚举
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 普通物品
    /// </summary>
    Regular = 0,
    
    /// <summary>
    /// 材料物品
    /// </summary>
    Mats = 1,
    
    /// <summary>
    /// 消耗品
    /// </summary>
    Consu = 2,
    
    /// <summary>
    /// 装备物品
    /// </summary>
    Equip = 3,
    /// <summary>
    /// Gold takes the value 4, after Equip (3).
    /// </summary>
    Gold
}

}
