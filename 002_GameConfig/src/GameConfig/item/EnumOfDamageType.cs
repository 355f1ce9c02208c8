namespace GameConfig.item
{

/// <summary>
/// 伤害类型枚举
/// </summary>
public enum DamageType
{
    /// <summary>
    /// 物理伤害
    /// </summary>
    Phy = 0,
    
    /// <summary>
    /// 烧伤伤害
    /// </summary>
    Burn = 1,
    
    /// <summary>
    /// 爆炸伤害
    /// </summary>
    Explode = 2,
    
    /// <summary>
    /// 电击伤害
    /// </summary>
    Electrify = 3,
    
    /// <summary>
    /// 物理伤害的二次伤害
    /// </summary>
    PhySub = 4,
    
    /// <summary>
    /// 烧伤伤害的二次伤害
    /// </summary>
    BurnSub = 5,
    
    /// <summary>
    /// 爆炸伤害的二次伤害
    /// </summary>
    ExplodeSub = 6,
    
    /// <summary>
    /// 电击伤害的二次伤害
    /// </summary>
    ElectrifySub = 7,
    /// <summary>
    /// Phy holds 0, so default(DamageType) is Phy, not None. None is 8, and the rest follow in
    /// order from Hited (9) to Link (18).
    /// </summary>
    None, Hited, Bleeding, Explosion, FixNum, Bomb, R_Bomb, R_Explode, Flash, R_Flash, Link
}

}
