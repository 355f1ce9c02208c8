/*
 * Pause window opened from the battle HUD's equip button; while it is open, game time is frozen
 * and the battle inventory is shown in a panel sized from config. Moving an inventory item marks
 * the window dirty. On close, time is restored, and if a battle is still running and something
 * moved, every perk in the battle inventory is reverted on the local player and the equipment is
 * applied again. The exit button asks for confirmation and then reboots the framework.
 */
using System;
using GameConfig;
using Mellenex.Game;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameModule = TEngine.GameModule;

namespace Mellenex.UI
{
    [Window(UILayer.Top)]
    internal class UiBattlePause : UIWindow
    {
        private Transform m_tfPanelRoot;
        private RectTransform m_rectEquipRoot;
        private RectTransform m_rectStorageRoot;
        private Button m_btnExitBattle;
        private Button m_btnResume;

        public bool mIsDirty;
        private GameObject mInventoryEquipObj;
        private UiInventoryPanel mInventoryEquip;
        private Data.InventoryCollection mInventoryCollection;

        private const string INVENTORY_PANEL = "InventoryPanel";

        protected override void ScriptGenerator()
        {
            m_tfPanelRoot = FindChild("m_tfPanelRoot");
            m_rectEquipRoot = FindChildComponent<RectTransform>("m_rectEquipRoot");
            m_rectStorageRoot = FindChildComponent<RectTransform>("m_rectStorageRoot");
            m_btnExitBattle = FindChildComponent<Button>("m_btnExitBattle");
            m_btnResume = FindChildComponent<Button>("m_btnResume");
            m_btnExitBattle.onClick.AddListener(OnClickExitBattleBtn);
            m_btnResume.onClick.AddListener(OnClickResumeBtn);
        }

        private void OnClickResumeBtn()
        {
            Close();
        }

        private void OnClickExitBattleBtn()
        {
            // Confirming reboots the framework; the null argument gives the cancel choice no
            // action.
            Api.ApiWorld.PopupWindow("退出战斗", $"是否退出战斗？", () => TEngine.BehaviourSingleton<MellenexFramework>.Instance.Reboot(), null);
        }

        protected override void OnCreate()
        {
            mIsDirty = false;
            // Zero time scale also halts the HUD's scaled-time wave tweens until OnDestroy sets it
            // back to 1.
            Time.timeScale = 0f;
            mInventoryCollection = Api.ApiPlayer.GetInventoryCollection(Data.EInventoryType.Battle);
            Api.ApiCfg.GetParamConfig(EParamName.equip_item_size, out var stageBoardSizeCfg);

            if (Api.ApiPlayer.GetInventoryData(Data.EInventoryType.Battle, out var inventory))
            {
                Api.ApiCfg.GetInventoryConfig(inventory.mId, out var inventoryCfg);
                // Panel size is the grid's cell count times the configured cell size, e.g. a 5 by
                // 4 grid with a size of 100 gives 500 by 400.
                m_rectEquipRoot.sizeDelta = new Vector2(inventoryCfg.Width * stageBoardSizeCfg.IntVal, inventoryCfg.Height * stageBoardSizeCfg.IntVal);
                mInventoryEquipObj = Api.ApiSource.GetModel(INVENTORY_PANEL, m_rectEquipRoot, false);
                mInventoryEquip = mInventoryEquipObj.GetComponent<UiInventoryPanel>();
                mInventoryEquip.Init(inventory);
            }

            GameEvent.AddEventListener(MellenexEvtId.OnUpdateItemInfo, OnMoveInventoryItem);
        }

        private void OnMoveInventoryItem()
        {
            mIsDirty = true;
        }


        protected override void OnDestroy()
        {
            Time.timeScale = 1f;
            UnityEngine.Object.Destroy(mInventoryEquip);
            GameEvent.RemoveEventListener(MellenexEvtId.OnUpdateItemInfo, OnMoveInventoryItem);

            // Skips the stat rebuild once the app singleton is no longer valid.
            if (!GameBase.Singleton<GameApp>.IsValid)
                return;

            if (DataManager.mIsBattle && mIsDirty)
            {
                // Perk effects from the old layout are reverted first, so the equipment can then
                // be applied fresh for the new layout.
                foreach (var perk in mInventoryCollection.mPlayerPerkCollection)
                {
                    Api.ApiCfg.RevertPerk(perk, DataManager.mLocalPlayer);
                }
                Api.ApiPlayer.ApplyEquipInventory(DataManager.mLocalPlayer);
                mIsDirty = false;
            }
        }
    }
}
