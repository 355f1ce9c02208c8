/*
 * Battle HUD window that shows the wave countdown, the battle coin count and level progress,
 * updated by game events. OnCreate builds a reusable coin pop tween, subscribes to wave, currency
 * and experience events and sets the starting display. OnDestroy kills the tweens and removes the
 * same listeners. Wave events drive a shrinking progress bar and countdown text, and experience
 * events set a target that OnUpdate eases the slider toward each frame.
 */
using GameConfig;
using Mellenex.Game;
using DG.Tweening;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.Top)]
    internal class UiBattle : UIWindow
    {
        /// <summary>
        /// Scaled seconds counted by the countdown tween's update callback since the current wave
        /// started; reset on each wave start.
        /// </summary>
        private float mWaveElapsedTime;

        /// <summary>
        /// Level last computed from experience, compared against the new level to detect a level
        /// rise.
        /// </summary>
        private int mCurBattleLevel;

        /// <summary>
        /// Value the experience slider eases toward in OnUpdate.
        /// </summary>
        private float mTargetSliderValue;
        private Tween mCoinGetBounceTween;
        private Tween mCdTween;
        private Tween mSliderTween;

        const string BATTLE_COIN_NUM_TEXT = "{0}";

        private Button m_btnExitBattle;
        private Button m_btnEquip;
        private Transform m_tfCDRoot;
        private Transform m_tfProgress;
        private TextMeshProUGUI m_tmpWaveTitle;
        private TextMeshProUGUI m_tmpWaveCountdown;
        private TextMeshProUGUI m_tmpBattleCoinNum;
        private Transform m_tfCoinIcon;
        private Slider m_sliderExp;
        private TextMeshProUGUI m_tmpLevelText;

        protected override void ScriptGenerator()
        {
            m_btnExitBattle = FindChildComponent<Button>("m_btnExitBattle");
            m_btnEquip = FindChildComponent<Button>("m_btnEquip");
            m_tfCDRoot = FindChild("m_tfCDRoot");
            m_tfProgress = FindChild("m_tfCDRoot/m_tfProgress");
            m_tmpWaveTitle = FindChildComponent<TextMeshProUGUI>("m_tfCDRoot/m_tmpWaveTitle");
            m_tmpWaveCountdown = FindChildComponent<TextMeshProUGUI>("m_tfCDRoot/m_tmpWaveCountdown");
            m_tmpBattleCoinNum = FindChildComponent<TextMeshProUGUI>("Image/m_tmpBattleCoinNum");
            m_tfCoinIcon = FindChild("Image/m_tfCoinIcon");
            m_sliderExp = FindChildComponent<Slider>("m_sliderExp");
            m_tmpLevelText = FindChildComponent<TextMeshProUGUI>("m_sliderExp/LevelMark/m_tmpLevelText");
            m_btnExitBattle.onClick.AddListener(OnClickExitBattleBtn);
            m_btnEquip.onClick.AddListener(OnClickEquipBtn);
            m_sliderExp.onValueChanged.AddListener(OnSliderExpChange);
        }

        #region 事件
        private void OnClickExitBattleBtn()
        {
        }

        private void OnClickEquipBtn()
        {
            GameModule.UI.ShowUI<UiBattlePause>();
        }

        private void OnSliderExpChange(float value)
        {
          
        }
        #endregion
        protected override void OnCreate()
        {
            // Auto-kill is off, so the same punch tween can be replayed with Restart on every coin
            // change instead of being rebuilt.
            mCoinGetBounceTween = m_tfCoinIcon.DOPunchScale(Vector3.one * 2f, 0.15f, 10, 1).SetAutoKill(false);
     
            //UI事件绑定
            GameEvent.AddEventListener<float, float>(MellenexEvtId.OnBattleWaveStart, EvtOnBattleWaveStart);
            GameEvent.AddEventListener(MellenexEvtId.OnBattleWaveEnd, EvtOnBattleWaveEnd);
            GameEvent.AddEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
            GameEvent.AddEventListener<float>(MellenexEvtId.BattleExpChanged, EvtOnBattleExpChanged);

            // Runs the coin handler once with zero values to fill in the current coin count, since
            // the handler reads the amount from the player rather than from its arguments.
            EvtOnCrrencyChanged(ECurrencyType.BattleCoin, 0, 0);

            m_sliderExp.value = 0;
            m_tmpLevelText.text = "0";
            mCurBattleLevel = 0;
            // The countdown group starts hidden at zero scale until the first wave starts.
            m_tfCDRoot.localScale = Vector3.zero;
        }

        protected override void OnDestroy()
        {
            mCoinGetBounceTween?.Kill();
            mCdTween?.Kill();
            mSliderTween?.Kill();

            GameEvent.RemoveEventListener<float, float>(MellenexEvtId.OnBattleWaveStart, EvtOnBattleWaveStart);
            GameEvent.RemoveEventListener(MellenexEvtId.OnBattleWaveEnd, EvtOnBattleWaveEnd);
            GameEvent.RemoveEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
           GameEvent.RemoveEventListener<float>(MellenexEvtId.BattleExpChanged, EvtOnBattleExpChanged);
        }

        protected override void OnUpdate()
        {
            // Frame-rate based easing: at 60 fps the factor is about 0.17, so each frame closes
            // roughly a sixth of the remaining gap.
            m_sliderExp.value = Mathf.Lerp(m_sliderExp.value, mTargetSliderValue, Time.deltaTime * 10);
        }
  

        #region 事件响应
        private void EvtOnBattleWaveStart(float curWave, float duration)
        {
            // Existing tweens are killed first, so a new wave never runs two countdowns on the
            // same transforms.
            mCdTween?.Kill();
            mSliderTween?.Kill();
            m_tfCDRoot.localScale = Vector3.zero;
            // SetUpdate(false) keeps these tweens on scaled time, so they stop while
            // Time.timeScale is 0, as the pause window sets it.
            mSliderTween = m_tfCDRoot.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetUpdate(false).SetAutoKill(true);
            mWaveElapsedTime = 0;
            m_tfProgress.localScale = Vector3.one;
            // The bar shrinks to zero width over duration seconds, and the text comes from elapsed
            // scaled time, e.g. a duration of 30 with 12.4 seconds elapsed shows 18 after F0
            // rounding.
            mCdTween = m_tfProgress.DOScaleX(0, duration).SetAutoKill(true).SetUpdate(false).OnUpdate(() => {
                mWaveElapsedTime += Time.deltaTime;
                m_tmpWaveCountdown.text = (duration - mWaveElapsedTime).ToString("F0");
            });
            // Wave numbers arrive zero-based, so wave 0 is titled as the first wave.
            m_tmpWaveTitle.text = string.Format("第{0}波", curWave + 1);
        }

        private void EvtOnBattleWaveEnd()
        {
            mCdTween?.Kill();
            mSliderTween?.Kill();
            // At wave end the group is left fully visible and only the countdown text is cleared.
            m_tfCDRoot.localScale = Vector3.one;
            m_tmpWaveCountdown.text = "";
        }

        private void EvtOnCrrencyChanged(ECurrencyType type, float changeValue, float curValue)
        {
            // Other currency types are ignored; changeValue and curValue go unused, and the shown
            // amount is read back from the player.
            if (type == ECurrencyType.BattleCoin)
            {
                var info = Api.ApiPlayer.GetCurrency(type);
                // N0 formats with group separators and no decimals.
                m_tmpBattleCoinNum.text = string.Format(BATTLE_COIN_NUM_TEXT, info.ToString("N0"));
                mCoinGetBounceTween.Restart();
                // The sound plays only while the coin total is above zero, so the zero-value call
                // at creation stays silent when the player has no coins.
                if(info > 0)
                    GameModule.Audio.Play(TEngine.AudioType.Sound, "sound_coin");
            }
        }

        private void EvtOnBattleExpChanged(float exp)
        {
            Api.ApiCfg.GetLevelAllConfig(out var level);
            var curExp = Api.ApiPlayer.GetExp();
            int num = 0;
            float value = 0;
            // Finds the first threshold the current experience does not exceed; the level is one
            // below that index, and value is the fraction of the way from the previous threshold
            // to that one. For example, thresholds of 100 and 250 with 180 experience stop at i =
            // 2, giving level 1 and a fraction of 80 out of 150. If experience is above every
            // threshold, both level and value stay 0.
            for (int i = 1; i <= level.Count; i++)
            {
                if (curExp <= level[i].Exp)
                {
                    num = i - 1;
                    // Level 0 has no previous threshold, so its fraction is measured from zero.
                    if (num == 0)
                    {
                        value = curExp / level[i].Exp;
                    }
                    else
                    {
                        value = (curExp - level[i - 1].Exp) / (level[i].Exp - level[i - 1].Exp);
                    }
                 
                    break;
                }
            }
            // The label and its pop animation change only when the level goes up, while the stored
            // level is updated either way.
            if (num > mCurBattleLevel)
            {
                m_tmpLevelText.text = num.ToString();
                m_tmpLevelText.transform.DOScale(3.5f, 0.2f).SetLoops(2, LoopType.Yoyo).SetAutoKill(true);
            }

            mTargetSliderValue = value;
            mCurBattleLevel = num;
        }

        #endregion
    }
}
