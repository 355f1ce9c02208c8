namespace GameConfig.inventory
{

/// <summary>
/// 背包排序模式枚举
/// </summary>
public enum InventorySortMode
{
    /// <summary>
    /// 自由模式
    /// </summary>
    Free = 1,
    
    /// <summary>
    /// 修改时间排序 - 最后修改的排在最前面
    /// </summary>
    ModifedLast = 2,
    
    /// <summary>
    /// 根据品质排序
    /// </summary>
    QualityToHigh = 3,
    
    /// <summary>
    /// 价格排序
    /// </summary>
    Price = 4,
    
    /// <summary>
    /// 空间状态排序
    /// </summary>
    Capacity = 5,
    /// <summary>
    /// The values continue from Capacity, running from EArrangeByTime (6) to Pos (12). No member is
    /// 0, so default(InventorySortMode) has no name.
    /// </summary>
    EArrangeByTime, ESortByTime, ESortByCapacity, ESortByQuaility, ESortByPosition, Max, Pos
}

}
