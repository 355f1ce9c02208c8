namespace GameLogic
{
#region Enum

    /// <summary>
    /// 红点条件
    /// </summary>
    public enum RedNoteNotify
    {
        /// <summary>
        /// 没条件
        /// </summary>
        None = 0,
        /// <summary>
        /// 个人角色
        /// </summary>
        CharacterMain = 1,
        /// <summary>
        /// 商城（总）
        /// </summary>
        ShopMain = 2,
        /// <summary>
        /// 背包（总）
        /// </summary>
        BagMain = 3,
        /// <summary>
        /// 背包（指定分页）类型
        /// </summary>
        BagUseType = 4,
        /// <summary>
        /// 探索（总）
        /// </summary>
        ExploreMain = 5,
        /// <summary>
        /// 家园
        /// </summary>
        HomeUI = 6,
    }

    /// <summary>
    /// 红点信息类型
    /// </summary>
    public enum RedNoteType
    {
        /// <summary>
        /// 单纯只显示红点
        /// </summary>
        Simple,
        /// <summary>
        /// 带数字的红点
        /// </summary>
        WithNum
    }

#endregion

#region Other Enum

#endregion
}
