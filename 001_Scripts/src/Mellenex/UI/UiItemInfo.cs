/*
 * Tooltip-layer window showing one item's details. The item id arrives as the first user-data
 * entry. On creation it fills the icon, name, description and equip type from the item config and
 * tints the title background with the quality colour; the close button closes the window.
 */
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mellenex.UI
{
    [Window(UILayer.Tips)]
    class UiItemInfo : UIWindow
    {
        #region 脚本工具生成的代码
        private Button m_btnClose;
        private Image m_imgTitleBg;
        private Image m_imgIcon;
        private TextMeshProUGUI m_tmpItemName;
        private TextMeshProUGUI m_tmpEquipType;
        private TextMeshProUGUI m_tmpItemDesc;
        protected override void ScriptGenerator()
        {
            m_btnClose = FindChildComponent<Button>("m_btnClose");
            m_imgTitleBg = FindChildComponent<Image>("Image/m_imgTitleBg");
            m_imgIcon = FindChildComponent<Image>("Image/m_imgTitleBg/m_imgIcon");
            m_tmpItemName = FindChildComponent<TextMeshProUGUI>("Image/m_imgTitleBg/m_tmpItemName");
            m_tmpEquipType = FindChildComponent<TextMeshProUGUI>("Image/m_imgTitleBg/equip_type/m_tmpEquipType");
            m_tmpItemDesc = FindChildComponent<TextMeshProUGUI>("Image/m_tmpItemDesc");
            m_btnClose.onClick.AddListener(OnClickCloseBtn);
        }

        #endregion

        private void OnClickCloseBtn()
        {
            Close();
        }

        protected override void OnCreate()
        {
            // userDatas[0] must hold a boxed int item id, since the unboxing cast throws for any
            // other type.
            Api.ApiCfg.GetItemConfig((int)userDatas[0], out var cfg);

            Api.ApiSource.GetSprite(cfg.ItemIcon, out var sprite);
            m_imgIcon.sprite = sprite;
            // SetNativeSize resizes the icon to the sprite's own pixel size, so icons of different
            // sizes change the layout.
            m_imgIcon.SetNativeSize();

            m_tmpItemName.text = cfg.ItemName;
            m_tmpItemDesc.text = cfg.ItemDesc;
            m_tmpEquipType.text = cfg.EquipType.ToString();
            Api.ApiCfg.GetQualityColor(cfg.Quailty, out var color);
            m_imgTitleBg.color = color;
        }
    }
}
