namespace GameLogic
{
#region Enum

    /// <summary>
    /// 预制布局方式
    /// </summary>
    public enum ListItemArrangeType
    {
        /// <summary>
        /// 从上往下
        /// </summary>
        TopToBottom,
        /// <summary>
        /// 从下往上
        /// </summary>
        BottomToTop,
        /// <summary>
        /// 从左到右
        /// </summary>
        LeftToRight,
        /// <summary>
        /// 从右往左
        /// </summary>
        RightToLeft
    }

#endregion

#region Other Enum

#endregion
}
