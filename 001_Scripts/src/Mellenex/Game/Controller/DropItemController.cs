/*
 * A battle pickup that waits, flashes near the end of its lifetime, and is pulled toward the local
 * player when looted. Loot or StartLoot starts a DOTween that raises mCurFlyPercent from 0 to 1
 * over mFlyDuration, and turns on mHandled so OnUpdate runs. Each frame, OnUpdate slerps the item
 * from mStartPositon toward the player's view position. Once the fraction reaches 0.95, the reward
 * is applied by drop type and the item recycles. Lifetime timers and the clear-drop event can also
 * recycle it, and OnRecycle resets loot state and kills both tweens.
 */
using Mellenex.Api;
using DG.Tweening;
using UnityEngine;

namespace Mellenex.Game.Controller
{
    public class DropItemController : ControllerBase
    {
        public float mLifetime = 5;
        public float mFlyDuration = 1;
        public float mRadius = 0.5f;
        public bool mReciveClearEvt = true;

        public EDropType mDropType = EDropType.BattleCoin;
        public float mBaseValue = 1;
        [SerializeField] private float mSelfRate = 1;

        [SerializeField] private float mCurFlyPercent = 0;

        public bool mIsLooting { get; private set; } = false;

        [SerializeField] private SpriteRenderer mSpriteRenderer;
        [SerializeField] private Vector3 mStartPositon;
        private Tween mAlertTween;
        private Tween mFlyTween;

        protected override void OnLoaded()
        {
            mSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
            // The item is registered with the job center once per load, not on every activation.
            ApiJobCenter.AddDropitemLootSensorJobItem(this);
        }

        protected override void OnActive()
        {
            mSpriteRenderer.color = Color.white;
            mStartPositon = transform.position;

            // With mLifetime 5, the fade alert starts at 3.5 s and the recycle happens at 5 s. A
            // zero or negative lifetime keeps the item until it is looted or the clear event
            // fires.
            if (mLifetime > 0)
            {
                Delay(mLifetime, Recycle);
                Delay(mLifetime * 0.7f, DisappearAlert);
            }

            // The listener is added through AddEvent, so the base Recycle removes it again.
            AddEvent(MellenexEvtId.EvtClearDropItem, Recycle);

            ApiBattle.SendBattleEvt(MellenexEvtId.OnDropItem, 0, this);
        }

        protected override void OnUpdate()
        {
            if (mIsLooting)
            {
                // The start point is fixed at activation, while the target is read each frame, so
                // the item follows a moving player.
                transform.position = Vector3.Slerp(mStartPositon, ApiWorld.GetEntityViewPosition(DataManager.mLocalPlayer),
                    mCurFlyPercent);
                // Looting finishes at 0.95 rather than 1, so the reward is paid before the tween
                // completes.
                if (mCurFlyPercent >= 0.95f)
                {
                    OnLootFinished();
                }
            }
        }

        protected override void OnRecycle()
        {
            mIsLooting = false;
            mHandled = false;
            mCurFlyPercent = 0;
            mAlertTween.Kill();
            mFlyTween.Kill();
            ApiEffect.CreateEffect("eff_gold_disapear", transform.position, default);
        }

        private void OnLootFinished()
        {
            mIsLooting = false;
            mHandled = false;
            mCurFlyPercent = 0;

            // For example, base 1 and self rate 2 give 2. For BattleCoin this is also multiplied
            // by mBattleCoinGotRate, so a rate of 1.5 yields 3.
            var reward = mBaseValue * mSelfRate;
            if (mDropType == EDropType.BattleCoin)
            {
                ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, reward * DataManager.mBattleCoinGotRate);
            }
            else if (mDropType == EDropType.HpHeal)
            {
                ApiAttr.ModActorHp(DataManager.mLocalPlayer, reward);
            }
            else if (mDropType == EDropType.HpRateHeal)
            {
                ApiAttr.ModActorHpRate(DataManager.mLocalPlayer, reward);
            }

            Recycle();
        }

        private void StartLoot(Collider other)
        {
            if (mIsLooting) return;
            // Only colliders tagged LootSensor start the pull.
            if (other.tag == "LootSensor")
            {
                if (ApiWorld.EntityNull(DataManager.mLocalPlayer)) return;
                mIsLooting = true;
                mHandled = true;
                mCurFlyPercent = 0;
                mFlyTween = DOTween.To(() => mCurFlyPercent, x => mCurFlyPercent = x, 1, mFlyDuration)
                    .SetAutoKill().SetUpdate(false);
                // The lifetime timers are cancelled, so the item is not recycled while it is
                // flying toward the player.
                ReleaseTimers();
            }
        }

        public void Loot()
        {
            if (mIsLooting) return;
            if (ApiWorld.EntityNull(DataManager.mLocalPlayer)) return;

            ReleaseTimers();

            mIsLooting = true;
            mHandled = true;
            mCurFlyPercent = 0;
            mFlyTween = DOTween.To(() => mCurFlyPercent, x => mCurFlyPercent = x, 1, mFlyDuration)
                .SetAutoKill().SetUpdate(false);
        }

        private void DisappearAlert()
        {
            // A loop count of -1 with Yoyo fades the sprite out and in every 0.2 s until OnRecycle
            // kills the tween.
            mAlertTween = mSpriteRenderer.DOFade(0, 0.2f).SetUpdate(false).SetLoops(-1, LoopType.Yoyo).SetAutoKill();
        }

        public void SetPositionTween(Vector3 endPos, float duration = .5f)
        {
            transform.DOLocalMove(endPos, duration).SetUpdate(false).SetEase(Ease.OutCubic);
        }

        /// <summary>
        /// The default of 0 makes the reward 0 for every drop type.
        /// </summary>
        public void SetSelfRate(float rate = 0)
        {
            mSelfRate = rate;
        }
    }
}
