namespace GameConfig.emit
{

public enum CampRelation
{
    None = 0,
    /// <summary>
    /// 敌对
    /// </summary>
    Enemy = 1,
    /// <summary>
    /// 友好
    /// </summary>
    Friendly = 2,
    /// <summary>
    /// 中立
    /// </summary>
    Middle = 3,
    /// <summary>
    /// 所有
    /// </summary>
    All = 4,
    /// <summary>
    /// Any takes the value 5 and Self takes 6, continuing after All (4).
    /// </summary>
    Any, Self,
}

}
