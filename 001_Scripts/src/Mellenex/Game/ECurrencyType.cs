using System;

namespace Mellenex.Game
{
    [Serializable]
    public enum ECurrencyType
    {
        /// <summary>
        /// The numbers differ from GameLogic.CurrencyType: Gold is 2 here but 1 there.
        /// </summary>
        BattleCoin = 1, //战斗货币
        Gold, //游戏中货币
        Diamond, //钻石
        UserExp //角色经验
    }
}
