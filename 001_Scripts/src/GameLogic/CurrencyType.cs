namespace GameLogic
{
#region Enum

    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CurrencyType
    {
        /// <summary>
        /// 无货币
        /// </summary>
        None,
        /// <summary>
        /// 金币
        /// </summary>
        Gold,
        /// <summary>
        /// 钻石
        /// </summary>
        Diamond,
    }

#endregion

#region Other Enum

#endregion
}
