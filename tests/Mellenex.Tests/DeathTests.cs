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
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            var enemy = BattleFlowTests.Enemies()[0];
            ApiBattle.DoDamageCustom(enemy, enemy, player, 100000);     // a monster's deadly blow
            Assert.True(player.isFallDown);
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiRevive") != null);
            Assert.Equal(0f, Time.timeScale);
            return player;
        }

        [Fact]
        public void ThePlayerDiesTheCountdownEndsOnTheResultAndBackStartsOver()
        {
            GameDriver.Start();
            var player = StartBattleAndFall();
            Assert.Equal(1f, ApiPlayer.GetRecordDataBattle(ERecordId.dead_num));
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiBattleResult") != null, 1000);
            Assert.Null(GameModule.UI.GetWindow("UiRevive"));
            Assert.Equal(1f, ApiPlayer.GetRecordData(ERecordId.dead_num));
            GameDriver.Click("UiBattleResult", "m_btnBack");
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiHome") != null);
            Assert.Equal(1f, Time.timeScale);
            GameDriver.Click("UiHome", "m_btnStartBattle");
            GameDriver.RunUntil(() => DataManager.mLocalPlayer != null && DataManager.mLocalPlayer != player);
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiBattle") != null);
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Any(e => e.isDeath || ApiAttr.GetAttr(e, EGameAttrId.hp_lost) > 0) );
        }

        [Fact]
        public void PauseStopsTimeResumeRestartsItAndExitAsksBeforeGoingHome()
        {
            GameDriver.Start();
            GameDriver.EnterBattle();
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            var enemy = BattleFlowTests.Enemies()[0];
            GameDriver.Click("UiBattle", "m_btnEquip");
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(GameDriver.Find("UiBattlePause", "m_rectEquipRoot").GetComponentInChildren<UiInventoryPanel>());
            var at = ApiWorld.GetEntityPosition(enemy);
            EngineLoop.Run(30);
            Assert.Equal(at, ApiWorld.GetEntityPosition(enemy));
            GameDriver.Click("UiBattlePause", "m_btnResume");
            Assert.Null(GameModule.UI.GetWindow("UiBattlePause"));
            Assert.Equal(1f, Time.timeScale);
            EngineLoop.Run(30);
            Assert.NotEqual(at, ApiWorld.GetEntityPosition(enemy));

            GameDriver.Click("UiBattle", "m_btnEquip");
            GameDriver.Click("UiBattlePause", "m_btnExitBattle");
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnCancle");
            Assert.Null(GameModule.UI.GetWindow("UiPopDialog"));
            Assert.True(DataManager.mIsBattle);
            Assert.NotNull(GameModule.UI.GetWindow("UiBattlePause"));
            GameDriver.Click("UiBattlePause", "m_btnExitBattle");
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnConfirm");
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiHome") != null);
            Assert.False(DataManager.mIsBattle);
            Assert.Null(GameModule.UI.GetWindow("UiBattle"));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
