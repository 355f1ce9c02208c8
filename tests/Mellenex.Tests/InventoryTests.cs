/*
 * Places items in the battle inventory by grid index and checks what the equipment does with them.
 * A head item placed on the pistol gives its skills to that weapon. A power item does not make a
 * weapon. The equip window leaves out an item when no cell is left for it. Opening and closing the
 * equip window is what lays the grid out from the items' grid indexes before the equipment is
 * applied.
 */
using System.Linq;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;
using Mellenex.UI;
using TMPro;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class InventoryTests
    {
        // the equip window lays the battle grid out from the items' places
        static void OpenAndCloseTheEquipWindow()
        {
            GameDriver.Click("UiBattle", "m_btnEquip");
            GameDriver.Click("UiBattlePause", "m_btnResume");
        }

        [Fact]
        public void AHeadItemGivesAllItsSkillsToTheWeaponItTouchesAndPowersNeedNoWeapon()
        {
            GameDriver.Start();
            var player = GameDriver.EnterBattle();
            // Single also checks that the battle starts with exactly one pistol.
            var pistol = ApiPlayer.GetBattleItemInfos().Values.Single(i => i.mItemId == 1001);
            // Cell 0 puts the pistol under the head item's cell at index 10.
            pistol.mGridIndex = 0;
            var (_, _, head) = ApiPlayer.SendItemToPlayer(2004);   // 榴弹强化: skills 1031 and 1032 through its four '2' cells
            (head.mInventoryType, head.mGridIndex) = (EInventoryType.Battle, 10);   // the '2' above lies on the pistol
            OpenAndCloseTheEquipWindow();
            // The equipment is applied again after the layout, so the head item's skills reach the
            // weapon.
            ApiPlayer.ApplyEquipInventory(player);
            var user = ApiBattle.GetUser(player.creationIndex);
            // Only the pistol is a weapon, so there is exactly one weapon entity.
            var weapon = user.mWeaponDic.Values.Single().mEntity;
            Assert.True(ApiSkill.HasSkill(weapon, 1031));
            Assert.True(ApiSkill.HasSkill(weapon, 1032));

            var (_, _, power) = ApiPlayer.SendItemToPlayer(4001);  // 同类共鸣: boosts the most repeated weapon
            (power.mInventoryType, power.mGridIndex) = (EInventoryType.Battle, 40);
            ApiPlayer.RemoveItemInfo(pistol.mInstanceId);
            ApiPlayer.ApplyEquipInventory(player);
            // With the pistol gone, the power item alone creates no weapon entry.
            Assert.Empty(user.mWeaponDic);
        }

        [Fact]
        public void TheEquipWindowLeavesOutAnItemThatFitsNowhere()
        {
            GameDriver.Start();
            GameDriver.EnterBattle();
            for (int i = 0; i < 28; i++)                           // 29 pistols of two cells: four a row of nine, 28 fit
            {
                var (_, _, pistol) = ApiPlayer.SendItemToPlayer(1001);
                // Only the type is set; the equip window finds each pistol a place.
                pistol.mInventoryType = EInventoryType.Battle;
            }
            GameDriver.Click("UiBattle", "m_btnEquip");
            var panel = GameDriver.Find("UiBattlePause", "m_rectEquipRoot").GetComponentInChildren<UiInventoryPanel>();
            // 28 pistols × 2 cells = 56 of 9 × 7 = 63 cells; the one leftover cell cannot hold a
            // two-cell item.
            Assert.Equal("56/63", panel.transform.Find("m_scrollRect/GridBg/Image/Image/m_tmpCapacityTex").GetComponent<TextMeshProUGUI>().text);
            // The start pistol plus 28 makes 29, and the one that fits nowhere is not shown.
            Assert.Equal(28, panel.GetComponentsInChildren<UiInventoryItem>().Length);
        }
    }
}
