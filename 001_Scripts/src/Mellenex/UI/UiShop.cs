/*
 * Runs the in-battle shop window: while open it pauses game time, reads shop tuning from parameter
 * config, and fills the shared DataManager.mShopGoodsInfo list with rolled goods shown as
 * draggable inventory items. RerollShopGoods decides what is offered and Rebuild turns a list into
 * item views; a placement reported by a view comes back through Action_OnPlaceSuccess, which hands
 * the item to the player and redraws. On one configured wave the first roll shows a fixed gear
 * list instead, and a pick from it triggers an ordinary roll. GetRollCost prices each reroll and
 * keeps the refresh button in step with the player's coins. On close it restores time, unhooks
 * events and, if items moved during battle, rebuilds perks and equipment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mellenex.Api;
using Mellenex.Data;
using Mellenex.Game;
using DG.Tweening;
using GameBase;
using GameConfig;
using TEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using GameObject = UnityEngine.GameObject;
using UnityTimer;

namespace Mellenex.UI
{
    partial class UiShop
    {
        private const string INVENTORY_PANEL = "InventoryPanel";
        private const string MODEL_INVENTORY_ITEM = "InventoryItem";
        /// <summary>
        /// {0} receives the cost computed in GetRollCost.
        /// </summary>
        private const string REROLL_BTN_TEXT_FORMAT = "刷新 (<sprite=84>{0})";
        /// <summary>
        /// Fields from here to SHOP_AD_REWARD_RATE are defaults that OnCreate overwrites whenever
        /// the matching parameter config exists; those without an initializer stay null or zero
        /// otherwise.
        /// </summary>
        private int SHOP_SHOW_GOODS_COUNT = 5;
        private List<float> WEAPON_RANDOM_LIST;
        private int CHOOSE_POWER_WAVE = 7;
        private int SHOP_WEAPON_POOL_ID = 1;
        private int SHOP_EQUIP_POOL_ID = 2;
        private int SHOP_EQUIP_POOL2_ID = 3;
        private List<int> SHOP_GEAR_GOODS_IDS;
        private float SHOP_AD_REWARD_COUNT;
        private float SHOP_AD_REWARD_RATE;

        /// <summary>
        /// Weights passed to RMath.RandomListCounter when rolling the quality of low-quality goods
        /// while the battle inventory is more than 60% vacant.
        /// </summary>
        private List<float> QUALITY_RANDOM_LIST = new ()
        {
            0.5f,0.1f,0.05f
        };
        /// <summary>
        /// Subtracted from mRerollCount in GetRollCost; raised once per gear pick so the follow-up
        /// roll it forces adds nothing to the cost.
        /// </summary>
        private int mRoolCountFix;
        /// <summary>
        /// Rolls done since the window opened, including the free opening roll; the gear-selection
        /// branch only fires while this is zero.
        /// </summary>
        private int mRerollCount;
        public bool mIsDirty;
        /// <summary>
        /// True while the fixed gear list is displayed, so a placement is handled as a gear pick
        /// instead of a shop purchase.
        /// </summary>
        private bool mInSelectGear;
        private GameObject mInventoryEquipObj;
        private UiInventoryPanel mInventoryEquip;
        /// <summary>
        /// Views of the goods currently drawn, keyed by item instance id.
        /// </summary>
        private Dictionary<int, UiInventoryItem> mGoodsItems;
        private InventoryCollection mInventoryCollection;
        private List<ItemInfo> mGearItemInfos;
        /// <summary>
        /// Held so OnDestroy can cancel the pending button re-enable.
        /// </summary>
        private Timer mAdBtnTimer;

        private void OnClickResumeBtn()
        {
            Close();
        }

        private void OnClickExitBattleBtn()
        {
            ApiWorld.PopupWindow("退出战斗", "是否退出战斗？", () =>
            {
                BehaviourSingleton<MellenexFramework>.Instance.Reboot();;
            });
        }

        private void OnClickRefreshGoodsBtn()
        {
            RerollShopGoods(true);
        }

        private void OnClickAdForGoldBtn()
        {
            // The amount shown is count times rate; PlayAdConfirm runs only if the popup is
            // confirmed.
            ApiWorld.PopupWindow("获取奖励", $"观看视频获取{SHOP_AD_REWARD_COUNT * SHOP_AD_REWARD_RATE}<sprite=84>", PlayAdConfirm);
        }
        
        protected override void OnCreate()
        {
            // Scaled time stays frozen for as long as the shop is open; OnDestroy sets it back to
            // 1.
            Time.timeScale = 0;
            mRerollCount = 0;
            mRoolCountFix = 0;
            mGoodsItems = new Dictionary<int, UiInventoryItem>();

            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_sidplay_goods_count , out var goodsCountCfg))
            {
                SHOP_SHOW_GOODS_COUNT = goodsCountCfg.IntVal;
            }
            
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_weapon_random_list , out var weaponRandomListCfg))
            {
                WEAPON_RANDOM_LIST = weaponRandomListCfg.FloatList;
            }

            if (ApiCfg.GetParamConfig(GameConfig.EParamName.choose_power_wave , out var choosePowerWaveCfg))
            {
                CHOOSE_POWER_WAVE = choosePowerWaveCfg.IntVal;
            }

            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_weapon_pool_id , out var weaponPoolIdCfg))
            {
                SHOP_WEAPON_POOL_ID = weaponPoolIdCfg.IntVal;
            }
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_equip_pool2_id , out var equipPool2IdCfg))
            {
                SHOP_EQUIP_POOL2_ID = equipPool2IdCfg.IntVal;
            }
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_equip_pool_id , out var equipPoolIdCfg))
            {
                SHOP_EQUIP_POOL_ID = equipPoolIdCfg.IntVal;
            }
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_gear_goods_ids , out var gearGoodsIdsCfg))
            {
                SHOP_GEAR_GOODS_IDS = gearGoodsIdsCfg.IntList;
            }
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_ad_reward_count , out var adRewardCountCfg))
            {
                SHOP_AD_REWARD_COUNT = adRewardCountCfg.FloatVal;
            }
            if (ApiCfg.GetParamConfig(GameConfig.EParamName.shop_ad_reward_rate , out var adRewardRateCfg))
            {
                SHOP_AD_REWARD_RATE = adRewardRateCfg.FloatVal;
            }

            mGearItemInfos = new List<ItemInfo>();
            // Builds one ItemInfo per configured gear id, each with its own instance id, a count
            // of 1 and a discount of 1; these are what the gear-selection roll displays.
            foreach (var itemId in SHOP_GEAR_GOODS_IDS)
            {
                ApiCfg.GetItemConfig(itemId, out var itemConfig);
                var itemInfo = new ItemInfo(itemConfig);
                itemInfo.mInstanceId = ApiPlayer.NewInstanceId();
                itemInfo.mCount = 1;
                itemInfo.mModifedTime = ApiTime.GetCurrentTimeStamp();
                itemInfo.mDiscount = 1;
                mGearItemInfos.Add(itemInfo);
            }

            m_tmpCurrency.text = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin).ToString();
            DataManager.mInShop = true;
            // The equipment panel is built only when battle inventory data exists; its root is
            // sized by grid cells, e.g. a 5x4 inventory with a cell size of 100 gives 500x400.
            if (ApiPlayer.GetInventoryData(EInventoryType.Battle, out var inventoryData)) 
            {
                ApiCfg.GetParamConfig(GameConfig.EParamName.equip_item_size , out var gridConfig);
                ApiCfg.GetInventoryConfig(inventoryData.mId, out var inventoryCfg);
                m_rectEquipRoot.sizeDelta = new Vector2(inventoryCfg.Width * gridConfig.IntVal, inventoryCfg.Height * gridConfig.IntVal);
                
                mInventoryEquipObj = ApiSource.GetModel(INVENTORY_PANEL, m_rectEquipRoot);
                mInventoryEquip = mInventoryEquipObj.GetComponent<UiInventoryPanel>();
                mInventoryEquip.Init(inventoryData);
            }
            mInventoryCollection = ApiPlayer.GetInventoryCollection(EInventoryType.Battle);
            m_tmpRewardBtnText.text = $"获取{SHOP_AD_REWARD_COUNT * SHOP_AD_REWARD_RATE}<sprite=84>";
            GameEvent.AddEventListener(MellenexEvtId.OnUpdateItemInfo, EvtOnMoveInventoryItem);
            GameEvent.AddEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
            GameEvent.AddEventListener<bool>(MellenexEvtId.OnRewardVideoPlayeSuccess, EvtOnRewardVideoPlayed);
            GameEvent.AddEventListener(MellenexEvtId.ShopUiRebuild, EvtShopUiRebuild);
            // The opening roll is free because useCost defaults to false.
            RerollShopGoods();
        }

        protected override void OnDestroy()
        {
            // Time is restored before the early return below, so the game resumes even when the
            // app singleton is gone.
            Time.timeScale = 1;
            mAdBtnTimer?.Cancel();
            mAdBtnTimer = null;
            ClearInventoryItem();
            UnityEngine.Object.Destroy(mInventoryEquip);
            mGearItemInfos?.Clear();
            mGearItemInfos = null;
            DataManager.mInShop = false;   
            if (!Singleton<GameApp>.IsValid) return;
            // Reverts every perk of the battle collection and then reapplies equipment, so stats
            // are rebuilt from the inventory as it stands after the shop changes.
            if (DataManager.mIsBattle && mIsDirty)
            {
                foreach (var perk in mInventoryCollection.mPlayerPerkCollection)
                {
                    ApiCfg.RevertPerk(perk, DataManager.mLocalPlayer);
                }
                ApiPlayer.ApplyEquipInventory(DataManager.mLocalPlayer);
                mIsDirty = false;
            }

            GameEvent.RemoveEventListener(MellenexEvtId.OnUpdateItemInfo, EvtOnMoveInventoryItem);
            GameEvent.RemoveEventListener<ECurrencyType, float, float>(MellenexEvtId.OnCrrencyChanged, EvtOnCrrencyChanged);
            GameEvent.RemoveEventListener<bool>(MellenexEvtId.OnRewardVideoPlayeSuccess, EvtOnRewardVideoPlayed);
            GameEvent.RemoveEventListener(MellenexEvtId.ShopUiRebuild, EvtShopUiRebuild);
            // Sent after this window's own listeners are removed.
            GameEvent.Send(MellenexEvtId.OnCloseShop);
        }
        
        private void EvtOnMoveInventoryItem()
        {
            // Only marks the window; the stat rebuild waits until the shop closes.
            mIsDirty = true;
        }

        private void EvtOnCrrencyChanged(ECurrencyType type, float changeValue, float curValue)
        {
            if (type != ECurrencyType.BattleCoin)
            {
                return;
            }
            // N0 rounds to a whole number with group separators, e.g. 1234.6 shows as 1,235 under
            // an English culture.
            m_tmpCurrency.text = curValue.ToString("N0");
            // Called for its side effect of re-enabling or disabling the refresh button against
            // the new balance.
            GetRollCost();
        }

        private void EvtOnRewardVideoPlayed(bool success)
        {
            // Re-enabled on both outcomes, so a failed video does not keep the button locked until
            // the timer fires.
            m_btnAdForGold.interactable = true;
            if (!success)
            {
                return;
            }
            // Grants count times rate, e.g. a count of 100 and a rate of 1.5 give 150 coins.
            ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, SHOP_AD_REWARD_COUNT * SHOP_AD_REWARD_RATE);
        }

        private void EvtShopUiRebuild()
        {
            Rebuild();
        }
        
        private void PlayAdConfirm()
        {
            GameEvent.Send(MellenexEvtId.LoadRewardVideo);
            // The button comes back either when the reward event arrives or when this 3 second
            // timer fires, whichever happens first.
            m_btnAdForGold.interactable = false;
            mAdBtnTimer = ApiTime.Delay(3, () =>
            {
                m_btnAdForGold.interactable = true;
            }, true);   // 商店里时间停止，按真实时间计
        }

        private void ClearInventoryItem()
        {
            // Each view goes back to the pool under the same key Rebuild fetched it with; clearing
            // the map afterwards lets Rebuild add the same instance ids again.
            foreach (var item in mGoodsItems.Values)
            {
                item.Recyle();
                ApiSource.RecycleModel(MODEL_INVENTORY_ITEM, item.gameObject);
            }
            mGoodsItems.Clear();
        }

        private void AddGoods(int itemId, int quality = 0)
        {
            if (!ApiCfg.GetItemConfig(itemId, out var itemConfig))
            {
                return;
            }

            // Discount stays 0 unless the player has skill 3002, which always applies the boss
            // discount, or has only 3001, where a draw below 2070 out of 10000 gives about a 20.7%
            // chance of the normal discount.
            float discount = 0;
            if (ApiSkill.HasSkill(DataManager.mLocalPlayer , 3002))
            {
                discount = ApiCfg.GetBossDiscount();
            }else if (ApiSkill.HasSkill(DataManager.mLocalPlayer , 3001))
            {
                discount = Random.Range(0, 10000) < 2070 ? ApiCfg.GetNormalDiscount() : 0;
            }
            var instanceId = ApiPlayer.NewInstanceId();
            var itemInfo = new ItemInfo()
            {
                mItemId = itemId,
                mCount = 1,
                mInstanceId = instanceId,
                mQuality = quality == 0 ? itemConfig.Quailty : quality,
                mItemType = itemConfig.ItemType,
                mEquipType = itemConfig.EquipType,
                mInventoryType = EInventoryType.Shop,
                mDiscount = discount,
                mBuyWave = DataManager.mCurWave,
            };
            
            // Only adds to the shared list; the views change only when Rebuild runs.
            DataManager.mShopGoodsInfo.Add(itemInfo);
        }

        /// <summary>
        /// Stores the ItemInfo it is given after changing it in place, so the caller's object
        /// becomes the shop entry itself.
        /// </summary>
        private void AddItemInfoGoods(ItemInfo itemInfo)
        {
            if (!ApiCfg.GetItemConfig(itemInfo.mItemId, out var itemConfig))
            {
                return;
            }
            
            float discount = 0;
            if (ApiSkill.HasSkill(DataManager.mLocalPlayer , 3002))
            {
                discount = ApiCfg.GetBossDiscount();
            }else if (ApiSkill.HasSkill(DataManager.mLocalPlayer , 3001))
            {
                // With skill 3001 alone, a draw below 1500 out of 10000 gives a 15% chance of the
                // normal discount.
                discount = Random.Range(0, 10000) < 1500 ? ApiCfg.GetNormalDiscount() : 0;
            }
            
            itemInfo.mInventoryType = EInventoryType.Shop;
            itemInfo.mDiscount = discount;
            itemInfo.mBuyWave = DataManager.mCurWave;
            
            DataManager.mShopGoodsInfo.Add(itemInfo);
        }
        
        private void Rebuild(List<ItemInfo> goodsInfo = null)
        {
            ClearInventoryItem();
            
            // Draws goodsInfo when given, otherwise the shared shop list; every view is subscribed
            // to OnBuySuccess so a placement reaches Action_OnPlaceSuccess.
            foreach (var itemInfo in goodsInfo == null ? DataManager.mShopGoodsInfo : goodsInfo)
            {
                var itemObject = ApiSource.GetModel(MODEL_INVENTORY_ITEM);
                itemObject.transform.SetParent(m_rectGoodsRoot,false);
                var item = itemObject.GetComponent<UiInventoryItem>();
                item.Init(null,itemInfo, itemInfo.mCount, true);
                item.SetInventoryType(itemInfo.mInventoryType);
                item.OnBuySuccess += Action_OnPlaceSuccess;
                // Dictionary.Add throws on a repeated key, so every instance id in the drawn list
                // must be distinct.
                mGoodsItems.Add(itemInfo.mInstanceId, item);
            }
        }
        
        private void Action_OnPlaceSuccess(UiInventoryItem item, int targetIndex, EInventoryType targetInventory)
        {
            if (mInSelectGear)
            {
                // A negative target index means the item was not dropped into a grid, so nothing
                // is sent, yet the pick still ends gear selection.
                if (targetIndex >= 0)
                {
                    var itemInfo = item.mItemInfo;
                    var (result, originCount, newItem) = ApiPlayer.SendItemToPlayer(itemInfo.mItemId, 1,
                        itemInfo.mQuality, itemInfo.mDiscount);
                    if (result)
                    {
                        // The new item takes the drop position and the good's buy wave.
                        newItem.mGridIndex = targetIndex;
                        newItem.mInventoryType = targetInventory;
                        newItem.mModifedTime = ApiTime.GetCurrentTimeStamp();
                        newItem.mBuyWave = itemInfo.mBuyWave;
                    }
                }
                // RerollShopGoods runs while mInSelectGear is still true, but mRerollCount is
                // already nonzero after the gear roll, so an ordinary roll follows.
                mRoolCountFix++;
                RerollShopGoods();
                mInSelectGear = false;
                return;
            }
            // First requires the good to still be in the shared list; it is matched by the view's
            // instance id.
            var targetItemInfo = DataManager.mShopGoodsInfo
                .Where(x => x.mInstanceId == item.mInstanceId).First();

            if (targetIndex >= 0)
            {
                var (result, originCount, newItem) = ApiPlayer.SendItemToPlayer(targetItemInfo.mItemId, 1, targetItemInfo.mQuality, targetItemInfo.mDiscount);
                if (result)
                {
                    newItem.mGridIndex = targetIndex;
                    newItem.mInventoryType = targetInventory;
                    newItem.mModifedTime = ApiTime.GetCurrentTimeStamp();
                    newItem.mBuyWave = targetItemInfo.mBuyWave;
                }
            }
            // The good leaves the shop even when targetIndex is negative, and the views are then
            // redrawn from the shorter list.
            DataManager.mShopGoodsInfo.Remove(targetItemInfo);
            Rebuild();
        }
        
        private void RerollShopGoods (bool useCost = false)
        {
            // Payment happens before any branch below; when coins fall short the roll is refused
            // and nothing changes.
            if (useCost)
            {
                var rollCost = GetRollCost();
                if (ApiPlayer.GetCurrency(ECurrencyType.BattleCoin) < rollCost)
                {
                    return;
                }
                ApiPlayer.ModCurrency(ECurrencyType.BattleCoin, -rollCost);
            }

            void _RollEnd()
            {
                mRerollCount++;
                GetRollCost();
            }
            
            // On the configured wave the window's first roll shows the fixed gear list in place of
            // random goods, and it still counts as a roll.
            if (DataManager.mCurWave == CHOOSE_POWER_WAVE && mRerollCount == 0)
            {
                mInSelectGear = true;
                Rebuild(mGearItemInfos);
                _RollEnd();
                return;
            }

            // Walks backwards so each removal leaves the entries still to be checked where they
            // were; locked goods stay.
            for (int goodIdx = DataManager.mShopGoodsInfo.Count - 1; goodIdx >= 0; goodIdx--)
            {
                if (!DataManager.mShopGoodsInfo[goodIdx].mIsLock)
                {
                    DataManager.mShopGoodsInfo.Remove(DataManager.mShopGoodsInfo[goodIdx]);
                }
            }

            // When locked goods already fill every slot, nothing new is rolled.
            if (DataManager.mShopGoodsInfo.Count == SHOP_SHOW_GOODS_COUNT)
            {
                Rebuild();
                _RollEnd();
                return;
            }

            // Weapons and equipment split the shown count, e.g. 2 weapons out of 5 leaves 3
            // equipment.
            var weaponCount = RMath.RandomListCounter(WEAPON_RANDOM_LIST);
            var equipCount = SHOP_SHOW_GOODS_COUNT - weaponCount;

            var weaponList = ApiRandom.GetRandomItemInfo(weaponCount, SHOP_WEAPON_POOL_ID);
            // With the default wave of 7, waves up to and including 7 use SHOP_EQUIP_POOL_ID and
            // later waves use the second pool.
            var equipPoolUse =
                DataManager.mCurWave <= CHOOSE_POWER_WAVE ? SHOP_EQUIP_POOL_ID : SHOP_EQUIP_POOL2_ID;
            var equipList = ApiRandom.GetRandomItemInfo(equipCount, equipPoolUse);

            var combineList = weaponList.Concat(equipList).ToList();

            combineList.Shuffle();
            // Only free slots are filled from the shuffled list, e.g. 5 shown goods with 2 locked
            // takes the first 3.
            var slots = SHOP_SHOW_GOODS_COUNT - DataManager.mShopGoodsInfo.Count;
            foreach (var item in combineList)
            {
                if (slots <= 0) break;
                slots--;
                if (item.mQuality > 1)
                {
                    AddItemInfoGoods(item);
                }
                else
                {
                    // A mostly empty inventory draws quality from QUALITY_RANDOM_LIST; otherwise
                    // quality follows the lowest quality of this item already equipped.
                    if (ApiPlayer.GetInventoryVacancyRate(EInventoryType.Battle) > 0.6f)
                    {
                        item.mQuality = RMath.RandomListCounter(QUALITY_RANDOM_LIST);
                    }
                    else
                    {
                        var equipedMinQulity = ApiPlayer.GetEquipedMinQulity(item.mItemId);
                        // Integer Random.Range excludes its max, so this adds -1, 0 or 1, e.g. a
                        // lowest equipped quality of 3 gives 2, 3 or 4, kept between 1 and
                        // mQualityMax.
                        equipedMinQulity = Mathf.Clamp(equipedMinQulity + Random.Range(-1, 2), 1,
                            Singleton<ApiCfg>.Instance.mQualityMax);
                        item.mQuality = equipedMinQulity;
                    }

                    // Keeps the quality at 1 or higher whichever path set it.
                    item.mQuality = Mathf.Max(1, item.mQuality);
                    AddItemInfoGoods(item);
                }
            }
            
            Rebuild();
            
            mRerollCount++;
            GetRollCost();
        }
        
        
        private float GetRollCost()
        {
            // With 4 rolls, a fix of 1 and 1 free roll, 4 - 1 = 3 exceeds 1, so the cost is 2; at
            // or under the free count the cost is 0.
            var freeRoll = ApiAttr.GetAttr(DataManager.mLocalPlayer, EGameAttrId.shop_free_roll);
            var calRollCost = mRerollCount - mRoolCountFix;
            var rollCost = calRollCost > freeRoll ? calRollCost - freeRoll : 0;
            // Rounds up to a whole coin when the attribute is fractional.
            rollCost = Mathf.CeilToInt(rollCost);
            m_tmpRerollText.text = string.Format(REROLL_BTN_TEXT_FORMAT, rollCost);
            // This refresh of the button and label is why event handlers call this method without
            // using its result.
            m_btnRefreshGoods.interactable = ApiPlayer.GetCurrency(ECurrencyType.BattleCoin) >= rollCost;
            return rollCost;
        }
    }
}
