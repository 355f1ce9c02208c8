/*
 * Modes deciding when a changed value triggers a battle event; numbering starts at 1.
 */
namespace Mellenex.Api
{
    // 检查一个数据发生变化后所需要有的提交模式。
    public enum BattleEvtValMode
    {
        Every = 1,              // 只要值发生变化，就提交事件。
        Once,                   // 只有和设置值类型相同时才提交。比如从None变化为Hp等。
        Equals,                 // 和设置值一样时才提交。
    }
}
