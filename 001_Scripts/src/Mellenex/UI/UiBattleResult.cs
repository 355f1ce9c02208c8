/*
 * End-of-battle window that freezes game time and reads this battle's records, adding them to the
 * player's running totals. It then shows a summary, saves the player data and displays the final
 * battle inventory. The back button reboots the framework, and that reboot also restores the time
 * scale to 1.
 */
using System;
using GameConfig;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameModule = TEngine.GameModule;
using Object = UnityEngine.Object;

namespace Mellenex.UI
{
    [Window(UILayer.Top)]
    internal class UiBattleResult : UIWindow
    {
        private GameObject mInventoryEquipObj;
        private UiInventoryPanel mInventoryEquip;

        private const string INVENTORY_PANEL = "InventoryPanel";

        private RectTransform m_rectEquipRoot;
        private TextMeshProUGUI m_tmpBattleInfo;
        private Button m_btnBack;

        protected override void ScriptGenerator()
        {
            m_rectEquipRoot = FindChildComponent<RectTransform>("m_rectEquipRoot");
            m_tmpBattleInfo = FindChildComponent<TextMeshProUGUI>("m_rectEquipRoot/Image_frame/m_tmpBattleInfo");
            m_btnBack = FindChildComponent<Button>("m_btnBack");
            m_btnBack.onClick.AddListener(OnClickBackBtn);
        }

        private void OnClickBackBtn()
        {
            TEngine.BehaviourSingleton<MellenexFramework>.Instance.Reboot();
        }

        protected override void OnCreate()
        {
            Time.timeScale = 0;

            float gotCoinNum = Api.ApiPlayer.GetRecordDataBattle(ERecordId.got_coin_num);
            float costCoinNum = Api.ApiPlayer.GetRecordDataBattle(ERecordId.cost_coin_num);
            float killedEnemyNum = Api.ApiPlayer.GetRecordDataBattle(ERecordId.enemy_killed_num);
            float battleLevel = Api.ApiPlayer.GetRecordDataBattle(ERecordId.battle_level);
            float deadNum = Api.ApiPlayer.GetRecordDataBattle(ERecordId.dead_num);
            float reviveNum = Api.ApiPlayer.GetRecordDataBattle(ERecordId.revive_num);

            // Battle level is shown in the summary but, unlike the other five records, is not
            // added to the running totals.
            Api.ApiPlayer.ModRecordData(ERecordId.got_coin_num, gotCoinNum);
            Api.ApiPlayer.ModRecordData(ERecordId.cost_coin_num, costCoinNum);
            Api.ApiPlayer.ModRecordData(ERecordId.enemy_killed_num, killedEnemyNum);
            Api.ApiPlayer.ModRecordData(ERecordId.dead_num, deadNum);
            Api.ApiPlayer.ModRecordData(ERecordId.revive_num, reviveNum);

            // Coins are shown as spent over gained.
            m_tmpBattleInfo.text = $"金币：{costCoinNum}/{gotCoinNum}\n击杀数：{killedEnemyNum}\n死亡数：{deadNum}\n复活数：{reviveNum}\n等级：{battleLevel}";

            // Saved after the totals are updated, so the added records are stored.
            Api.ApiPlayer.SavePlayerData();

            Api.ApiCfg.GetParamConfig(EParamName.equip_item_size, out var stageBoardSizeCfg);

            // Same panel setup as the pause window: the grid size is multiplied by the cell size,
            // then the shared inventory panel model is initialized with the battle inventory.
            if (Api.ApiPlayer.GetInventoryData(Data.EInventoryType.Battle, out var inventory))
            {
                Api.ApiCfg.GetInventoryConfig(inventory.mId, out var inventoryCfg);
                m_rectEquipRoot.sizeDelta = new Vector2(inventoryCfg.Width * stageBoardSizeCfg.IntVal, inventoryCfg.Height * stageBoardSizeCfg.IntVal);
                mInventoryEquipObj = Api.ApiSource.GetModel(INVENTORY_PANEL, m_rectEquipRoot, false);
                mInventoryEquip = mInventoryEquipObj.GetComponent<UiInventoryPanel>();
                mInventoryEquip.Init(inventory);
            }

            


        }
    }
}
