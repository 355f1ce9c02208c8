namespace GameConfig.buffCnf
{

public enum BuffRule
{
    None = 0 ,
    /// <summary>
    /// 叠加（添加时效果追加)
    /// </summary>
    Add,
    /// <summary>
    /// 覆盖（添加时重置）
    /// </summary>
    Overide,
    /// <summary>
    /// 取大 （添加时以大者为准）
    /// </summary>
    Max,  
    /// <summary>
    /// 取小 （添加时以小者为准）
    /// </summary>
    Min,
    /// <summary>
    /// The implicit values continue after Min (4): Cover is 5, Rising 6 and Decline 7.
    /// </summary>
    Cover, Rising, Decline,
    
}

}
