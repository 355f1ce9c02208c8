namespace GameConfig.emit
{

public enum DirMode
{
    None = 0,
    /// <summary>
    /// 节点父级
    /// </summary>
    Parent = 2,
    /// <summary>
    /// 看向父级
    /// </summary>
    LookParent = 3,
    /// <summary>
    /// 目标方向
    /// </summary>
    Target = 4,
    /// <summary>
    /// 看向目标
    /// </summary>
    LookTarget = 5,
    /// <summary>
    /// 配置朝向
    /// </summary>
    Cnf = 6,
    /// <summary>
    /// 自定义
    /// </summary>
    Custom = 7,
    /// <summary>
    /// Atker takes 8 and Fixed takes 9, after Custom (7). No member has the value 1.
    /// </summary>
    Atker, Fixed,
}

}
