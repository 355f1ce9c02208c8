/*
 * Keeps one player save in memory and exposes it through static methods for items, inventories,
 * records, currency, experience and saving, each reaching the data through the singleton Instance.
 * Init loads the save, or builds and writes a default one, so every other method assumes
 * mPlayerData is set. Item infos live in two dictionaries, a persistent one and a battle one, and
 * DataManager.mIsBattle decides which one the generic item calls read and write. Battle state is
 * seeded by InitBattleData or InitBattleData2, and GetInventoryCollection then turns the battle
 * grid into weapon skills and perks that ApplyEquipInventory builds into entities. Saving is
 * either deferred through a short coroutine or done at once.
 */
using System.Collections;
using System.Collections.Generic;
using Mellenex.Data;
using Mellenex.Game;
using GameConfig;
using GameConfig.item;
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public class ApiPlayer: GameBase.Singleton<ApiPlayer>
    {
        /// <summary>
        /// The whole loaded save; all the static accessors below read and write through it.
        /// </summary>
        protected PlayerSave mPlayerData;
        protected int mCharacterId;
        protected int mTmpInstanceIdIndex;
        
        /// <summary>
        /// Non-null only while a deferred save is waiting, which is how SavePlayerData skips
        /// duplicate requests.
        /// </summary>
        private Coroutine mSaveCoroutine;

        protected override void Init()
        {
            InitModel();
        }

        public override void Dispose()
        {
            DisposeModel();
        }

        #region --- 物品操作 ---
        /// <summary>
        /// 通过物品ID获得玩家背包物品
        /// </summary>
        public static bool GetItemInfo(int instanceID, out ItemInfo itemInfo)
        {
            // Fails both when the instance id is missing and when it maps to a null entry.
            if (!GetItemInfos().TryGetValue(instanceID, out itemInfo))
            {
                return false;
            }
            return itemInfo != null;
        }
        
        public static Dictionary<int, ItemInfo> GetItemInfos()
        {
            // Generic item calls follow the battle flag, so the same instance id can be found or
            // not depending on the current mode.
            if (DataManager.mIsBattle)
            {
                return Instance.mPlayerData.mItemInfos_Battle;
            }
            return Instance.mPlayerData.mItemInfos;
        }
        
        /// <summary>
        /// 台球室里的物品
        /// </summary>
        public static Dictionary<int, ItemInfo> GetBattleItemInfos()
        {
            return Instance.mPlayerData.mItemInfos_Battle;
        }
        
        /// <summary>
        /// 新建物品客户端ID
        /// </summary>
        public static int NewInstanceId()
        {
            // Pre-increment stores the counter in the save and returns the new value, e.g. a
            // record of 41 yields 42, so ids keep rising across sessions as long as the save is
            // written.
            return ++Instance.mPlayerData.mInstanceIdRecord;
        }
        #endregion
        
        #region --- 战斗内榜单数据 ---

        /// <summary>
        /// 新的战斗直接克隆Inventory相关数据
        /// </summary>
        public static void InitBattleData()
        {
            // Setting the coin through SetCurrency records no spent or earned totals, unlike
            // ModCurrency.
            SetCurrency(ECurrencyType.BattleCoin, 0);
            // 把Inventory数据拷贝进去作为战斗数据
            GetInventoryData(EInventoryType.Equip, out var equipData);
            GetInventoryData(EInventoryType.Battle, out var battleData);
            ApiCfg.GetInventoryConfig((int)EInventoryType.Equip, out var battleConfig);
            // The loop bounds come from the Equip config, so the Battle grid must be at least as
            // large as the Equip grid or the copy indexes out of range.
            for (int r = 0; r < battleConfig.Height; r++)
            {
                for (int c = 0; c < battleConfig.Width; c++)
                {
                    equipData.mGrids[r, c].CopyTo(battleData.mGrids[r, c]);
                }
            }
            // 物品信息也得拷贝一份
            Instance.mPlayerData.mItemInfos_Battle = new Dictionary<int, ItemInfo>();
            foreach (var kvp in GetItemInfos())
            {
                if (kvp.Value.mInventoryType == EInventoryType.Equip)
                {
                    // Copies keep the original key, so a grid cell that names an item by instance
                    // id, as copied above, still resolves in the battle dictionary.
                    var itemInfo = kvp.Value.GetCopy();
                    itemInfo.mInventoryType = EInventoryType.Battle;
                    Instance.mPlayerData.mItemInfos_Battle.Add(kvp.Key, itemInfo);
                }
            }
        }

        /// <summary>
        /// Starts a battle with only the weapon named by the chosen avatar's actor config, instead
        /// of copying the equipped inventory.
        /// </summary>
        public static void InitBattleData2()
        {
            SetCurrency(ECurrencyType.BattleCoin, 0);
            // Replacing the battle save here wipes the battle records, chapter and stage before
            // the weapon is added.
            ResetPlayerBattleData();
            ApiCfg.GetActorConfig(GetAvatarId(), out var actorConfig);
            int weaponItemId = actorConfig.Weapon;
            ApiCfg.GetItemConfig(weaponItemId, out var item);
            
            // The id is taken before the battle dictionary is cleared, so it is still unique
            // against persistent items as well.
            int id = NewInstanceId();
            Instance.mPlayerData.mItemInfos_Battle.Clear();
            var itemInfo = new ItemInfo
            {
                mItemId = weaponItemId,
                mCount = 1,
                mInstanceId = id,
                mQuality = 1,
                mItemType = item.ItemType,
                mEquipType = item.EquipType,
                mInventoryType = EInventoryType.Battle,
                mGridIndex = 30, 
            };
            Instance.mPlayerData.mItemInfos_Battle.Add(id, itemInfo);
        }

        /// <summary>
        /// 进入新的战斗，重置战斗内数据
        /// </summary>
        public static void ResetPlayerBattleData()
        {
            // A fresh BattleSave clears everything the battle record methods, SetChapter and
            // SetStage have stored.
            Instance.mPlayerData.mBattleSaveData = new BattleSave();
        }

        /// <summary>
        /// 保存的战斗数据全部替换
        /// </summary>
        public static void ReplaceBattleData(InventoryData inventoryData, Dictionary<int, ItemInfo> itemInfos)
        {
            // Indexer assignment either adds the Battle inventory or overwrites the existing one.
            Instance.mPlayerData.mInventoryData[(int)EInventoryType.Battle] = inventoryData;
            Instance.mPlayerData.mItemInfos_Battle = itemInfos;
            // Rebuilds the local player's weapons right away so the entities match the replaced
            // data.
            ApplyEquipInventory(DataManager.mLocalPlayer);
        }

        #endregion
        
        #region --- 存档 ---

        /// <summary>
        /// 玩家离开游戏时
        /// </summary>
        public static void SavePlayerData()
        {
            // Calls arriving while a save is pending are dropped; the pending save still writes
            // the data as it stands when it runs.
            if (Instance.mSaveCoroutine != null)
            {
                return;
            }
            Instance.mSaveCoroutine = Utility.Unity.StartCoroutine(SaveCoroutine());
        }

        private static IEnumerator SaveCoroutine()
        {
            // The 0.1 second wait lets several changes in a row collapse into one save.
            yield return new WaitForSeconds(0.1f);
            MellenexFramework.Instance.mSaveSystem.Save(Instance.mPlayerData);
            // Clearing the handle after saving allows the next request to start a new coroutine.
            Instance.mSaveCoroutine = null;
        }
        
        public static void SavePlayerDataImmediately()
        {
            // Does not cancel a pending deferred save, so that one still runs and writes again
            // afterwards.
            MellenexFramework.Instance.mSaveSystem.Save(Instance.mPlayerData);
        }
        #endregion

        #region --- ActorState ---

        public static void SetInBattle(bool b)
        {
            Instance.mPlayerData.mIsInBattle = b;
        }
        public static bool IsInBattle()
        {
            return Instance.mPlayerData.mIsInBattle;
        }
        
        /// <summary>
        /// 获得章节信息
        /// </summary>
        public static void SetChapter(int chapterId)
        {
            // Stored in the battle save under mCharacterId, so ResetPlayerBattleData clears it.
            Instance.mPlayerData.mBattleSaveData.mCharacterId = chapterId;
        }
        public static int GetChapter()
        {
            return Instance.mPlayerData.mBattleSaveData.mCharacterId;
        }
        
        /// <summary>
        /// 获取前往关卡信息
        /// </summary>
        public static void SetStage(int stageId)
        {
            // Stored in the battle save, so it is also cleared by ResetPlayerBattleData.
            Instance.mPlayerData.mBattleSaveData.mStageId = stageId;
        }
        public static int GetStage()
        {
            return Instance.mPlayerData.mBattleSaveData.mStageId;
        }
        
        /// <summary>
        /// 获取所选择的角色的id
        /// </summary>
        public static void SetAvatarId(int id)
        {
            Instance.mPlayerData.mAvatarId = id;
        }
        public static int GetAvatarId()
        {
            return Instance.mPlayerData.mAvatarId;
        }

        public static void AddExp(float exp)
        {
            // Reads the running battle total, which GetRecordDataBattle creates as 0 if it does
            // not exist yet.
            float preExp = GetRecordDataBattle(ERecordId.battle_exp);
            float curExp = preExp + exp;
            int lastLevel = 0;
            int curLevel = 0;
            ApiCfg.GetLevelAllConfig(out var dic);
            // Each level's Id is kept when its Exp threshold is reached, so the result is the last
            // reached entry in the dictionary's order; thresholds 0, 100, 250 for levels 1 to 3
            // with preExp 90 and exp 200 give lastLevel 1 and curLevel 3.
            foreach (var t in dic.Values)
            {
                if (preExp >= t.Exp)
                {
                    lastLevel = t.Id;
                }

                if (curExp >= t.Exp)
                {
                    curLevel = t.Id;
                }
            }

            // 设置玩家经验
            ModRecordDataBattle(ERecordId.battle_exp, exp);

            // 设置玩家属性加成
            for (int curLv = lastLevel + 1; curLv <= curLevel; curLv++)
            {
                // Without a local player the loop stops, yet the experience stays added and the
                // level below is still set, so the skipped stat gains are not applied later.
                if (ApiWorld.EntityNull(DataManager.mLocalPlayer))
                {
                    break;
                }

                var levelUp = dic[curLv];
                ApiAttr.ModActorMaxHp(DataManager.mLocalPlayer, levelUp.HpIncrease);
                ApiAttr.ModAttr(DataManager.mLocalPlayer, EGameAttrId.def_add, levelUp.DefIncrease);
                ApiAttr.ModAttr(DataManager.mLocalPlayer, EGameAttrId.speed_add, levelUp.SpdIncrease);
                ApiAttr.ModAttr(DataManager.mLocalPlayer, EGameAttrId.atk_range_add, levelUp.AtkRangeIncrease);

                // The bonuses are also summed into battle records so the totals gained in this
                // battle can be read back.
                ModRecordDataBattle(ERecordId.battle_hp_increased, levelUp.HpIncrease);
                ModRecordDataBattle(ERecordId.battle_def_increased, levelUp.DefIncrease);
                ModRecordDataBattle(ERecordId.battle_spd_increased, levelUp.SpdIncrease);
                ModRecordDataBattle(ERecordId.battle_atkrange_increased, levelUp.AtkRangeIncrease);
            }

            // 设置玩家等级
            if (curLevel != lastLevel)
            {
                SetRecordDataBattle(ERecordId.battle_level, curLevel);
            }

            // 发送玩家经验变化的值
            GameEvent.Send(MellenexEvtId.BattleExpChanged, exp);
        }

        public static float GetExp()
        {
            return GetRecordDataBattle(ERecordId.battle_exp);
        }

        #endregion
        

        #region --- 玩家所有记录数据 ---
        
        /// <summary>
        /// 设置RecordData
        /// </summary>
        public static void SetRecordData(int recordId, float value)
        {
            // The Add branch and the assignment give the same result; either way the key ends
            // holding value.
            if (!Instance.mPlayerData.mDataRecord.ContainsKey(recordId))
            {
                Instance.mPlayerData.mDataRecord.Add(recordId, value); 
            }

            Instance.mPlayerData.mDataRecord[recordId] = value;
        }

        /// <summary>
        /// 修改RecordData
        /// </summary>
        public static float ModRecordData(int recordId, float value)
        {
            // A missing key starts from value itself, so the first Mod of 5 stores and returns 5.
            if (Instance.mPlayerData.mDataRecord.TryGetValue(recordId, out _))
            {
                Instance.mPlayerData.mDataRecord[recordId] += value;
            }
            else
            {
                Instance.mPlayerData.mDataRecord[recordId] = value;
            }

            return Instance.mPlayerData.mDataRecord[recordId];
        }

        /// <summary>
        /// 获取RecordData
        /// </summary>
        public static float GetRecordData(int recordId)
        {
            // Reading a missing record inserts 0, so a simple read adds the key to the save.
            if (!Instance.mPlayerData.mDataRecord.TryGetValue(recordId, out _))
            {
                Instance.mPlayerData.mDataRecord[recordId] = 0;
            }
            
            return Instance.mPlayerData.mDataRecord[recordId];
        }

        #endregion

        #region --- 某次战斗结算所需数据 ---
        
        /// <summary>
        /// 设置RecordData
        /// </summary>
        public static void SetRecordDataBattle(int recordId, float value)
        {
            // Same rules as SetRecordData, but in the battle save, which ResetPlayerBattleData
            // replaces.
            if (!Instance.mPlayerData.mBattleSaveData.mDataRecordBattle.ContainsKey(recordId))
            {
                Instance.mPlayerData.mBattleSaveData.mDataRecordBattle.Add(recordId, value); 
            }

            Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId] = value;
        }

        /// <summary>
        /// 修改RecordData
        /// </summary>
        public static float ModRecordDataBattle(int recordId, float value)
        {
            // Returns the new total; a missing key starts from value.
            if (Instance.mPlayerData.mBattleSaveData.mDataRecordBattle.TryGetValue(recordId, out _))
            {
                Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId] += value;
            }
            else
            {
                Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId] = value;
            }

            return Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId];
        }

        /// <summary>
        /// 获取RecordData
        /// </summary>
        public static float GetRecordDataBattle(int recordId)
        {
            // Like GetRecordData, a read inserts 0 for a missing key in the battle save.
            if (!Instance.mPlayerData.mBattleSaveData.mDataRecordBattle.TryGetValue(recordId, out _))
            {
                Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId] = 0;
            }
            
            return Instance.mPlayerData.mBattleSaveData.mDataRecordBattle[recordId];
        }

        #endregion
        

        #region --- 背包 ---

        /// <summary>
        /// 获取背包数据
        /// </summary>
        public static bool GetInventoryData(EInventoryType type, out InventoryData data)
        {
            // Shop has no stored inventory, so it always fails with null.
            if (type == EInventoryType.Shop)
            {
                data = null;
                return false;
            }
            
            return Instance.mPlayerData.mInventoryData.TryGetValue((int)type, out data);
        }

        /// <summary>
        /// 获取某个背包的管理数据集合
        /// </summary>
        public static InventoryCollection GetInventoryCollection(EInventoryType eInventoryType)
        {
            // The return value is not checked; the code below needs an existing inventory for the
            // type.
            GetInventoryData(eInventoryType, out InventoryData inventoryData);
            ApiCfg.GetInventoryConfig(inventoryData.mId, out var inventoryConfig);
            
            var itemInfos = GetItemInfos();
            InventoryCollection result = new InventoryCollection();
            List<ItemInfo> allDriverItemInfos = new List<ItemInfo>();

            // First pass: weapons of the requested inventory get empty skill and perk entries plus
            // their own perks, and head, wrist and body items are set aside and give player perks.
            foreach (var item in itemInfos.Values)
            {
                ApiCfg.GetEquipConfig(item.mItemId, out var equipConfig);
                if (item.mInventoryType != eInventoryType || item.mItemType != ItemType.Equip)
                {
                    continue;
                }

                if (item.mEquipType == EquipType.Weapon)
                {
                    // Each entry holds two lists: instance ids of linked items already counted,
                    // and the gathered skill ids or perks.
                    result.mEquipSkillCollection.Add(item.mInstanceId, (new List<int>(), new List<int>()));
                    result.mEquipPerkCollection.Add(item.mInstanceId, (new List<int>(), new List<Perk>()));
                    
                    if (ApiCfg.GetItemPerksByLevel(item.mItemId, item.mQuality, out var perks))
                    {
                        foreach (var perk in perks)
                        {
                            result.AddPerkToWeapon(item.mInstanceId, perk);
                        }
                    }
                }

                else if (item.mEquipType == EquipType.Wrist || item.mEquipType == EquipType.Head || item.mEquipType == EquipType.Body)
                {
                    allDriverItemInfos.Add(item);
                    ApiCfg.GetItemPlayerPerksByLevel(item.mItemId, item.mQuality, out var perks);
                    foreach (var perk in perks)
                    {
                        result.mPlayerPerkCollection.Add(perk);
                    }
                }
            }
            
            // Second pass: each set-aside item's shape is laid over the grid, and cells marked by
            // the shape link it to the weapon occupying that cell.
            foreach (var item in allDriverItemInfos)
            {
                // The anchor is always converted with the Battle layout, whatever inventory was
                // asked for.
                RMath.GridIndexToGridPos(EInventoryType.Battle, item.mGridIndex, out int rowMin, out int colMin);
                ApiCfg.GetItemMatrixInfo(item.mItemId, out var mat);
                ApiCfg.GetEquipConfig(item.mItemId, out var equipConfig);
                for (int i = 0; i < mat.mOrgHeight; i++)
                {
                    for (int j = 0; j < mat.mOrgWidth; j++)
                    {
                        // Shape cell (i, j) lands at anchor + i - mRowStart, anchor + j -
                        // mColStart; with anchor row 2 col 3 and mRowStart 1, mColStart 0, cell
                        // (0, 1) lands at row 1 col 4.
                        int targetRowIndex = rowMin + i - mat.mRowStart;
                        int targetColIndex = colMin + j - mat.mColStart;
                        // Parts of the shape falling outside the inventory are ignored rather than
                        // rejected.
                        if (targetRowIndex < 0 || targetRowIndex >= inventoryConfig.Height
                            || targetColIndex < 0 || targetColIndex >= inventoryConfig.Width)
                        {
                            continue;
                        }

                        var data = inventoryData.mGrids[targetRowIndex, targetColIndex];
                        var value = mat.GetOrgValue(i, j);
                        // Shape values 0 and 1 never link; any other value does, but only when the
                        // cell's target item is a weapon collected in the first pass.
                        if (value == 0 || value == 1 || !result.mEquipSkillCollection.TryGetValue(data.mTargetItem, out var skillInfo))
                        {
                            continue;
                        }

                        // The tuple copied out of the dictionary still references the same lists,
                        // so these Adds change the collection; the id check stops one item
                        // touching a weapon through several cells from adding its skills twice.
                        if (!skillInfo.Item1.Contains(item.mInstanceId))
                        {
                            foreach (int skill in equipConfig.Skills)
                            {
                                skillInfo.Item2.Add(skill);
                            }
                            skillInfo.Item1.Add(item.mInstanceId);
                        }

                        // Perks follow the same once-per-weapon rule, tracked in the perk entry's
                        // own id list.
                        if (result.mEquipPerkCollection.TryGetValue(data.mTargetItem, out var perkInfo)
                            && ApiCfg.GetItemPerksByLevel(item.mItemId, item.mQuality, out var itemPerks)
                            && !perkInfo.Item1.Contains(item.mInstanceId))
                        {
                            perkInfo.Item1.Add(item.mInstanceId);
                            foreach (var perk in itemPerks)
                            {
                                result.AddPerkToWeapon(data.mTargetItem, perk);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 收到物品叫CatchItem, 下面这个发物品给玩家
        /// </summary>
        public static (bool, int, ItemInfo) SendItemToPlayer(int itemId, int count = 1, int quality = 0, float discount = 0)
        {
            // Both dictionaries are created on demand so an older or partial save cannot fail
            // here.
            if (Instance.mPlayerData.mItemInfos == null)
            {
                Instance.mPlayerData.mItemInfos = new Dictionary<int, ItemInfo>();
            }

            if (Instance.mPlayerData.mItemInfos_Battle == null)
            {
                Instance.mPlayerData.mItemInfos_Battle = new Dictionary<int, ItemInfo>();
            }
            
            // An unknown item id returns before an instance id is used up.
            if (!ApiCfg.GetItemConfig(itemId, out Item itemConfig))
            {
                return (false, 0, null);
            }

            int clientInstanceId = NewInstanceId();
            var itemInfo = new ItemInfo
            {
                mItemId = itemId,
                mCount = count,
                mInstanceId = clientInstanceId,
                mQuality = quality == 0 ? itemConfig.Quailty : quality,
                mItemType = itemConfig.ItemType,
                mEquipType = itemConfig.EquipType,
                mDiscount = discount,
            };

            // The item goes into the dictionary selected by the battle flag, the same one
            // GetItemInfos reads.
            if (DataManager.mIsBattle)
            {
                Instance.mPlayerData.mItemInfos_Battle.Add(clientInstanceId, itemInfo);
            }
            else
            {
                Instance.mPlayerData.mItemInfos.Add(clientInstanceId, itemInfo);
            }

            GameEvent.Send(MellenexEvtId.OnUpdateItemInfo);
            return (true, clientInstanceId, itemInfo);
        }

        /// <summary>
        /// Removes from the dictionary the battle flag selects; false when it is null or the id is
        /// absent.
        /// </summary>
        public static bool RemoveItemInfo(int instanceId)
        {
            if (DataManager.mIsBattle)
            {
                if (Instance.mPlayerData.mItemInfos_Battle == null)
                {
                    return false;
                }

                return Instance.mPlayerData.mItemInfos_Battle.Remove(instanceId);
            }
            
            if (Instance.mPlayerData.mItemInfos == null)
            {
                return false;
            }

            return Instance.mPlayerData.mItemInfos.Remove(instanceId);
        }

        public static void ApplyEquipInventory(GameEntity player)
        {
            // Players without a battle user are left unchanged.
            var user = ApiBattle.GetUser(player.creationIndex);
            if (user == null)
            {
                return;
            }

            // 先删除所有武器
            foreach (var kvp in user.mWeaponDic)
            {
                ApiWorld.KillEntity(kvp.Key);
            }
            user.mWeaponDic.Clear();

            var inventoryCollection = GetInventoryCollection(EInventoryType.Battle);
            
            // 再构建
            Dictionary<int, GameEntity> weaponInstanceIdDic = new Dictionary<int, GameEntity>();
            // One weapon is created per weapon entry, carrying the skills linked to it, and put on
            // an orbit around the local player.
            foreach (var kvp in inventoryCollection.mEquipSkillCollection)
            {
                GetItemInfo(kvp.Key, out var itemInfo);
                var t = ApiWorld.CreateWeapon(DataManager.mLocalPlayer, itemInfo.mItemId, itemInfo.mQuality, kvp.Value.Item2);
                t.AddStarAgent(EOrbitId.wp_normal_360, DataManager.mLocalPlayer.creationIndex);
                user.AddWeapon(t, itemInfo, itemInfo.mInstanceId, itemInfo.mItemId);
                weaponInstanceIdDic.Add(kvp.Key, t);
            }
            // Perks are applied only after the weapons exist; an entry with no skill entry still
            // gets a weapon, created without skills.
            foreach (var kvp in inventoryCollection.mEquipPerkCollection)
            {
                if (!weaponInstanceIdDic.TryGetValue(kvp.Key, out var wpEntity))
                {
                    GetItemInfo(kvp.Key, out var itemInfo);
                    var t = ApiWorld.CreateWeapon(DataManager.mLocalPlayer, itemInfo.mItemId, itemInfo.mQuality, null);
                    t.AddStarAgent(EOrbitId.wp_normal_360, DataManager.mLocalPlayer.creationIndex);
                    user.AddWeapon(t, itemInfo, itemInfo.mInstanceId, itemInfo.mItemId);
                    weaponInstanceIdDic.Add(kvp.Key, t);
                }
                foreach (var perk in kvp.Value.Item2)
                {
                    ApiCfg.ApplyPerk(perk, weaponInstanceIdDic[kvp.Key]);
                }
            }
            // Player perks from head, wrist and body items go to the given player entity, not to a
            // weapon.
            foreach (var perk in inventoryCollection.mPlayerPerkCollection)
            {
                ApiCfg.ApplyPerk(perk, player);
            }

            // Events fire last so listeners see the rebuilt weapons and stats.
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, player.creationIndex);
            ApiBattle.SendBattleEvt(MellenexEvtId.AfterApplyInventoryData, 0);
        }

        /// <summary>
        /// 某个背包增减容量
        /// </summary>
        public static void ModInventoryCapacity(EInventoryType type, int value)
        {
            if (!GetInventoryData(type, out var inventoryData))
            {
                return;
            }
            if (!ApiCfg.GetInventoryConfig((int)type, out var inventoryConfig))
            {
                return;
            }

            // Capacity is clamped to the grid size, e.g. a 5 by 6 grid at 28 plus 5 becomes 30,
            // and never drops below 0.
            int max = inventoryConfig.Width * inventoryConfig.Height;
            inventoryData.mCurCapacity = Mathf.Clamp(inventoryData.mCurCapacity + value, 0, max);
            GameEvent.Send(MellenexEvtId.OnUpdateInventoryCapacity, type, inventoryData.mCurCapacity);
        }

        /// <summary>
        /// 某个背包空白占比
        /// </summary>
        public static float GetInventoryVacancyRate(EInventoryType type)
        {
            // Missing data or config gives 0, not an error.
            if (!GetInventoryData(type, out var inventoryData))
            {
                return 0;
            }
            if (!ApiCfg.GetInventoryConfig((int)type, out var inventoryConfig))
            {
                return 0;
            }

            float total = inventoryConfig.Width * inventoryConfig.Height;
            float empty = 0;
            foreach (var grid in inventoryData.mGrids)
            {
                if (grid.mIsEmpty)
                {
                    empty += 1f;
                }
            }

            // Counts empty cells over the configured area, e.g. 24 empty of 30 gives 0.8; a zero
            // area gives 0/0, which is NaN in float arithmetic.
            return empty / total;
        }

        /// <summary>
        /// 玩家身上最多相同武器的情况
        /// </summary>
        public static (int maxCount, List<UserWeaponData> weapon) GetMaxSameWeaponInfo(GameEntity entity)
        {
            if (!ApiBattle.GetUser(entity.creationIndex, out var user))
            {
                return (0, null);
            }
            // Groups the user's weapons by item id.
            Dictionary<int, List<UserWeaponData>> itemId2WeaponsDic = new Dictionary<int, List<UserWeaponData>>();
            foreach (var kvp in user.mWeaponDic.Values)
            {
                if (!itemId2WeaponsDic.TryGetValue(kvp.mItemId, out var list))
                {
                    itemId2WeaponsDic.Add(kvp.mItemId, new List<UserWeaponData> (){ kvp });
                    continue;
                }
                itemId2WeaponsDic[kvp.mItemId].Add(kvp);
            }

            int maxCount = 0;
            int itemId = 0;
            // Strict greater-than means a tie keeps the group met first.
            foreach (var kvp in itemId2WeaponsDic)
            {
                if (kvp.Value.Count > maxCount)
                {
                    maxCount = kvp.Value.Count;
                    itemId = kvp.Key;
                }
            }
            // No user gives (0, null), while a user with no weapons gives (0, empty list).
            return (maxCount, maxCount > 0 ? itemId2WeaponsDic[itemId] : new List<UserWeaponData>());
        }

        /// <summary>
        /// 玩家身上不同武器的数量
        /// </summary>
        public static int GetDiffWeaponCount(GameEntity entity)
        {
            if (!ApiBattle.GetUser(entity.creationIndex, out var user))
            {
                return 0;
            }

            // The set keeps each item id once, so its size is the number of distinct weapon kinds.
            HashSet<int> cache = new HashSet<int>();
            foreach (var weaponData in user.mWeaponDic.Values)
            {
                if (!cache.Contains(weaponData.mItemId))
                {
                    cache.Add(weaponData.mItemId);
                }
            }

            return cache.Count;
        }

        /// <summary>
        /// 获取台球室中装备数量
        /// </summary>
        public static int GetBattleEquipDriverCount(GameEntity entity)
        {
            int count = 0;
            // Always reads the battle dictionary and counts head, wrist and body entries, whatever
            // the battle flag is.
            var items = GetBattleItemInfos().Values;
            foreach (var info in items)
            {
                if (info.mEquipType == EquipType.Head || info.mEquipType == EquipType.Wrist || info.mEquipType == EquipType.Body)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// 台球室中最小品质的某件装备
        /// 但一件都没时，返回1（代码里使用这个）
        /// </summary>
        public static int GetEquipedMinQulity(int itemId)
        {
            // The search starts at 6, and the fallback flag is cleared only by a quality below it,
            // so qualities 3 and 5 give 3, while none found or only qualities of 6 or more give 1.
            int result = 6;
            bool noEquiped = true;
            var items = GetBattleItemInfos();
            foreach (var info in items.Values)
            {
                if (info.mItemId == itemId)
                {
                    if (info.mQuality < result)
                    {
                        result = info.mQuality;
                        noEquiped = false;
                    }
                }
            }
            return noEquiped ? 1 : result;
        }

        public static int GetShieldCount()
        {
            int count = 0;
            var items = GetBattleItemInfos();
            foreach (var info in items.Values)
            {
                // Counts battle-dictionary entries with this fixed item id.
                if (info.mItemId == 3006)
                {
                    count++;
                }
            }

            return count;
        }
        
        /// <summary>
        /// 台球室中最大品质的某件装备
        /// 默认为1（代码里使用这个）
        /// </summary>
        public static int GetEquipedMaxQulity(int itemId)
        {
            // Starts at 1, so no match or only lower qualities still return 1.
            int result = 1;
            var items = GetBattleItemInfos();
            foreach (var info in items.Values)
            {
                if (info.mItemId == itemId)
                {
                    if (info.mQuality > result)
                    {
                        result = info.mQuality;
                    }
                }
            }

            return result;
        }
        
        #endregion

        #region --- 货币 ---

        /// <summary>
        /// 获取玩家持有的货币数量
        /// </summary>
        public static float GetCurrency(ECurrencyType type)
        {
            // Reading a missing currency inserts 0 into the save.
            if (!Instance.mPlayerData.mCurrencyData.TryGetValue((int)type, out var count))
            {
                Instance.mPlayerData.mCurrencyData.Add((int)type, 0);
                return 0;
            }

            return count;
        }
        
        /// <summary>
        /// 玩家是否持有大于等于这么多
        /// </summary>
        public static bool HasEnoughCurrency(ECurrencyType type, float price)
        {
            return GetCurrency(type) >= price;
        }

        /// <summary>
        /// 增减玩家货币
        /// </summary>
        public static void ModCurrency(ECurrencyType type, float value)
        {
            int id = (int)type;
            if (!Instance.mPlayerData.mCurrencyData.ContainsKey(id))
            {
                Instance.mPlayerData.mCurrencyData.Add(id, 0);
            }
            
            // No lower bound is kept, so a large negative value can push the balance below zero;
            // use HasEnoughCurrency first when that matters.
            Instance.mPlayerData.mCurrencyData[id] += value;
            // The event carries the currency type, the change and the new balance.
            GameEvent.Send(MellenexEvtId.OnCrrencyChanged, type, value, Instance.mPlayerData.mCurrencyData[id]);

            // Battle coin changes also feed the battle records: ModCurrency(BattleCoin, -15) adds
            // 15 to cost_coin_num, and a change of 0 adds 0 to got_coin_num.
            if (type == ECurrencyType.BattleCoin)
            {
                if (value < 0)
                {
                    ModRecordDataBattle(ERecordId.cost_coin_num, Mathf.Abs(value));
                }
                else
                {
                    ModRecordDataBattle(ERecordId.got_coin_num, value);
                }
            }
        }
        
        /// <summary>
        /// 设置玩家货币数量
        /// </summary>
        public static void SetCurrency(ECurrencyType type, float count)
        {
            int id = (int)type;
            if (!Instance.mPlayerData.mCurrencyData.ContainsKey(id))
            {
                Instance.mPlayerData.mCurrencyData.Add(id, 0);
            }
            
            // The cast truncates, so 12.7 is stored as 12.
            Instance.mPlayerData.mCurrencyData[id] = (int)count;
            // The event reports a change of 0, not the difference from the old balance.
            GameEvent.Send(MellenexEvtId.OnCrrencyChanged, type, 0f, Instance.mPlayerData.mCurrencyData[id]);
        }
        
        #endregion

        #region 模块

        public void InitModel()
        {
            // Runs during Init, so every static accessor depends on this having loaded or created
            // a save.
            mPlayerData = MellenexFramework.Instance.mSaveSystem.Load("");

            // A missing save is replaced by a default one and written at once, so the next launch
            // loads it.
            if (mPlayerData == null)
            {
                // 默认存档
                CreateNewPlayerData();

                // 保存
                MellenexFramework.Instance.mSaveSystem.Save(mPlayerData);
            }
        }

        public void DisposeModel() { }
        #endregion

        #region --- 内部 ---

        private void CreateNewPlayerData()
        {
            // Inventories and starting weapons are added below; only inventory configs flagged
            // IsSave get stored grids.
            mPlayerData = new PlayerSave(10, "Player1", 10, 10);
            mPlayerData.mVersion = Version.GameVersion;
            if (ApiCfg.GetAllInventoryConfig(out var inventoryConfigs))
            {
                foreach (var config in inventoryConfigs.Values)
                {
                    if (config.IsSave)
                    {
                        var inventoryData = new InventoryData();
                        inventoryData.mId = config.Id;
                        inventoryData.mUsedCapacity = 0;
                        // A capacity of -1 in the config means the whole grid.
                        inventoryData.mCurCapacity = config.Capacity == -1 ? config.Height * config.Width : config.Capacity;
                        inventoryData.mGrids = new InventoryGridData[config.Height, config.Width];
                        for (int row = 0; row < config.Height; row++)
                        {
                            for (int col = 0; col < config.Width; col++)
                            {
                                // Cell indices run row by row, e.g. width 6, row 2, col 3 gives
                                // index 15.
                                inventoryData.mGrids[row, col] = new InventoryGridData
                                {
                                    mIndex = row * config.Width + col,
                                    mRow = row,
                                    mCol = col
                                };
                            }
                        }

                        mPlayerData.mInventoryData.Add(config.Id, inventoryData);
                    }
                }
            }

            // Starting weapons go through SendItemToPlayer, so each gets a new instance id and
            // lands in the dictionary chosen by the battle flag.
            if (ApiCfg.GetParamConfig(EParamName.start_weapon_list, out var paramConfig))
            {
                foreach (int weaponId in paramConfig.IntList)
                {
                    SendItemToPlayer(weaponId, 1, 0, 0);
                }
            }
        }
        #endregion
    }
}
