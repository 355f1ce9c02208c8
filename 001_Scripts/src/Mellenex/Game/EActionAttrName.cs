namespace Mellenex.Game
{
    // 技能、Buff 行为的运行时属性
    public enum EActionAttrName
    {
        /// <summary>
        /// Declaration order sets the underlying int values, so add new names at the end.
        /// </summary>
        layer_count,        // 层数
        group_priority,     // 组优先级
        duration,           // 持续时间
        infinite,           // 是否永久（1 永久）
    }
}
