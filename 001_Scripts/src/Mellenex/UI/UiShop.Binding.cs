/*
 * Declares the shop window's widget fields and fills them in ScriptGenerator by looking up each
 * child along a path under the window root, then attaches the four buttons to click handlers that
 * live in the other part of the class. Each path string has to match the prefab hierarchy exactly
 * for its field to be bound.
 */
using UnityEngine;
using UnityEngine.UI;
using TEngine;
using TMPro;

namespace Mellenex.UI
{
    [Window(UILayer.Tips, "", true)]
    partial class UiShop : UIWindow
    {
        #region 脚本工具生成的代码
        private UnityEngine.RectTransform m_rectEquipRoot;
        private UnityEngine.RectTransform m_rectGoodsRoot;
        private TMPro.TextMeshProUGUI m_tmpCurrency;
        private UnityEngine.UI.Button m_btnAdForGold;
        private TMPro.TextMeshProUGUI m_tmpRewardBtnText;
        private UnityEngine.UI.Button m_btnExitBattle;
        private UnityEngine.UI.Button m_btnRefreshGoods;
        private TMPro.TextMeshProUGUI m_tmpRerollText;
        private UnityEngine.UI.Button m_btnResume;
        /// <summary>
        /// Overrides the base binding hook; a path with slashes walks nested children, so
        /// m_tmpRerollText and m_tmpRewardBtnText are found inside their own buttons.
        /// </summary>
        protected override void ScriptGenerator()
        {
            m_rectEquipRoot = FindChildComponent<RectTransform>("m_rectEquipRoot");
            m_rectGoodsRoot = FindChildComponent<RectTransform>("GoodsScrollView/Viewport/m_rectGoodsRoot");
            m_tmpCurrency = FindChildComponent<TextMeshProUGUI>("GoodsScrollView/haveGold/m_tmpCurrency");
            m_btnAdForGold = FindChildComponent<Button>("GoodsScrollView/m_btnAdForGold");
            m_tmpRewardBtnText = FindChildComponent<TextMeshProUGUI>("GoodsScrollView/m_btnAdForGold/m_tmpRewardBtnText");
            m_btnExitBattle = FindChildComponent<Button>("BtnGroup/m_btnExitBattle");
            m_btnRefreshGoods = FindChildComponent<Button>("BtnGroup/m_btnRefreshGoods");
            m_tmpRerollText = FindChildComponent<TextMeshProUGUI>("BtnGroup/m_btnRefreshGoods/m_tmpRerollText");
            m_btnResume = FindChildComponent<Button>("BtnGroup/m_btnResume");
            // Listeners are attached only after every field has been assigned, one handler per
            // button.
            m_btnAdForGold.onClick.AddListener(OnClickAdForGoldBtn);
            m_btnExitBattle.onClick.AddListener(OnClickExitBattleBtn);
            m_btnRefreshGoods.onClick.AddListener(OnClickRefreshGoodsBtn);
            m_btnResume.onClick.AddListener(OnClickResumeBtn);
        }
        #endregion
    }
}
