/*
 * Health bar that follows one entity, identified by its creation index in mFollowEntity. The panel
 * sets that index before Active. OnActive subscribes to the entity's HP-change and death battle
 * events, reads its anchor position and fills the bar from current and max HP. HP events refresh
 * the bar, and death recycles it. OnRecycle removes both subscriptions.
 */
using UnityEngine;
using TEngine;

using System.Linq;
using Mellenex.Api;
using Mellenex.Game;
using GameConfig;
using TMPro;
using UnityEngine.UI;
using Unity.Mathematics;

namespace Mellenex.UI
{
	public partial class HudHpBarItem : HudItemBase
    {
        /// <summary>
        /// Stays -1 until the panel assigns an entity. It must be set before OnActive, because
        /// event registration and the first HP read both use it.
        /// </summary>
        public int mFollowEntity = -1;
        BattleEvent mHpChangeEvent;
        BattleEvent mFollowerDeadEvent;
        private void OnSliderHpChange(float value)
        {
        }
        protected override void OnActive()
        {
            base.OnActive();
            
            mHpChangeEvent = ApiBattle.RegBattleEvt(MellenexEvtId.OnHpChange, mFollowEntity, OnFollowEntityHpChange);
            mFollowerDeadEvent = ApiBattle.RegBattleEvt(MellenexEvtId.OnActorDead, mFollowEntity, OnFollowEntityDead);
            
            UpdatePosition();
            float max_hp = ApiAttr.GetAttr(mFollowEntity, EGameAttrId.hp);
            float new_hp = ApiAttr.GetAttr(mFollowEntity, EGameAttrId.cur_hp);
            SetHp(new_hp, max_hp);
        }

        protected override void OnRecycle()
        {
            ApiBattle.RemoveBattleEvt(mHpChangeEvent);
            ApiBattle.RemoveBattleEvt(mFollowerDeadEvent);
        }
        public override void UpdatePosition()
        {
            // Tracks the point above the followed entity, looked up by creation index each time.
            mPosition = ApiWorld.GetEntityByCreationIndex(mFollowEntity).GetAnchorPos(EAnchorId.anchor_above);
        }
        private void OnFollowEntityHpChange(object[] args)
        {
            float max_hp = ApiAttr.GetAttr(mFollowEntity, EGameAttrId.hp);
            float new_hp = ApiAttr.GetAttr(mFollowEntity, EGameAttrId.cur_hp);
            SetHp(new_hp, max_hp);
        }
        private void OnFollowEntityDead(object[] args)
        {
            Recycle();
        }
        public void SetHp(float new_hp, float max_hp)
        {
            // Negative current HP counts as 0 for the slider, while the label rounds the raw
            // value; 37.6 of 100 gives 0.376 and "38".
            m_sliderHp.value = Mathf.Max(0, new_hp) / max_hp;
            m_tmpHp.text = Mathf.Round(new_hp).ToString();
        }
        public void SetLevel(int level)
        {
            m_tmpLeval.text = level.ToString();
        }
    }
}
