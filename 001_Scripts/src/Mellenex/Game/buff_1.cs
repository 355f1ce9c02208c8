/*
 * Health regeneration buff: each loop heals the owner by its hp_recover attribute scaled down and
 * shows the amount as floating text. It removes itself once no health is lost or the rate is not
 * positive.
 */
using Mellenex.Api;
using Mellenex.Data;
using GameConfig;
using Unity.Mathematics;
using UnityEngine;
using GameConfig.item;
using TEngine;
using Random = UnityEngine.Random;
using Sirenix.OdinInspector;

namespace Mellenex.Game
{
    /// <summary>
    /// 回复生命
    /// </summary>
    public class buff_1 : BattleActionBuff
    {
        protected override void OnLoop()
        {
            var recover_rate = ApiAttr.GetAttr(mOwner, EGameAttrId.hp_recover) * 0.01666f;//(每帧0.01666回复量)
            var lose_hp = ApiAttr.GetAttr(mOwner, EGameAttrId.hp_lost);
            if (recover_rate <= 0f || lose_hp <= 0)
            {
                ApiBuff.RemoveBuff(mOwner, mBuffId);
                return;
            }
            ApiAttr.ModActorHp(mOwner, recover_rate);

            // Sends the position, a colour and the amount with two decimals; hp_recover 6 shows
            // "0.10".
            GameEvent.Send<Vector3, string, string>(MellenexEvtId.HudJumpTex, mOwner.GetAnchorPos(EAnchorId.anchor_above), "#61e87c", recover_rate.ToString("f2"));
        }
    }
}
