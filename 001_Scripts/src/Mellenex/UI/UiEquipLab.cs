/*
 * Builds the storage side of the equip window: when the player's Default inventory data exists,
 * the storage root is sized from that inventory's config and the equip_item_size grid parameter. A
 * pooled inventory panel model is then loaded under the root and initialized with the data. If the
 * data is absent, no panel is created.
 */
using GameConfig;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TEngine;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;

namespace Mellenex.UI
{
    [Window(UILayer.UI,isBlur:true)]
    class UiEquipLab : UIWindow
    {
        private Transform m_tfPanelRoot;
        private RectTransform m_rectEquipRoot;
        private RectTransform m_rectStorageRoot;

        GameObject mInventoryEquipObj;
        GameObject mInventoryStorageObj;
        UiInventoryPanel mInventoryEquip;
        UiInventoryPanel mInventoryStorage;

        const string INVENTORY_PANEL = "InventoryPanel";
        const float STORAGE_HEIGHT = 5.5f;

        protected override void ScriptGenerator()
        {
            m_tfPanelRoot = FindChild("m_tfPanelRoot");
            m_rectEquipRoot = FindChildComponent<RectTransform>("m_rectEquipRoot");
            m_rectStorageRoot = FindChildComponent<RectTransform>("m_rectStorageRoot");
        }

        #region 事件

        protected override void OnCreate()
        {
            ApiCfg.GetParamConfig(EParamName.equip_item_size, out var gridConfig);
            if (ApiPlayer.GetInventoryData(EInventoryType.Default, out var data))
            {
                ApiCfg.GetInventoryConfig(data.mId, out var cfg);
                // ViewHeight rather than Height sets the visible size, so a config 10 wide with
                // view height 6 and grid size 80 gives an 800 by 480 root, and any taller grid
                // scrolls inside the panel.
                m_rectStorageRoot.sizeDelta = new Vector2(cfg.Width* gridConfig.IntVal, cfg.ViewHeight * gridConfig.IntVal);
                mInventoryStorageObj = ApiSource.GetModel(INVENTORY_PANEL, m_rectStorageRoot);
                mInventoryStorage = mInventoryStorageObj.GetComponent<UiInventoryPanel>();
                mInventoryStorage.Init(data);
            }
        }

        protected override void OnDestroy()
        {
            // Destroying the panel component runs its own OnDestroy, which removes its event
            // listeners and recycles its item views.
            Object.Destroy(mInventoryStorage);
        }

        #endregion
    }
}
