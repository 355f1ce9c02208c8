/*
 * Top-layer tab bar whose five toggles open and close pages numbered 1 to 5 (shop, equip, home,
 * talent, achievements). Each page's open and close behaviour lives in its main UI config as
 * expressions run through ApiExpr, not in this class. A toggle turning on runs the page's open
 * expression and becomes the current page; turning off runs its close expression. Creation selects
 * the home tab and starts background music; destruction closes the current page and stops the
 * music.
 */
using TEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.Top)]
    class UiMain : UIWindow
    {
        #region 脚本工具生成的代码
        private ToggleGroup m_groupFunctionGroup;
        private Toggle m_tgToggleShop;
        private Toggle m_tgToggleEquip;
        private Toggle m_tgToggleHome;
        private Toggle m_tgToggleTalent;
        private Toggle m_tgToggleAchievements;
        protected override void ScriptGenerator()
        {
            m_groupFunctionGroup = FindChildComponent<ToggleGroup>("m_groupFunctionGroup");
            m_tgToggleShop = FindChildComponent<Toggle>("m_groupFunctionGroup/m_tgToggleShop");
            m_tgToggleEquip = FindChildComponent<Toggle>("m_groupFunctionGroup/m_tgToggleEquip");
            m_tgToggleHome = FindChildComponent<Toggle>("m_groupFunctionGroup/m_tgToggleHome");
            m_tgToggleTalent = FindChildComponent<Toggle>("m_groupFunctionGroup/m_tgToggleTalent");
            m_tgToggleAchievements = FindChildComponent<Toggle>("m_groupFunctionGroup/m_tgToggleAchievements");
            m_tgToggleShop.onValueChanged.AddListener(OnTogglem_tgToggleShopChange);
            m_tgToggleEquip.onValueChanged.AddListener(OnTogglem_tgToggleEquipChange);
            m_tgToggleHome.onValueChanged.AddListener(OnTogglem_tgToggleHomeChange);
            m_tgToggleTalent.onValueChanged.AddListener(OnTogglem_tgToggleTalentChange);
            m_tgToggleAchievements.onValueChanged.AddListener(OnTogglem_tgToggleAchievementsChange);
        }

        #endregion

        /// <summary>
        /// The page numbers passed by these handlers are the keys used to look up each tab's main
        /// UI config.
        /// </summary>
        private void OnTogglem_tgToggleShopChange(bool isOn)
        {
            SwitchPage(m_tgToggleShop, 1, isOn);
        }

        private void OnTogglem_tgToggleEquipChange(bool isOn)
        {
            SwitchPage(m_tgToggleEquip, 2, isOn);
        }

        private void OnTogglem_tgToggleHomeChange(bool isOn)
        {
            SwitchPage(m_tgToggleHome, 3, isOn);
        }

        private void OnTogglem_tgToggleTalentChange(bool isOn)
        {
            SwitchPage(m_tgToggleTalent, 4, isOn);
        }

        private void OnTogglem_tgToggleAchievementsChange(bool isOn)
        {
            SwitchPage(m_tgToggleAchievements, 5, isOn);
        }

        protected override void OnCreate()
        {
            // Setting isOn raises the Home toggle's listener when the value changes, which opens
            // page 3 through SwitchPage.
            m_tgToggleHome.isOn = true;

            TEngine.GameModule.Audio.Play(TEngine.AudioType.Music, "bgm_idle", true, 0.5f);
        }

        protected override void OnDestroy()
        {
            // Teardown is skipped unless the GameApp singleton is still valid.
            if (!GameBase.Singleton<GameApp>.IsValid) return;
            TEngine.Log.Debug("主页关闭");
            // Turning the current toggle off also goes through its change listener and SwitchPage.
            mCurToggle.isOn = false;
            ClosePage(mCurPage);

            TEngine.GameModule.Audio.Stop(TEngine.AudioType.Music, true);
        }

        private void OpenPage(int page)
        {
            // mCurPage is updated only when a config exists for the page, so an unknown page
            // number leaves the previous page recorded.
            if(Mellenex.Api.ApiCfg.GetUicfgMainConfig(page, out var cfg))
            {
                Mellenex.Api.ApiExpr.RunExpr(cfg.OpenExpr);

                mCurPage = page;
            }
        }

        public void ClosePage(int page)
        {
            if (Mellenex.Api.ApiCfg.GetUicfgMainConfig(page, out var cfg))
            {
                Mellenex.Api.ApiExpr.RunExpr(cfg.CloseExpr);
            }
        }

        private int mCurPage = 0;
        private Toggle mCurToggle = null;
        /// <summary>
        /// isOn true opens the page and records its toggle for teardown; false only runs the page's
        /// close expression.
        /// </summary>
        private void SwitchPage(Toggle toggle, int page, bool isOn)
        {
 
            if (isOn)
            {
                OpenPage(page);
                mCurToggle = toggle;
            }
            else
            {
                ClosePage(page);
            }
        }
    }
}
