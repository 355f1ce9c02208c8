namespace GameLogic
{
#region Enum

    /// <summary>
    /// 子节点绑点类型
    /// </summary>
    public enum ItemCornerEnum
    {
        /// <summary>
        /// 左下角
        /// </summary>
        LeftBottom,
        /// <summary>
        /// 左上角
        /// </summary>
        LeftTop,
        /// <summary>
        /// 右上角
        /// </summary>
        RightTop,
        /// <summary>
        /// 右下角
        /// </summary>
        RightBottom
    }

#endregion

#region Other Enum

#endregion
}
