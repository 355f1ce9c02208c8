namespace Mellenex.Game
{
    //定位预设点
    public enum AnchorPresets
    {
        /// <summary>
        /// Values follow declaration order, from TopLeft 0 to StretchAll 16, so reordering changes
        /// each preset's number.
        /// </summary>
        TopLeft,//左上
        TopCenter,//中上
        TopRight,//右上
        MiddleLeft,//左中
        MiddleCenter,//中中
        MiddleRight,//右中
        BottomLeft,//左下
        BottomCenter,//中下
        BottomRight,//右下
        BottomStretch,//左右拉伸底条
        VertStretchLeft,//上下拉伸左竖条
        VertStretchRight,//上下拉伸右竖条
        VertStretchCenter,//上下拉伸中竖条
        HorStretchTop,//左右拉伸顶条
        HorStretchMiddle,//左右拉伸中条
        HorStretchBottom,//左右拉伸底条
        StretchAll//拉伸全屏
    }
}
