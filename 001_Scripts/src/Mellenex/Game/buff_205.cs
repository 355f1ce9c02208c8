/*
 * Stops the owner from moving while the buff lasts: adding it sets isDisMove and zeroes velocity,
 * and removing it clears isDisMove.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using UnityEngine;

namespace Mellenex.Game
{
    public class buff_205 : BattleActionBuff
    {
        protected override void OnAddBuff()
        {
            mOwner.isDisMove = true;
            mOwner.SetVelocity(Vector2.zero);
        }

        protected override void OnRemoveBuff()
        {
            mOwner.isDisMove = false;
        }
    }
}
