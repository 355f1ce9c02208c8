/*
 * Checks rewarded ads on the revive path and in the shop by setting the TapAd SDK flag that serves
 * a reward video. Left unset, as in DeathTests, no ad plays and nothing is rewarded. The revive
 * test first leaves a battle through the exit dialog, so the revive runs after that reboot. The
 * shop test checks that a failed ad gives nothing, and that a full ad pays count × rate gold once
 * its button is ready again.
 */
using GameConfig;
using Mellenex.Api;
using Mellenex.Game;
using TapTap.TapAd;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class RewardAdTests
    {
        [Fact]
        public void AfterARebootAnAdPlayedToTheEndRevivesThePlayerAndTheBattleGoesOn()
        {
            GameDriver.Start();
            // A first battle that is left through the exit dialog, so the death below comes after
            // a reboot.
            GameDriver.Click("UiHome", "m_btnStartBattle");
            GameDriver.RunUntil(() => BattleFlowTests.Enemies().Length > 0);
            GameDriver.Click("UiBattle", "m_btnEquip");
            GameDriver.Click("UiBattlePause", "m_btnExitBattle");
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnConfirm");   // 重启回到主页
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiHome") != null);
            var player = DeathTests.StartBattleAndFall();
            // With the flag set, the ad plays to the end.
            TapAdSdk.StandInServeRewardVideo = true;
            GameDriver.Click("UiRevive", "Image/m_btnAdRevive");
            EngineLoop.Run(10);
            Assert.Null(GameModule.UI.GetWindow("UiRevive"));
            Assert.False(player.isFallDown);
            // Revived at full hp.
            Assert.Equal(ApiAttr.GetAttr(player, EGameAttrId.hp), ApiAttr.GetAttr(player, EGameAttrId.cur_hp));
            Assert.True(ApiBuff.HasBuff(player, 209));
            Assert.Equal(1f, ApiPlayer.GetRecordDataBattle(ERecordId.revive_num));
            // The revive window's time stop ends with the revive.
            Assert.Equal(1f, Time.timeScale);
            Assert.False(DataManager.mIsPlayingRewardAd);
            var at = ApiWorld.GetEntityPosition(BattleFlowTests.Enemies()[0]);
            EngineLoop.Run(30);
            // Enemies move again, so the battle goes on.
            Assert.NotEqual(at, ApiWorld.GetEntityPosition(BattleFlowTests.Enemies()[0]));
        }

        [Fact]
        public void TheShopsAdGivesItsGoldOnlyWhenAnAdIsPlayedToTheEnd()
        {
            GameDriver.Start();
            GameDriver.EnterBattle();
            // Up to 20000 frames for the first wave to end and the shop to open.
            GameDriver.RunUntil(() => GameModule.UI.GetWindow("UiShop") != null, 20000);
            float coins = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin);
            GameDriver.Click("UiShop", "GoodsScrollView/m_btnAdForGold");
            // The 30 in the text matches the 20 × 1.5 paid below.
            Assert.Equal("观看视频获取30<sprite=84>", GameDriver.Find<TextMeshProUGUI>("UiPopDialog", "m_tfFrame/Image/m_tmpInfoText").text);
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnConfirm");
            EngineLoop.Run(10);
            // No ad was served, so the coins stay the same.
            Assert.Equal(coins, ApiPlayer.GetCurrency(ECurrencyType.BattleCoin));

            TapAdSdk.StandInServeRewardVideo = true;
            GameDriver.RunUntil(() => GameDriver.Find<Button>("UiShop", "GoodsScrollView/m_btnAdForGold").interactable, 400);   // 3 秒后可再按
            GameDriver.Click("UiShop", "GoodsScrollView/m_btnAdForGold");
            GameDriver.Click("UiPopDialog", "m_tfFrame/btns/m_btnConfirm");
            EngineLoop.Run(10);
            // 20 × 1.5 = 30 coins.
            Assert.Equal(coins + 20 * 1.5f, ApiPlayer.GetCurrency(ECurrencyType.BattleCoin));   // shop_ad_reward_count × shop_ad_reward_rate
            // The ad flag is cleared once the reward is paid.
            Assert.False(DataManager.mIsPlayingRewardAd);
        }
    }
}
