/*
 * In-battle HUD window that turns GameEvent messages into pooled HUD items. OnCreate subscribes
 * four handlers and reads the damage-text cap from config, and OnDestroy removes the same four.
 * Numeric damage is drawn with sprite glyphs, and custom and jump text with colored rich text.
 * Each text handler fetches a controller from ApiSource, sets its position and text, then
 * activates it. HP bar requests spawn a bar under the HP root that follows the given entity.
 */
using UnityEngine;
using TEngine;
using Mellenex.Api;
using Mellenex.Game;
using GameConfig;
using GameConfig.item;
using System.Text;

namespace Mellenex.UI
{
    /// <summary>
    /// 作用：游戏内(战斗)过程中的HUD界面
    /// </summary>
    [Window(UILayer.UI,"")]
    public partial class UiHudPanel : UIWindow
    {
        /// <summary>
        /// {0} takes an HTML color and {1} the content. The crit variant also enlarges the text and
        /// prefixes sprite 70.
        /// </summary>
        const string TEXT_FORMAT = "<color={0}>{1}</color>";
        const string DMG_TEXT_CRIT_FORMAT = "<color={0}><size=6><sprite=70>{1}</size></color>";
        const string DMG_TEXT_ITEM_NAME = "HudDmgTextItem3D";
        const string DMG_HP_BAR_ITEM_NAME = "HudHpBarItem";

#region 生命周期
        /// <summary>
        /// Default cap on damage texts active at once. It is replaced by the ui_max_dmg_text_num
        /// param when config provides one.
        /// </summary>
        int MAX_DMG_TEXT_NUM = 50;
		StringBuilder stringBuilder = new StringBuilder();
        protected override void OnCreate()
        {
            GameEvent.AddEventListener<Vector3, bool, float, DamageType>(MellenexEvtId.HudDmgTex, OnShowDmgEvt);
            GameEvent.AddEventListener<Vector3, DamageType, string>(MellenexEvtId.HudDmgTexCustom, OnShowDmgCustomEvt);
            GameEvent.AddEventListener<Vector3, string, string>(MellenexEvtId.HudJumpTex, OnShowJumpTextEvt);
            GameEvent.AddEventListener<int>(MellenexEvtId.HudAddHpBar, OnAddHpBar);
            if (ApiCfg.GetParamConfig(EParamName.ui_max_dmg_text_num, out ParamCfg config))
            {
                MAX_DMG_TEXT_NUM = config.IntVal;
            }
        }
        //----------事件对应的项
        #region 在OnDestroy里注销的事件列表
        protected override void OnDestroy()
        {
            GameEvent.RemoveEventListener<Vector3, bool, float, DamageType>(MellenexEvtId.HudDmgTex, OnShowDmgEvt);
            GameEvent.RemoveEventListener<Vector3, DamageType, string>(MellenexEvtId.HudDmgTexCustom, OnShowDmgCustomEvt);
            GameEvent.RemoveEventListener<Vector3, string, string>(MellenexEvtId.HudJumpTex, OnShowJumpTextEvt);
            GameEvent.RemoveEventListener<int>(MellenexEvtId.HudAddHpBar, OnAddHpBar);
        }
        #endregion
#endregion
		struct DmgTextInfg
        {
            public Vector3 pos;
            public bool isCrit;
            public float dmg;
            public DamageType type;
        }
#region 事件处理相关
		public void OnShowDmgEvt(Vector3 pos, bool isCrit, float dmg, DamageType type)
        {
            // Only this numeric path checks the cap; custom and jump text ignore it.
            if (DataManager.mCurDamageTextNum >= MAX_DMG_TEXT_NUM)
            {
                return;
            }
            if (MellenexFramework.Instance.mGameSetting.mNoDmgText)
            {
                return;
            }
            var item = ApiSource.GetController(DMG_TEXT_ITEM_NAME) as HudDmgTextItem;
            ApiCfg.GetDamageTypeColorHtml((int)type, out var color);
            item.SetWorldPosition(pos);
            // Each damage type owns a block of ten sprite indices, one per digit, so type 2 uses
            // sprites 20 to 29.
            int text_base = (int)type * 10;
            int int_dmg = (int)dmg;
            stringBuilder.Clear();
            // Digits are peeled from the right and inserted at the front so they read in order.
            // For example, 305 of type 1 yields <sprite=13><sprite=10><sprite=15>. Fractions are
            // truncated, and damage of 0 or less leaves the builder empty.
            while (int_dmg > 0)
            {
                stringBuilder.Insert(0, $"<sprite={int_dmg % 10 + text_base}>");
                int_dmg /= 10;
            }
            // The StringBuilder is passed as the format argument, so its ToString supplies the
            // digits.
            item.SetText(string.Format(isCrit ? DMG_TEXT_CRIT_FORMAT : TEXT_FORMAT, color, stringBuilder));
            item.Active();
        }
        private void OnShowDmgCustomEvt(Vector3 pos, DamageType type, string text)
        {
            if (MellenexFramework.Instance.mGameSetting.mNoDmgText)
            {
                return;
            }
            var item = ApiSource.GetController(DMG_TEXT_ITEM_NAME) as HudDmgTextItem;
            ApiCfg.GetDamageTypeColorHtml((int)type, out var color);
            item.SetWorldPosition(pos);
            // Uses the damage type's color, but the caller's text is inserted as is.
            item.SetText(string.Format(TEXT_FORMAT, color, text));
            item.Active();
        }
        public void OnShowJumpTextEvt(Vector3 pos, string color, string text)
        {
            if (MellenexFramework.Instance.mGameSetting.mNoDmgText)
            {
                return;
            }
            // Color comes from the caller rather than from a damage type.
            var item = ApiSource.GetController(DMG_TEXT_ITEM_NAME) as HudDmgTextItem;
            item.SetWorldPosition(pos);
            item.SetText(string.Format(TEXT_FORMAT, color, text));
            item.Active();
        }
        private void OnAddHpBar(int entityId)
        {
            // Unlike text items, bars are parented under m_rectRootHpBar. The entity is set before
            // Active because OnActive subscribes with it.
            var item = ApiSource.GetController(DMG_HP_BAR_ITEM_NAME, m_rectRootHpBar) as HudHpBarItem;
            item.mFollowEntity = entityId;
            item.Active();
        }
        #endregion
    }
}
