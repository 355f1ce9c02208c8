/*
 * Serializable save model for one player. PlayerSave holds identity, item, inventory, currency and
 * record tables, plus an in-battle flag with its own battle item table and a BattleSave snapshot.
 * ItemInfo describes one item instance and can copy and price itself through ApiCfg. The
 * constructors create every dictionary empty, so code reading a fresh save can add entries without
 * null checks.
 */
using GameBase;
using GameConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using UnityEngine;
using Mellenex.Api;
using GameConfig.item;

namespace Mellenex.Data
{
    [Serializable]
    public class PlayerSave
    {
        public string mVersion;
        public int mPlayerId;
        public string mPlayerName;
        public int mAvatarId;
        public int mInstanceIdRecord;

        public Dictionary<int, ItemInfo> mItemInfos;
        public Dictionary<int, InventoryData> mInventoryData;
        public Dictionary<int, float> mCurrencyData;
        public Dictionary<int, float> mDataRecord;

        //存档数据
        public bool mIsInBattle;
        public Dictionary<int, ItemInfo> mItemInfos_Battle;
        public BattleSave mBattleSaveData;

        /// <summary>
        /// Sets the identity fields and allocates every table empty; mVersion and mIsInBattle keep
        /// their defaults (null and false) until set elsewhere.
        /// </summary>
        public PlayerSave(int Id, string name, int avatarId, int instanceIdRecord)
        {
            mPlayerId = Id;
            mPlayerName = name;
            mAvatarId = avatarId;
            mInstanceIdRecord = instanceIdRecord;
            mItemInfos = new Dictionary<int, ItemInfo>();
            mInventoryData = new Dictionary<int, InventoryData>();
            mCurrencyData = new Dictionary<int, float>();
            mDataRecord = new Dictionary<int, float>();
            mItemInfos_Battle = new Dictionary<int, ItemInfo>();

            mBattleSaveData = new BattleSave();
        }
    }

    [Serializable]
    public class BattleSave
    {
        public int mCharacterId;//上次战斗使用的英雄
        public int mStageId;
        public Dictionary<int, float> mDataRecordBattle;

        /// <summary>
        /// Only the record table is allocated; character and stage ids start at 0.
        /// </summary>
        public BattleSave()
        {
            mDataRecordBattle = new Dictionary<int, float>();
        }
    }

    [Serializable]
    public class ItemInfo
    {
        public int mInstanceId;
        public int mItemId;
        public int mCount = 1;
        public int mQuality = 1;
        public long mModifedTime;
        public ItemType mItemType;
        public GameConfig.item.EquipType mEquipType = GameConfig.item.EquipType.Gun;
        public EInventoryType mInventoryType = EInventoryType.Default;
        public int mGridIndex;
        public float mDiscount;
        public int mBuyWave;
        public bool mIsLock;

        /// <summary>
        /// Keeps the field defaults: count 1, quality 1, equip type Gun and the default inventory
        /// type.
        /// </summary>
        public ItemInfo() { }

        /// <summary>
        /// Takes type, equip type and quality from the item config; instance id, count, grid index
        /// and the rest stay at their defaults for the caller to fill.
        /// </summary>
        public ItemInfo(Item cfg)
        {
            mItemId = cfg.Id;
            mItemType = cfg.ItemType;
            mEquipType = cfg.EquipType;
            mQuality = cfg.Quailty;
        }

        /// <summary>
        /// Every field is a value type or enum, so the copy shares nothing with the source and can
        /// be changed on its own.
        /// </summary>
        public ItemInfo GetCopy()
        {
            return new ItemInfo()
            {
                mInstanceId = mInstanceId,
                mItemId = mItemId,
                mCount = mCount,
                mQuality = mQuality,
                mModifedTime = mModifedTime,
                mItemType = mItemType,
                mEquipType = mEquipType,
                mInventoryType = mInventoryType,
                mGridIndex = mGridIndex,
                mDiscount = mDiscount,
                mBuyWave = mBuyWave,
                mIsLock = mIsLock,
            };
        }

        public float GetPrice()
        {
            // The configured price depends on item, quality, buy wave and discount; a negative
            // result is clamped to 0.
            return Mathf.Max(ApiCfg.GetItemPrice(mItemId, mQuality, mBuyWave, mDiscount), 0f);
        }
    }

    public class AttackerData
    {
    }
}
