namespace GameLogic
{
#region Enum

    /// <summary>
    /// 固定类型
    /// </summary>
    public enum GridFixedType
    {
        /// <summary>
        /// 固定列数
        /// </summary>
        ColumnCountFixed,
        /// <summary>
        /// 固定行数
        /// </summary>
        RowCountFixed,
    }

    /// <summary>
    /// 预制布局方式
    /// </summary>
    public enum GridItemArrangeType
    {
        /// <summary>
        /// 左上到右下
        /// </summary>
        TopLeftToBottomRight,
        /// <summary>
        /// 左下到右上
        /// </summary>
        BottomLeftToTopRight,
        /// <summary>
        /// 右上到左下
        /// </summary>
        TopRightToBottomLeft,
        /// <summary>
        /// 右下到左上
        /// </summary>
        BottomRightToTopLeft,
    }

#endregion

#region Other Enum

#endregion
}
