using TEngine;

namespace GameLogic
{
    /// <summary>
    /// 角色逻辑事件
    /// </summary>
    [EventInterface(EEventGroup.GroupLogic)]
    internal interface IActorLogicEvent
    {
        /// <summary>
        /// 自身数据发生变化
        /// </summary>
        void OnMainPlayerDataChange();
        /// <summary>
        /// 自身等级发生变化事件
        /// </summary>
        void OnMainPlayerLevelChange();
#region 货币
        /// <summary>
        /// 金币发生变化
        /// </summary>
        /// <param name="oldVal"></param>
        /// <param name="newVal"></param>
        void OnMainPlayerGoldChange(uint oldVal, uint newVal);
        /// <summary>
        /// 钻石发生变化
        /// </summary>
        /// <param name="oldVal"></param>
        /// <param name="newVal"></param>
        void OnMainPlayerDiamondChange(uint oldVal, uint newVal);
        /// <summary>
        /// 绑定钻石发生变化
        /// </summary>
        /// <param name="oldVal"></param>
        /// <param name="newVal"></param>
        void OnMainPlayerBindDiamondChange(uint oldVal, uint newVal);
        /// <summary>
        /// 货币发生变化
        /// </summary>
        /// <param name="type"></param>
        /// <param name="oldVal"></param>
        /// <param name="newVal"></param>
        void OnMainPlayerCurrencyChange(CurrencyType type, uint oldVal, uint newVal);
#endregion
        /// <summary>
        /// Experience uses ulong, unlike the uint currency events above, so handlers must not
        /// narrow oldVal or newVal to uint.
        /// </summary>
        void OnMainPlayerExpChange(ulong oldVal, ulong newVal);
    }
}
