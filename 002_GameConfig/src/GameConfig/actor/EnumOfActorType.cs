namespace GameConfig.actor
{

/// <summary>
/// 角色类型枚举
/// </summary>
public enum ActorType
{
    /// <summary>
    /// 无类型
    /// </summary>
    None = 0,
    /// <summary>
    /// 玩家角色
    /// </summary>
    Role = 1,
    /// <summary>
    /// 怪物
    /// </summary>
    Monster = 2,
    /// <summary>
    /// 召唤物
    /// </summary>
    Summons = 3,
}

}
