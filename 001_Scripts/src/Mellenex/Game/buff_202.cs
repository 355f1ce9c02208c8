/*
 * On each loop tick, deals Bleeding damage to the owner with the caster as source, passing 1105
 * and this buff's id to DoDamage.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using TEngine;
using UnityEngine;

namespace Mellenex.Game
{
    //流血
    public class buff_202 : BattleActionBuff
    {
        protected override void OnLoop()
        {
            ApiBattle.DoDamage(mCaster, mCaster, mOwner, Vector2.zero, GameConfig.item.DamageType.Bleeding, 1105, mBuffId, true, 0.3f);
        }
    }
}
