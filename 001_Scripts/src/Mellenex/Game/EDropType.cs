/*
 * Serializable drop kinds numbered from 1: coin, experience, flat heal, rate heal.
 */
using System;

namespace Mellenex.Game
{
    [Serializable]
    public enum EDropType
    {
        BattleCoin = 1,
        Exp,
        HpHeal,
        HpRateHeal,
    }
}
