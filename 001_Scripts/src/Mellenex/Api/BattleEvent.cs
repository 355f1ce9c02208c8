/*
 * One listener registered through ApiBattle.RegBattleEvt, gated by a cooldown and an optional
 * accumulated threshold. Each Trigger call may add dtVal, then fires the callback only when the
 * cooldown has passed and the accumulated value has reached mTargetVal.
 */
using System;
using TEngine;
using UnityEngine;
namespace Mellenex.Api
{
    public class BattleEvent
    {
        public int mEvtId { get; }
        public int mEntityId { get; }
        public float mTargetVal { get; protected set; }
        /// <summary>
        /// Cooldown in milliseconds, converted to seconds against Time.time.
        /// </summary>
        protected int mCd;
        protected float mCoolDownFinishTimePoint;
        protected int mTriggedCount;
        protected float mCurVal;

        protected Action<object[]> mTrigger;
        protected BattleEvtValMode mValMode = BattleEvtValMode.Every;

        public BattleEvent(int evtId, int entityId, Action<object[]> trigger,
            float targetVal, int cd)
        {
            mEvtId = evtId;
            mEntityId = entityId;
            mCd = cd;
            mTrigger = trigger;
            mTargetVal = targetVal;
            // The first cooldown starts at construction, so a listener with cd 500 cannot fire for
            // half a second after registering.
            mCoolDownFinishTimePoint = Time.time;
            if (cd >= 0)
            {
                mCoolDownFinishTimePoint += cd * 0.001f;
            }
            mCurVal = 0;
        }

        protected bool CanTrigger()
        {
            return Time.time >= mCoolDownFinishTimePoint && mCurVal >= mTargetVal;
        }

        public void Trigger(float dtVal = 0, params object[] param)
        {
            // Example in Every mode with target 100 and dtVal 60 per call: 60 waits, 120 fires and
            // keeps 20. With target 0 the value stays 0, so only the cooldown gates firing.
            if (mTargetVal > 0)
            {
                mCurVal += dtVal;
            }
            if (CanTrigger())
            {
                // Other modes keep mCurVal, so once the target is reached every later call past
                // the cooldown fires.
                if (mValMode == BattleEvtValMode.Every)
                {
                    mCurVal -= mTargetVal;
                }
                mCoolDownFinishTimePoint = Time.time + mCd * 0.001f;
                mTrigger.Invoke(param);
            }
        }

        /// <summary>
        /// Lets the listener fire again at once, still subject to the threshold.
        /// </summary>
        public void ResetCooldown()
        {
            mCoolDownFinishTimePoint = Time.time;
        }

        public void SetTriggerMod(BattleEvtValMode valMode)
        {
            mValMode = valMode;
        }
    }
}
