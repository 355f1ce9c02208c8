/*
 * Tests the in-battle shop by driving the game through its real UI. Each test starts a run, plays
 * wave 1 and walks to the drops until the shop window opens. It then drags goods and items with
 * simulated pointer input. The helpers turn a grid index into a screen point, find the UI object
 * that shows an ItemInfo, and drag it, stepping the engine once so the drop is applied before the
 * asserts read DataManager and ApiPlayer.
 */
using System.Linq;
using GameConfig;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;
using Mellenex.UI;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Mellenex.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters because they all share
    /// one running game.
    /// </summary>
    [Collection("Game")]
    public class ShopTests
    {
        // from the home screen's Start through wave 1, walking to the dropped coins, into the shop
        static void ReachShop()
        {
            // The order matters: the home screen must be up before a battle can be entered, and
            // the shop only opens after the wave.
            GameDriver.Start();
            GameDriver.EnterBattle();
            // Stops as soon as the UiShop window exists, or gives up once the limit passed as the
            // second argument runs out.
            GameDriver.WalkToDropsUntil(() => GameModule.UI.GetWindow("UiShop") != null, 20000);
        }

        // the screen point at the centre of a battle grid cell
        internal static Vector2 Cell(int index)
        {
            // Uses the first panel of the Battle inventory type, so cell indexes always refer to
            // the battle grid and never to another inventory.
            var panel = Object.FindObjectsOfType<UiInventoryPanel>().First(p => p.mInventoryType == EInventoryType.Battle);
            panel.GridIndexToUiPos(index, out var pos);
            // The grid position is local to the item root, so TransformPoint turns it into the
            // world position that pointer drags use.
            return panel.transform.Find("m_scrollRect/Viewport/m_rectContent/m_rectItemRoot").TransformPoint(pos);
        }

        /// <summary>
        /// First throws if no UI item shows this info, so a test fails at once when an item has no
        /// on-screen object.
        /// </summary>
        static UiInventoryItem Ui(ItemInfo info) => Object.FindObjectsOfType<UiInventoryItem>().First(u => u.mItemInfo == info);

        internal static void Drag(ItemInfo info, Vector2 to)
        {
            var ui = Ui(info);
            // The drag starts at the item's current position, and the engine steps once so the
            // drop takes effect.
            PointerInput.Drag(ui.gameObject, ui.mSelfRectTrans.position, to);
            EngineLoop.Step();
        }

        /// <summary>
        /// Takes the last owned item with the good's item id, which the tests treat as the one just
        /// bought.
        /// </summary>
        static ItemInfo Owned(ItemInfo good) => ApiPlayer.GetItemInfos().Values.Last(i => i.mItemId == good.mItemId);
        static float Coins() => ApiPlayer.GetCurrency(ECurrencyType.BattleCoin);

        [Fact]
        public void BuyMoveAndSellByDragging()
        {
            ReachShop();
            ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, 500);   // as more waves would have given
            EngineLoop.Step();
            float coins = Coins();
            var good = DataManager.mShopGoodsInfo[0];
            float price = good.GetPrice();
            // A drop off any grid leaves the good unsold and charges nothing.
            Drag(good, new Vector2(540, 800));                     // dropped on no grid: stays in the shop
            Assert.Contains(good, DataManager.mShopGoodsInfo);

            Drag(good, Cell(0));
            // A drop on an empty cell buys the good, so exactly its price is taken from the coins.
            Assert.Equal(coins - price, Coins());
            Assert.DoesNotContain(good, DataManager.mShopGoodsInfo);
            var item = Owned(good);
            // The bought item lands in the battle grid at the cell it was dropped on.
            Assert.Equal((EInventoryType.Battle, 0), (item.mInventoryType, item.mGridIndex));
            Assert.Equal(good.mItemId, Ui(item).mItemID);
            // goods and owned items are told apart by their instance ids
            var ids = DataManager.mShopGoodsInfo.Concat(ApiPlayer.GetItemInfos().Values).Select(i => i.mInstanceId).ToList();
            // If any instance id were shared between goods and owned items, Distinct would shrink
            // the list and this would fail.
            Assert.Equal(ids.Count, ids.Distinct().Count());

            // Dragging an owned item to another empty cell moves it without charging anything.
            Drag(item, Cell(45));
            Assert.Equal(45, item.mGridIndex);

            // with no coins the refresh is disabled; the sale, at half the price paid, pays for it
            ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, -Coins());
            var refresh = GameDriver.Find<UnityEngine.UI.Button>("UiShop", "BtnGroup/m_btnRefreshGoods");
            Assert.False(refresh.interactable);
            // An owned item dropped off the grid is sold, so it leaves the player's items.
            Drag(item, new Vector2(540, 800));
            Assert.False(ApiPlayer.GetItemInfo(item.mInstanceId, out _));
            // For example, with a discount of 0.5 and a price of 7, the sale gives CeilToInt(3.5),
            // so coins become 4.
            Assert.Equal(Mathf.CeilToInt(price * (1 - ApiCfg.GetSaleDiscount())), Coins());
            Assert.True(refresh.interactable);
        }

        [Fact]
        public void LockedGoodsStayOverAPaidRefreshWhichRollsTheOthers()
        {
            ReachShop();
            // One step lets the shop finish its setup before goods are read.
            EngineLoop.Step();
            // pressing an item shows its info; a weapon's with its attack and crit
            var pistol = ApiPlayer.GetItemInfos().Values.First(i => i.mItemId == 1001);
            // Holding the pointer down opens the info popup in the UiSystem window.
            PointerInput.Down(Ui(pistol).gameObject, Ui(pistol).mSelfRectTrans.position);
            Assert.Equal("手枪", GameDriver.Find<TextMeshProUGUI>("UiSystem", "m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_tmpItemName").text);
            var atk = GameDriver.Find<TextMeshProUGUI>("UiSystem", "m_rectItemInfoPopup/m_canvasGroup/m_imgTitleBg/m_tmpAtk");
            Assert.True(atk.gameObject.activeSelf);
            Assert.Equal("<sprite=77>10  <sprite=70>50%", atk.text);
            // Releasing the pointer ends the press before the goods are handled.
            PointerInput.Up(Ui(pistol).gameObject, Ui(pistol).mSelfRectTrans.position);

            // Takes a copy so later refreshes can be compared against these goods.
            var goods = DataManager.mShopGoodsInfo.ToList();
            Assert.Equal(5, goods.Count);
            // Clicking the lock button locks the first good directly.
            Assert.True(PointerInput.Click(Ui(goods[0]).transform.Find("m_btnLock").gameObject));
            var pressed = Ui(goods[1]).gameObject;
            PointerInput.Down(pressed, Vector2.zero);
            // Held for 10 steps, which is too short to lock.
            EngineLoop.Run(10);
            PointerInput.Up(pressed, Vector2.zero);
            Assert.False(goods[1].mIsLock);                        // a short press only shows the info
            PointerInput.Down(pressed, Vector2.zero);
            // Held for 40 steps, which is long enough to lock the good.
            EngineLoop.Run(40);
            PointerInput.Up(pressed, Vector2.zero);
            Assert.Equal((true, true, false), (goods[0].mIsLock, goods[1].mIsLock, goods[2].mIsLock));

            float coins = Coins();
            GameDriver.Click("UiShop", "BtnGroup/m_btnRefreshGoods");
            Assert.Equal(coins - 1, Coins());                       // the second roll of the shop costs 1
            var now = DataManager.mShopGoodsInfo;
            Assert.Equal(5, now.Count);
            Assert.Contains(goods[0], now);
            Assert.Contains(goods[1], now);
            // Three goods with instance ids that were not there before shows that every unlocked
            // good was replaced.
            Assert.Equal(3, now.Count(g => goods.All(o => o.mInstanceId != g.mInstanceId)));
            // After the paid roll, the button label now shows 2.
            Assert.Equal("刷新 (<sprite=84>2)", GameDriver.Find<TextMeshProUGUI>("UiShop", "BtnGroup/m_btnRefreshGoods/m_tmpRerollText").text);
        }

        [Fact]
        public void EqualItemsCraftTheNextQualityAndResumeFiresTheBoughtWeapon()
        {
            ReachShop();
            ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, 500);   // as more waves would have given
            EngineLoop.Step();
            // a shooting weapon bought into the battle grid, then goods rolled until one equals an owned item
            ItemInfo Find(System.Func<ItemInfo, bool> match)
            {
                // Refreshes up to 30 times and stops early once a good matches; if none matches by
                // then, First throws.
                for (int i = 0; i < 30 && !DataManager.mShopGoodsInfo.Any(match); i++)
                {
                    GameDriver.Click("UiShop", "BtnGroup/m_btnRefreshGoods");
                }
                return DataManager.mShopGoodsInfo.First(match);
            }
            // A weapon good whose id is none of the three listed.
            var weapon = Find(g => g.mEquipType == GameConfig.item.EquipType.Weapon && g.mItemId != 1001 && g.mItemId != 1003 && g.mItemId != 1005);
            Drag(weapon, Cell(0));
            var bought = Owned(weapon);
            // dropped on the pistol, an item of its shape swaps places with it
            var pistol = ApiPlayer.GetItemInfos().Values.First(i => i.mItemId == 1001);
            Drag(bought, Ui(pistol).mSelfRectTrans.position);
            // The bought weapon was put at cell 0, so after the swap it sits at 30, where the
            // pistol was, and the pistol sits at 0.
            Assert.Equal((30, 0), (bought.mGridIndex, pistol.mGridIndex));
            // Rolls until some good can be crafted with an item the player owns.
            var good = Find(g => ApiPlayer.GetItemInfos().Values.Any(i => ApiCfg.CheckCraft(g, i)));
            var owned = ApiPlayer.GetItemInfos().Values.First(i => ApiCfg.CheckCraft(good, i));
            // Item count, quality and coins are taken before crafting to compare after.
            int count = ApiPlayer.GetItemInfos().Count, quality = owned.mQuality;
            float coins = Coins();
            Drag(good, Cell(owned.mGridIndex));
            // Crafting raises the owned item's quality by one and uses up the good, so the item
            // count stays the same.
            Assert.Equal(quality + 1, owned.mQuality);
            Assert.Equal(count, ApiPlayer.GetItemInfos().Count);
            Assert.Equal(coins - good.GetPrice(), Coins());
            Assert.DoesNotContain(good, DataManager.mShopGoodsInfo);

            // Resuming leaves the shop, and the run continues to wave 2.
            GameDriver.Click("UiShop", "BtnGroup/m_btnResume");
            GameDriver.RunUntil(() => DataManager.mCurWave == 2);
            // Finds the battle entity behind the bought weapon by matching its instance id among
            // the local player's weapons.
            var entity = ApiBattle.GetUser(DataManager.mLocalPlayer.creationIndex).mWeaponDic.Values.First(w => w.mInstanceId == bought.mInstanceId).mEntity;
            int shots = 0;
            // Counts bullets created by that weapon's entity; the test passes once one is fired.
            ApiBattle.RegBattleEvt(MellenexEvtId.OnBulletCreated, entity.creationIndex, p => shots++);
            GameDriver.RunUntil(() => shots > 0);
        }
    }
}
