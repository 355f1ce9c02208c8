namespace Mellenex.Api
{
    //拾取排序模式
    public enum EPickSortMode
    {
        /// <summary>
        /// Values start at 1, so a default 0 matches no mode, not even None.
        /// </summary>
        None = 1, //不排序
        Nearest, //最近的
        Farthest, //最远的
        HpHigher, //血量最高
        HpLower, //血量最低
        Level, //等级最高
        Random //随机
    }
}
