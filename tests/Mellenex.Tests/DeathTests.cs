/*
 * Drives the player's death and the battle pause through the real windows, as a player would click
 * them. StartBattleAndFall is the shared path into the fallen state; RewardAdTests uses it too.
 * The first test leads from a fall with no ad through the result window, back home, and into a new
 * battle. The second test checks that the pause window stops time and keeps a chip's perk from
 * counting twice. It also checks that leaving the battle needs a confirmed dialog.
 */
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using Mellenex.UI;
using TEngine;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class DeathTests
    {
        // from the home screen: starts a battle, lets a monster strike the player down and waits for UiRevive
        internal static GameEntity StartBattleAndFall()
        {
            var player = GameDriver.EnterBattle();
            // Enemies spawn a few frames after the battle starts, so one is awaited before it can
            // strike.
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            var enemy = BattleFlowTests.Enemies()[0];
            // The damage comes from the enemy entity, so the fall goes through the usual
            // enemy-kill path.
            ApiBattle.DoDamageCustom(enemy, enemy, player, 100000);     // a monster's deadly blow
            Assert.True(player.isFallDown);
            // The revive window opens some frames after the fall, not in the same step.
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiRevive") != null);
            // The open revive window holds the whole game still.
            Assert.Equal(0f, Time.timeScale);
            return player;
        }

        [Fact]
        public void ThePlayerDiesWithNoAdTheCountdownEndsOnTheResultAndBackStartsOver()
        {
            GameDriver.Start();
            var player = StartBattleAndFall();
            // The fall counts at once as a battle death.
            Assert.Equal(1f, ApiPlayer.GetRecordDataBattle(ERecordId.dead_num));
            GameDriver.Click("UiRevive", "Image/m_btnAdRevive");   // no ad could be loaded: the player stays down
            EngineLoop.Run(10);
            Assert.True(player.isFallDown);
            // Up to 1000 frames, long enough for the revive countdown to run out.
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiBattleResult") != null, 1000);
            Assert.Null(GameModule.UI.GetWindow("UiRevive"));
            Assert.True(player.isFallDown);
            // No ad played, so no revive is counted.
            Assert.Equal(0f, ApiPlayer.GetRecordDataBattle(ERecordId.revive_num));
            // The battle death is also in the lasting record by the time the result shows.
            Assert.Equal(1f, ApiPlayer.GetRecordData(ERecordId.dead_num));
            GameDriver.Click("UiBattleResult", "m_btnBack");
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiHome") != null);
            // Back home, time runs again.
            Assert.Equal(1f, Time.timeScale);
            GameDriver.Click("UiHome", "m_btnStartBattle");
            // A new battle makes a new local player entity, not the fallen one.
            GameDriver.RunUntil(() => DataManager.mLocalPlayer != null && DataManager.mLocalPlayer != player);
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiBattle") != null);
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            // An enemy hurt or killed shows that combat runs in the second battle.
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Any(e => e.isDeath || ApiAttr.GetAttr(e, EGameAttrId.hp_lost) > 0) );
        }

        [Fact]
        public void PauseStopsTimeResumeRestartsItAndExitAsksBeforeGoingHome()
        {
            GameDriver.Start();
            var player = GameDriver.EnterBattle();
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            var enemy = BattleFlowTests.Enemies()[0];
            // a life chip placed in the battle grid and applied, as the shop does with a bought one
            var (_, _, chip) = ApiPlayer.SendItemToPlayer(3001);
            (chip.mInventoryType, chip.mGridIndex) = (Data.EInventoryType.Battle, 45);
            // Applying now puts the chip's hp into the baseline read on the next line.
            ApiPlayer.ApplyEquipInventory(player);
            float hp = ApiAttr.GetAttr(player, EGameAttrId.hp);
            GameDriver.Click("UiBattle", "m_btnEquip");
            Assert.Equal(0f, Time.timeScale);
            // The pause window holds the same inventory panel the equip window uses.
            Assert.NotNull(GameDriver.Find("UiBattlePause", "m_rectEquipRoot").GetComponentInChildren<UiInventoryPanel>());
            var at = ApiWorld.GetEntityPosition(enemy);
            EngineLoop.Run(30);
            // With time stopped, 30 frames do not move the enemy.
            Assert.Equal(at, ApiWorld.GetEntityPosition(enemy));
            ShopTests.Drag(chip, ShopTests.Cell(46));   // a move: closing applies the equipment again
            GameDriver.Click("UiBattlePause", "m_btnResume");
            Assert.Null(GameModule.UI.GetWindow("UiBattlePause"));
            Assert.Equal(1f, Time.timeScale);
            EngineLoop.Run(30);
            // After Resume the enemy moves again.
            Assert.NotEqual(at, ApiWorld.GetEntityPosition(enemy));

            GameDriver.Click("UiBattle", "m_btnEquip");
            // Moved back to its first cell; closing applies the equipment again.
            ShopTests.Drag(chip, ShopTests.Cell(45));
            GameDriver.Click("UiBattlePause", "m_btnResume");
            Assert.Equal(hp, ApiAttr.GetAttr(player, EGameAttrId.hp));   // the chip's perk counts once

            GameDriver.Click("UiBattle", "m_btnEquip");
            GameDriver.Click("UiBattlePause", "m_btnExitBattle");
            // Cancel closes only the dialog: the battle and the pause window stay.
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnCancle");
            Assert.Null(GameModule.UI.GetWindow("UiPopDialog"));
            Assert.True(DataManager.mIsBattle);
            Assert.NotNull(GameModule.UI.GetWindow("UiBattlePause"));
            GameDriver.Click("UiBattlePause", "m_btnExitBattle");
            // The transform is read once, so the wait below watches the open animation of this
            // very dialog.
            var question = GameDriver.Find("UiPopDialog", "m_tfFrame").transform;
            GameDriver.RunUntil(() => question.localScale == Vector3.one, 60);   // it opens while time stands still
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnConfirm");
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiHome") != null);
            // Confirming ends the battle, closes the battle window and restores time.
            Assert.False(DataManager.mIsBattle);
            Assert.Null(GameModule.UI.GetWindow("UiBattle"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
