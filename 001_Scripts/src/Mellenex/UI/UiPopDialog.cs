/*
 * System-layer confirmation dialog configured entirely through its user data. The frame pops in
 * with a scale tween, the title and body text are set, and optional confirm and cancel callbacks
 * are stored. Either button runs its callback and then closes the dialog.
 */
using DG.Tweening;
using System;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.System)]
    class UiPopDialog : UIWindow
    {
        /// <summary>
        /// Both callbacks may be null, because the click handlers invoke them with a null check.
        /// </summary>
        private Action mConfirmAction = null;
        private Action mCancleAction = null;

        #region 脚本工具生成的代码; 
        private UnityEngine.UI.Button m_btnClose;
        private Transform m_tfFrame;
        private TextMeshProUGUI m_tmpTitle;
        private TextMeshProUGUI m_tmpInfoText;
        private Button m_btnCancle;
        private Button m_btnConfirm;
        private void OnClickCloseBtn()
        {

        }
        /// <summary>
        /// The callback runs before Close, so it still executes while the dialog is open.
        /// </summary>
        private void OnClickCancleBtn()
        {
            mCancleAction?.Invoke();
            Close();
        }
        private void OnClickConfirmBtn()
        {
            mConfirmAction?.Invoke();
            Close();
        }

        protected override void OnCreate()
        {
            // Starting from zero scale and easing to 1 with OutBack gives an overshooting pop;
            // SetUpdate(true) lets the tween run while Time.timeScale is 0.
            m_tfFrame.localScale = Vector3.zero;
            m_tfFrame.DOScale(1, 0.25f).SetEase(Ease.OutBack).SetAutoKill().SetUpdate(true);

            // Expected user data: [0] title, [1] body, [2] confirm Action, [3] cancel Action, [4]
            // show cancel button, [5] show confirm button. Entries 4 and 5 must be boxed bools,
            // since unboxing null throws.
            m_tmpTitle.text = userDatas[0].ToString();
            m_tmpInfoText.text = userDatas[1].ToString();           
            mConfirmAction = (Action)userDatas[2];
            mCancleAction = (Action)userDatas[3];
            m_btnCancle.gameObject.SetActive((bool)userDatas[4]);
            m_btnConfirm.gameObject.SetActive((bool)userDatas[5]);
     
        }

        protected override void ScriptGenerator()
        {
            m_btnClose = FindChildComponent<Button>("m_btnClose");
            m_tfFrame = FindChild("m_tfFrame");
            m_tmpTitle = FindChildComponent<TextMeshProUGUI>("m_tfFrame/m_tmpTitle");
            m_tmpInfoText = FindChildComponent<TextMeshProUGUI>("m_tfFrame/Image/m_tmpInfoText");
            m_btnCancle = FindChildComponent<Button>("m_tfFrame/btns/m_btnCancle");
            m_btnConfirm = FindChildComponent<Button>("m_tfFrame/btns/m_btnConfirm");
            m_btnClose.onClick.AddListener(OnClickCloseBtn);
            m_btnCancle.onClick.AddListener(OnClickCancleBtn);
            m_btnConfirm.onClick.AddListener(OnClickConfirmBtn);
        }
        #endregion
    }
}
