namespace GameConfig.emit
{

public enum PosMod
{
    None = 0,
    /// <summary>
    /// 父节点
    /// </summary>
    Parent = 2,
    /// <summary>
    /// 目标
    /// </summary>
    Target = 3,
    /// <summary>
    /// 配置
    /// </summary>
    Cnf = 4,
    /// <summary>
    /// 自定义
    /// </summary>
    Custom = 5,
    /// <summary>
    /// Atker takes 6 and Fixed takes 7, after Custom (5). No member has the value 1.
    /// </summary>
    Atker, Fixed,
}

}
