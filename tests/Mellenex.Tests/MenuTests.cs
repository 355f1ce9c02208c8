/*
 * Clicks through the home menus and checks what each window shows. The menu toggles swap the home
 * page for the equipment page. The next-actor button shows the actor's weapon, and the choice
 * survives a restart on the same data folder. A locked difficulty button does nothing until the
 * record unlocks it. The item info window shows its item and closes.
 */
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        /// <summary>
        /// Path prefix of the menu toggles in the UiMain window.
        /// </summary>
        const string Toggles = "m_groupFunctionGroup/";

        [Fact]
        public void TheEquipToggleSwapsTheHomePageForTheDefaultInventoryAndBack()
        {
            GameDriver.Start();

            GameDriver.Click("UiMain", Toggles + "m_tgToggleEquip");
            // Equipment and home pages replace each other; they are not shown together.
            Assert.Null(GameModule.UI.GetWindow("UiHome"));
            // the two start weapons (1001, 1002; two cells each) lie in the Default inventory of 9 x 12
            const string panel = "m_rectStorageRoot/InventoryPanel(Clone)/m_scrollRect/";
            // 2 weapons × 2 cells = 4 used of 9 × 12 = 108.
            Assert.Equal("4/108", GameDriver.Find<TextMeshProUGUI>("UiEquipLab", panel + "GridBg/Image/Image/m_tmpCapacityTex").text);
            Assert.Equal(2, GameDriver.Find("UiEquipLab", panel + "Viewport/m_rectContent/m_rectItemRoot").transform.childCount);

            GameDriver.Click("UiMain", Toggles + "m_tgToggleHome");
            Assert.Null(GameModule.UI.GetWindow("UiEquipLab"));
            Assert.NotNull(GameModule.UI.GetWindow("UiHome"));
        }

        [Fact]
        public void NextSelectsTheNextActorShowsItsWeaponAndTheChoiceComesBackAtTheNextStart()
        {
            // The folder is kept so the second Start reads the same save.
            var folder = GameDriver.NewDataFolder();
            GameDriver.Start(folder);

            GameDriver.Click("UiHome", "m_btnNextCell");
            // The default actor 10 is followed by 11, the next entry of player_actor_list.
            Assert.Equal(11, ApiPlayer.GetAvatarId());
            var info = GameDriver.Find<TextMeshProUGUI>("UiHome", "weaponPreview/m_tmpWeaponInfo");
            // The weapon's name and its base attack are built into one rich-text string.
            Assert.Equal("<size=50>霰弹枪</size>\r\n<sprite=77>" + ConfigSystem.Instance.Tables.TbEquip[1002].AtkBase, info.text);

            var image = GameDriver.Find("UiHome", "weaponPreview/m_imgShowWeaponInfo");
            var popup = GameDriver.Find<RectTransform>("UiSystem", "m_rectItemInfoPopup");
            // A press held on the weapon image opens the info popup in the system window.
            UnityEngine.EventSystems.PointerInput.Down(image, Vector2.zero);
            EngineLoop.Run(20);
            Assert.Equal("霰弹枪", GameDriver.Find<TextMeshProUGUI>("UiSystem", "m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_tmpItemName").text);
            // While the press is held the popup lies on the screen.
            Assert.True(popup.position.x < Screen.width);
            UnityEngine.EventSystems.PointerInput.Up(image, Vector2.zero);
            EngineLoop.Run(20);
            // After release the popup is parked at anchored x 1000.
            Assert.Equal(1000f, popup.anchoredPosition.x);

            GameDriver.Start(folder);
            // The chosen actor was saved and is read again on the restart.
            Assert.Equal(11, ApiPlayer.GetAvatarId());
            Assert.StartsWith("<size=50>霰弹枪</size>", GameDriver.Find<TextMeshProUGUI>("UiHome", "weaponPreview/m_tmpWeaponInfo").text);
        }

        [Fact]
        public void ALockedDifficultyStaysDisabledUntilTheRecordAllowsIt()
        {
            GameDriver.Start();
            var text = GameDriver.Find<TextMeshProUGUI>("UiHome", "m_tmpDiffInfo");
            Assert.False(GameDriver.Find<Button>("UiHome", "difficulty/m_btnDiff2").interactable);
            // A click on the disabled button leaves difficulty 1 selected.
            GameDriver.Click("UiHome", "difficulty/m_btnDiff2");
            Assert.Equal(1, DataManager.mCurDifficulty);

            // what a won battle on difficulty 1 records; the home page reads it when it opens again
            ApiPlayer.SetRecordData(ERecordId.difficulty_complate_index, 1);
            GameDriver.Click("UiMain", Toggles + "m_tgToggleEquip");
            // Toggling away and back reopens the home page, which reads the record again.
            GameDriver.Click("UiMain", Toggles + "m_tgToggleHome");
            EngineLoop.Run(30);
            // Winning difficulty 1 unlocks only difficulty 2.
            Assert.False(GameDriver.Find<Button>("UiHome", "difficulty/m_btnDiff3").interactable);
            GameDriver.Click("UiHome", "difficulty/m_btnDiff2");
            Assert.Equal(2, DataManager.mCurDifficulty);
            // Difficulty 2 brings its own difficulty skill.
            Assert.Equal(1201, DataManager.mDifficultySkill);
            Assert.Equal("困难：敌人生命150%，金币获取120%", GameDriver.Find<TextMeshProUGUI>("UiHome", "m_tmpDiffInfo").text);
        }

        [Fact]
        public void TheItemInfoWindowShowsItsItemAndClosesOnItsButton()
        {
            GameDriver.Start();
            // The window type is looked up by name in the game assembly and shown for item 1003.
            GameModule.UI.ShowUI(typeof(GameApp).Assembly.GetType("Mellenex.UI.UiItemInfo"), 1003);
            Assert.Equal("榴弹发射器", GameDriver.Find<TextMeshProUGUI>("UiItemInfo", "Image/m_imgTitleBg/m_tmpItemName").text);
            Assert.Equal("榴弹落地后范围爆炸", GameDriver.Find<TextMeshProUGUI>("UiItemInfo", "Image/m_tmpItemDesc").text);
            GameDriver.Click("UiItemInfo", "m_btnClose");
            Assert.Null(GameModule.UI.GetWindow("UiItemInfo"));
        }
    }
}
