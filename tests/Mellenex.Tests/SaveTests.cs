/*
 * Saves player data into a temporary data folder and starts the game again on it. The first test
 * checks that gold, a record and an equipped item's place survive a coroutine save and a restart.
 * They must also survive a reboot that saves at once, then one more restart. The second test
 * overwrites the save file with broken JSON and checks that the next start makes a new player with
 * default values.
 */
using System.IO;
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;
using UnityEngine;
using Xunit;

namespace Mellenex.Tests
{
    [Collection("Game")]
    public class SaveTests
    {
        [Fact]
        public void CoinsAnEquippedItemAndARecordSurviveARebootAndANewStart()
        {
            string folder = GameDriver.NewDataFolder();
            GameDriver.Start(folder);
            // Any start item will do; the key is its instance id.
            int item = ApiPlayer.GetItemInfos().Keys.First();
            ApiPlayer.ModCurrency(ECurrencyType.Gold, 250);
            ApiPlayer.ModRecordData(ERecordId.dead_num, 2);
            ApiPlayer.GetItemInfo(item, out var info);
            info.mInventoryType = EInventoryType.Equip;
            // Index 13 and grid cell [1, 4] agree if rows hold nine cells: 1 × 9 + 4 = 13.
            info.mGridIndex = 13;
            ApiPlayer.GetInventoryData(EInventoryType.Equip, out var equip);
            equip.mGrids[1, 4].mTargetItem = item;
            ApiPlayer.SavePlayerData();   // 经协程保存（0.1 秒后）
            // The frames let the delayed save coroutine run.
            EngineLoop.Run(10);

            GameDriver.Start(folder);
            AssertSaved(item, 250);
            ApiPlayer.ModCurrency(ECurrencyType.Gold, 50);
            TEngine.BehaviourSingleton<MellenexFramework>.Instance.Reboot();   // 立即保存再读档
            // The reboot saves the 50 more gold before reading the save back.
            AssertSaved(item, 300);
            GameDriver.Start(folder);
            AssertSaved(item, 300);
        }

        private static void AssertSaved(int item, float gold)
        {
            Assert.Equal(gold, ApiPlayer.GetCurrency(ECurrencyType.Gold));
            Assert.Equal(2f, ApiPlayer.GetRecordData(ERecordId.dead_num));
            Assert.True(ApiPlayer.GetItemInfo(item, out var info));
            Assert.Equal((EInventoryType.Equip, 13), (info.mInventoryType, info.mGridIndex));
            Assert.True(ApiPlayer.GetInventoryData(EInventoryType.Equip, out var equip));
            Assert.Equal(item, equip.mGrids[1, 4].mTargetItem);
            // Only the placed cell is taken; the first cell stays empty.
            Assert.True(equip.mGrids[0, 0].mIsEmpty);
        }

        [Fact]
        public void ABrokenSaveFileGivesANewPlayer()
        {
            string folder = GameDriver.NewDataFolder();
            GameDriver.Start(folder);
            ApiPlayer.ModCurrency(ECurrencyType.Gold, 250);
            // Written at once, so the file exists before it is overwritten.
            ApiPlayer.SavePlayerDataImmediately();
            File.WriteAllText(Path.Combine(folder, "Mellenex.ImpactDivision2.bin"), "{\"mItemInfos\":[broken");

            GameDriver.Start(folder);
            // A new player: no gold, the two start items and actor 10.
            Assert.Equal(0f, ApiPlayer.GetCurrency(ECurrencyType.Gold));
            Assert.Equal(2, ApiPlayer.GetItemInfos().Count);
            Assert.Equal(10, ApiPlayer.GetAvatarId());
        }
    }
}
