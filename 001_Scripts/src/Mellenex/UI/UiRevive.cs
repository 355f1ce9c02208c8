/*
 * Revive window that freezes game time and counts down five seconds. A DOTween sequence appends
 * one-second waits, each followed by a label update. When the sequence completes, the window
 * closes and shows the battle result. The ad button disables itself and sends LoadRewardVideo; a
 * ShowRewardVideo event or the reward result re-enables it. A successful result kills the
 * countdown, revives and buffs the local player, records the revive, resumes the battle and
 * restores the time scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TEngine;

using Mellenex.Api;
using GameConfig;
using Mellenex.Game;
using TMPro;

namespace Mellenex.UI
{
    /// <summary>
    /// 作用：复活界面
    /// </summary>
	[Window(UILayer.UI,"")]
    partial class UiRevive : UIWindow
    {
        private int mTime;
        private Sequence mCountdownSequence;

        private void OnClickAdReviveBtn()
        {
            // Disabled until a video event re-enables it, so repeated clicks cannot send several
            // load requests.
            m_btnAdRevive.interactable = false;
            GameEvent.Send(MellenexEvtId.LoadRewardVideo);
		}
        protected override void OnCreate()
        {
            mTime = 5;
            m_tmpCountdown.text = mTime.ToString();
            Time.timeScale = 0;
            mCountdownSequence = DOTween.Sequence();
            // timeScale is 0 here, so the sequence runs on unscaled time via SetUpdate(true), or
            // the countdown would never advance.
            mCountdownSequence.SetAutoKill(true).SetUpdate(true);
            mCountdownSequence.onComplete += () =>
            {
                Close();
                // 显示结算界面
                GameModule.UI.ShowUI<UiBattleResult>();
            };
            // Five wait-then-callback pairs, so the label reads 4, 3, 2, 1, 0 before onComplete
            // fires.
            for (int i = 0; i < mTime; i++)
            {
                mCountdownSequence.AppendInterval(1);
                mCountdownSequence.AppendCallback(()=>{
                    mTime--;
                    m_tmpCountdown.text = mTime.ToString();
                });
            }

            GameEvent.AddEventListener<bool>(MellenexEvtId.OnRewardVideoPlayeSuccess, EvtOnRewardVideoPlayeSuccess);
            GameEvent.AddEventListener(MellenexEvtId.ShowRewardVideo, EvtShowRewardVideo);
        }
        //----------事件对应的项
        #region 在OnDestroy里注销的事件列表
        protected override void OnDestroy()
        {
            GameEvent.RemoveEventListener<bool>(MellenexEvtId.OnRewardVideoPlayeSuccess, EvtOnRewardVideoPlayeSuccess);
            GameEvent.RemoveEventListener(MellenexEvtId.ShowRewardVideo, EvtShowRewardVideo);
        }
        #endregion
        #region 事件处理相关
		private void EvtOnRewardVideoPlayeSuccess(bool success)
        {
            m_btnAdRevive.interactable = true;
            // A failed result only re-enables the button and leaves the countdown running.
            if (!success)
                return;
            Debug.Log("OnClickAdReviveBtn");
            if (DataManager.mLocalPlayer == null)
            {
                Log.Error(" LocalPlayer is null");
                return;
            }
            // 暂停计时器
            mCountdownSequence.Pause();
            // Killing the sequence stops onComplete from running, so the battle result window is
            // not shown after a revive.
            mCountdownSequence.Kill();
            ApiWorld.ReviveEntity(DataManager.mLocalPlayer);

            ApiBuff.AddBuff(DataManager.mLocalPlayer, DataManager.mLocalPlayer,
                209, 0, 0);

            // 记录复活次数
            ApiPlayer.ModRecordDataBattle(ERecordId.revive_num, 1);
            BattleWorld.Resume();
			Time.timeScale = 1;
			Close();
        }

		private void EvtShowRewardVideo()
        {
            m_btnAdRevive.interactable = true;
        }
        #endregion
    }
}
