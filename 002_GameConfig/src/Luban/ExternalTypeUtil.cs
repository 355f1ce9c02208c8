/*
 * Copies a GameConfig.vector2's X and Y into a new UnityEngine.Vector2.
 */
using GameConfig;
using UnityEngine;


namespace Luban
{
    public static class ExternalTypeUtil
    {
         public static UnityEngine.Vector2 NewVector2(GameConfig.vector2 v)
        {
             return new UnityEngine.Vector2(v.X , v.Y );
        }
    }
}
