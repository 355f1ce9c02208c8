namespace Mellenex.Data
{
    // 发射体预设（emit 表 id）
    public enum EEmitPresetId
    {
        /// <summary>
        /// EmitData.Reset reloads this emit id.
        /// </summary>
        normal = 1,
    }
}
