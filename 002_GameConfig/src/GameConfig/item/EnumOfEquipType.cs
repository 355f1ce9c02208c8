namespace GameConfig.item
{

/// <summary>
/// 装备类型枚举
/// </summary>
public enum EquipType
{
    /// <summary>
    /// 无装备类型
    /// </summary>
    None = 0,
    /// <summary>
    /// 武器
    /// </summary>
    Weapon = 1,
    /// <summary>
    /// 磁盘
    /// </summary>
    Driver = 2,
    /// <summary>
    /// 芯片
    /// </summary>
    Chip = 3,
    /// <summary>
    /// 齿轮
    /// </summary>
    Gear = 4,
    /// <summary>
    /// 套装
    /// </summary>
    Suit = 5,
    /// <summary>
    /// Gun takes 6, Head 7, Body 8 and Wrist 9, after Suit (5).
    /// </summary>
    Gun, Head, Body, Wrist,
}

}
