namespace Mellenex.Data
{
    // 物品形状矩阵中格子的状态（配置表中按 byte 存储）
    public enum EItemMatrixFloorNodeState
    {
        None = 0,       // 空格
        /// <summary>
        /// ItemMatrixInfo counts only this value, and any other byte reads as empty.
        /// </summary>
        Selected = 1,   // 占用
    }
}
