/*
 * Drives the in-game GM panel through simulated GUI input, one frame per press. The tests run
 * console orders and check they are parsed the same whatever the culture's decimal separator. They
 * check that an unknown order is logged and that Return runs the typed text. They also raise an
 * attribute from the attribute page and start the mid-battle test entries. One test forces each
 * wave to end until the stage's result window opens.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using TEngine;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class GmPanelTests
    {
        /// <summary>
        /// Types the text first when it is given, then presses the button with this label. It steps
        /// one frame so the GUI sees the press.
        /// </summary>
        static void Gui(string label, string typed = null)
        {
            if (typed != null)
            {
                GUIInput.Type(typed);
            }
            GUIInput.Press(label);
            EngineLoop.Step();
        }

        static GameEntity StartBattle()
        {
            GameDriver.Start();
            return GameDriver.EnterBattle();
        }

        [Fact]
        public void ConsoleRunsOrdersAndLogsAnUnknownOne()
        {
            // The console panel is opened inside a running battle.
            StartBattle();
            Gui("Console");
            float coins = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin);
            // Adds 500 battle coins.
            Gui("Send", "getmoney 500");
            Assert.Equal(coins + 500, ApiPlayer.GetCurrency(ECurrencyType.BattleCoin));
            // The second number is read as the item's quality.
            Gui("Send", "senditem 1002 2");
            Assert.Contains(ApiPlayer.GetBattleItemInfos().Values, i => i.mItemId == 1002 && i.mQuality == 2);
            // a decimal argument reads the same whatever the device's decimal separator
            var culture = CultureInfo.CurrentCulture;
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
            CultureInfo.CurrentCulture = comma;
            try
            {
                Gui("Send", "addgoods 1002 0.5");
            }
            finally
            {
                // The culture is restored even if the order throws, so later tests run unchanged.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(0.5f, DataManager.mShopGoodsInfo.Last().mDiscount);

            var log = new StringWriter();
            var stdout = Console.Out;
            // An unknown method is only reported on standard output, so the output is caught to
            // check it.
            Console.SetOut(log);
            try
            {
                Gui("Send", "nosuch 1 2");
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.Contains("Method 'nosuch' not found", log.ToString());
            // 游戏继续：回车执行原文
            GUIInput.Type("getmoney(1)");
            Input.PressKey(KeyCode.Return);
            EngineLoop.Step();
            // The earlier 500 plus this 1 gives coins + 501.
            Assert.Equal(coins + 501, ApiPlayer.GetCurrency(ECurrencyType.BattleCoin));
        }

        [Fact]
        public void AttrPagePlusRaisesThePickedEntitysAttribute()
        {
            var player = StartBattle();
            Gui("单位属性");
            // The button is labelled with the entity's creation index, which picks the player.
            Gui($"[{player.creationIndex}]获取属性");
            // The row shows speed_add at 0 before the raise.
            Gui("[speed_add]:0");
            // The typed 3 is added to 0, giving 3.
            Gui("+", "3");
            Assert.Equal(3f, ApiAttr.GetAttr(player, EGameAttrId.speed_add));
        }

        [Fact]
        public void MidBattleTestEntersWave15WithTheShippedSave()
        {
            GameDriver.Start();
            Gui("战中测试-15关");
            // The saved setup is ready only once the player's user entry holds all four weapons.
            GameDriver.RunUntil(() => DataManager.mLocalPlayer != null && ApiBattle.GetUser(DataManager.mLocalPlayer.creationIndex)?.mWeaponDic.Count == 4);
            Assert.Equal(15, DataManager.mCurWave);
            Assert.Equal(80f, ApiPlayer.GetRecordDataBattle(ERecordId.battle_exp));
            Assert.Contains(ApiPlayer.GetBattleItemInfos().Values, i => i.mItemId == 1002 && i.mQuality == 2);
        }

        [Fact]
        public void AfterTheStagesLastWaveTheResultOpensAndTheDifficultyIsRecorded()
        {
            GameDriver.Start();
            Gui("战中测试-16关");
            BattleController battle = null;
            // The assignment inside the condition keeps the controller once it is found.
            GameDriver.RunUntil(() => (battle = UnityEngine.Object.FindObjectsOfType<BattleController>().FirstOrDefault()) != null);
            // Each pass waits for the wave to run and ends it. It then either resumes from the
            // shop between waves or stops once the result opens.
            while (GameModule.UI.GetWindow("UiBattleResult") == null)
            {
                GameDriver.RunUntil(() => battle.mRunning);
                GameEvent.Send(MellenexEvtId.ForceEndWave);   // as the boss's skill ends a wave
                GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiShop") != null || GameModule.UI.GetWindow("UiBattleResult") != null);
                if (GameModule.UI.GetWindow("UiShop") != null)
                {
                    GameDriver.Click("UiShop", "BtnGroup/m_btnResume");
                }
            }
            // The stage ends after wave 20.
            Assert.Equal(20, DataManager.mCurWave);
            // The won battle records its difficulty as completed.
            Assert.Equal(1f, ApiPlayer.GetRecordData(ERecordId.difficulty_complate_index));
        }
    }
}
