namespace GameConfig.perk
{

/// <summary>
/// 词条效果模式枚举
/// </summary>
public enum PerkEffectMode
{
    /// <summary>
    /// 包含模式
    /// </summary>
    Include = 0,
    
    /// <summary>
    /// 单独模式
    /// </summary>
    Solo = 1,
    /// <summary>
    /// def takes the value 2 and Personal takes 3, after Solo (1).
    /// </summary>
    def, Personal
}

}
