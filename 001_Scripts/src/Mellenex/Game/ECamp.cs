/*
 * Serializable camp ids with explicit values, so member order does not change stored numbers.
 */
using System;

namespace Mellenex.Game
{
    [Serializable]
    public enum ECamp
    {
        CampAll = 0,
        CampPlayer = 7,
        CampEnemy = 8,
        CampNeutral = 9,
        CampItem = 10,
    }
}
