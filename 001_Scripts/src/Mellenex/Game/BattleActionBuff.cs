/*
 * Buff base that ties a buff to its config. Active reads the buff config, caps layers, adds the
 * buff effect and registers Tick on the owner's UpdateTime event. Tick runs OnLoop every
 * LoopDuration seconds and counts duration down unless infinite is set. At expiry it either drops
 * one layer or asks ApiBuff to remove the buff.
 */
using GameConfig;
using Mellenex.Api;
using UnityEngine;

namespace Mellenex.Game
{
    // Buff 脚本基类：按配置计时（duration / infinite）、每 LoopDuration 秒 OnLoop，到时掉层或移除
    public class BattleActionBuff : BattleActionBase
    {
        protected BuffCnf mBuffCnf;
        private float mLoopTime;

        protected virtual void OnAddBuff() { }
        protected virtual void OnRemoveBuff() { }
        protected virtual void OnLoop() { }

        public override void Active(GameEntity owner)
        {
            mLoopTime = 0;
            ApiCfg.GetBuffConfig(mBuffId, out mBuffCnf);
            // Set before base.Active, so the cap already applies to layer changes made in Def or
            // OnCreate.
            mMaxLayer = mBuffCnf.MaxLayerCount;
            base.Active(owner);
            if (!string.IsNullOrEmpty(mBuffCnf.BuffEffect))
            {
                mOwner.AddEffect(mBuffCnf.BuffEffect, mBuffCnf.EffAnchor);
            }
            // Registered through RegEvt, so Release unregisters it along with the other events.
            RegEvt(MellenexEvtId.UpdateTime, owner.creationIndex, Tick);
            OnAddBuff();
        }

        // BattleUser.RemoveBuff 在回收前调用
        public void Remove()
        {
            if (!mActive)
            {
                return;
            }
            if (!string.IsNullOrEmpty(mBuffCnf.BuffEffect))
            {
                mOwner.RemoveEffect(mBuffCnf.BuffEffect);
            }
            OnRemoveBuff();
            // mActive stays set, so the later release still runs its cleanup.
            OnDispose();
        }

        private void Tick(object[] param)
        {
            if (!CanFire())
            {
                return;
            }
            float dt = Time.deltaTime;
            float loop = mBuffCnf.LoopDuration;
            // Leftover time carries over: with LoopDuration 0.5 and frames of 0.2, OnLoop fires at
            // 0.6 and 0.1 is kept. At most one OnLoop happens per tick.
            if (loop > 0 && (mLoopTime += dt) >= loop)
            {
                mLoopTime -= loop;
                OnLoop();
                if (!mActive)
                {
                    return;
                }
            }
            if (GetAttr(EActionAttrName.infinite) > 0 || ModAttr(EActionAttrName.duration, -dt) > 0)
            {
                return;
            }
            // With automatic layer loss and more than one layer, expiry costs one layer and
            // restarts the full configured duration instead of removing the buff.
            if (mBuffCnf.LayerAutoLost && GetAttr(EActionAttrName.layer_count) > 1)
            {
                ModAttr(EActionAttrName.layer_count, -1);
                SetAttr(EActionAttrName.duration, mBuffCnf.Duration);
                return;
            }
            ApiBuff.RemoveBuff(mOwner, mBuffId);
        }
    }
}
