/*
 * Exposes the generated config tables through static lookups and builds data derived from them.
 * Each Get…Config method reads a table's DataMap through a property that goes to
 * ConfigSystem.Instance.Tables on every access. It reports a missing key through CheckDataNullTip
 * and returns whether a row was found. Init parses the quality and damage-type colour lists from
 * param rows into dictionaries that the colour getters read, and Dispose empties them. The
 * remaining methods combine rows: they cache item matrix shapes per id, scale prices and weapon
 * attack by quality, pick perks by quality, and apply or revert a perk on an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Mellenex.Data;
using Mellenex.Game;
using GameBase;
using UnityEngine;
using TEngine;
using GameConfig;
using GameConfig.item;


namespace Mellenex.Api
{
    public class ApiCfg : Singleton<ApiCfg>
    {
        /// <summary>
        /// Format string for CheckDataNullTip: {0} receives the table name and {1} the key.
        /// </summary>
        const string mConfigDataNullTip = "获取配置数据失败 cfg:{0} key:{1}";
        /// <summary>
        /// Fallback matrix for items that have no matrix of their own. It is built once in the
        /// static constructor.
        /// </summary>
        public static ItemMatrixInfo mDefaultMatrix;

        /// <summary>
        /// Filled lazily by GetItemMatrixInfo. Entries are only dropped by Dispose.
        /// </summary>
        Dictionary<int, ItemMatrixInfo> mItemMatrixInfoDict;

        /// <summary>
        /// Keyed from 1: quality n maps to the nth string of the quality_color_list param row.
        /// mQualityColorHtmlDict keeps the raw strings under the same keys.
        /// </summary>
        Dictionary<int, Color> mQualityColorDict;

        Dictionary<int, string> mQualityColorHtmlDict;

        /// <summary>
        /// Keyed from 0: damage type n maps to the nth string of dmg_type_color_list.
        /// </summary>
        Dictionary<int, string> mDamageTypeHtmlColorDict;

        /// <summary>
        /// Taken from IntVal of quality_color_list. CheckCraft refuses any craft whose quality is
        /// at or above this value.
        /// </summary>
        public int mQualityMax{ get; private set; }

        static ApiCfg()
        {
            // Builds a matrix with one row and one cell, whose only node is marked Selected.
            List<List<byte>> defaultMatrixDataList = new List<List<byte>>(1);
            defaultMatrixDataList.Add(new List<byte> { (byte)EItemMatrixFloorNodeState.Selected });
            mDefaultMatrix = new ItemMatrixInfo(defaultMatrixDataList);
        }

        protected override void Init()
        {
            mItemMatrixInfoDict = new Dictionary<int, ItemMatrixInfo>();
            mQualityColorDict = new Dictionary<int, Color>();

            ParamCfg qualityColorConfig;
            GetParamConfig(EParamName.quality_color_list, out qualityColorConfig);
            mQualityMax = qualityColorConfig.IntVal;
            // IntVal only sets the capacity here. The number of entries follows the length of
            // StrList.
            mQualityColorDict = new Dictionary<int, Color>(mQualityMax);
            mQualityColorHtmlDict = new Dictionary<int, string>(mQualityMax);
            int quality = 0;

            foreach (var color in qualityColorConfig.StrList)
            {
                // The counter is incremented before the add, so the first string becomes quality
                // 1. The parse result is ignored, so an unparsable string still gets an entry
                // holding whatever colour the out parameter received.
                quality++;
                Color parseColor;
                ColorUtility.TryParseHtmlString(color, out parseColor);
                mQualityColorDict.Add(quality, parseColor);
                mQualityColorHtmlDict.Add(quality, color);
            }

            mDamageTypeHtmlColorDict = new Dictionary<int, string>();
            ParamCfg damageTypeColorConfig;
            GetParamConfig(EParamName.dmg_type_color_list, out damageTypeColorConfig);
            // Damage types start at 0, so here the counter moves after each add.
            quality = 0;
            foreach (var color in damageTypeColorConfig.StrList)
            {
                mDamageTypeHtmlColorDict.Add(quality, color);
                quality++;
            }
            ParamCfg HpRecoverParamCfg;
            GetParamConfig(EParamName.hp_recover_color, out HpRecoverParamCfg);
            // Every run of Init rewrites this shared value, including the runs triggered by the
            // colour getters.
            DataManager.mHpRecoverColor = HpRecoverParamCfg.StringVal;
        }

        /// <summary>
        /// Until Init runs again, only GetDamageTypeColorHtml checks these dictionaries for null.
        /// </summary>
        public override void Dispose()
        {
            mItemMatrixInfoDict.Clear();
            mQualityColorDict.Clear();
            mQualityColorHtmlDict.Clear();
            mDamageTypeHtmlColorDict.Clear();
            mItemMatrixInfoDict = null;
            mQualityColorDict = null;
            mQualityColorHtmlDict = null;
            mDamageTypeHtmlColorDict = null;
        }

        /// <summary>
        /// Only logs. Each caller still acts on the null result itself.
        /// </summary>
        public static void CheckDataNullTip(bool isNull, string cfg, string key)
        {
            if (isNull)
            {
                Log.Error(mConfigDataNullTip, cfg, key);
            }
        }

        #region 通用获取表格

        /// <summary>
        /// Each of these properties is expression-bodied, so every access reads
        /// ConfigSystem.Instance.Tables again and this class caches no table.
        /// </summary>
        GameConfig.buffCnf.TbBuff TbBuff =>
            ConfigSystem.Instance.Tables.TbBuff;

        GameConfig.sys.TbAttr TbAttr =>
            ConfigSystem.Instance.Tables.TbAttr;

        GameConfig.actor.TbActor TbActor =>
            ConfigSystem.Instance.Tables.TbActor;
        GameConfig.item.TbEquip TbEquip =>
            ConfigSystem.Instance.Tables.TbEquip;

        GameConfig.orbit.TbOrbit TbOrbit =>
            ConfigSystem.Instance.Tables.TbOrbit;

        GameConfig.nodes.TbNodes TbNodes =>
            ConfigSystem.Instance.Tables.TbNodes;

        GameConfig.emit.TbEmit TbEmit =>
            ConfigSystem.Instance.Tables.TbEmit;

        GameConfig.skillCnf.TbSkill TbSkill =>
            ConfigSystem.Instance.Tables.TbSkill;

        GameConfig.uicfg.TbUicfgMain TbUicfgMain =>
            ConfigSystem.Instance.Tables.TbUicfgMain;

        GameConfig.inventory.TbInventory TbInventory =>
            ConfigSystem.Instance.Tables.TbInventory;

        GameConfig.param.TbParamCfg tbParamCfg =>
            ConfigSystem.Instance.Tables.TbParamCfg;

        GameConfig.item.TbItem tbItem =>
            ConfigSystem.Instance.Tables.TbItem;


        GameConfig.perk.TbPerk tbPerk =>
            ConfigSystem.Instance.Tables.TbPerk;
        GameConfig.rdm.TbRdm tbRdm =>
           ConfigSystem.Instance.Tables.TbRdm;

        GameConfig.battle.TbChapter TbChapter =>
        ConfigSystem.Instance.Tables.TbChapter;

        GameConfig.battle.TbStage TbStage =>
        ConfigSystem.Instance.Tables.TbStage;

        GameConfig.battle.TbLevelUp TbLevelUp =>
        ConfigSystem.Instance.Tables.TbLevelUp;

        #endregion

        #region 配置表格类

        /// <summary>
        /// 通过配置表获取Buff的配置静态数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool GetBuffConfig(int id, out GameConfig.BuffCnf data)
        {
            // TryGetValue leaves data at its default when the id is absent. The null test then
            // triggers the log and sets the return value. Every lookup below follows this pattern.
            Instance.TbBuff.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbBuff", Convert.ToString(id));
            return data != null;
        }

        /// <summary>
        /// 通过配置表获取AttrCfg表格数据
        /// </summary>
        public static bool GetAttrConfig(int id, out GameConfig.Attr data)
        {
            Instance.TbAttr.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbAttr", Convert.ToString(id));
            return data != null;
        }

        /// <summary>
        /// 通过配置表获取Actor表格数据
        /// </summary>
        public static bool GetActorConfig(int id, out GameConfig.Actor data)
        {
            Instance.TbActor.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbActor", Convert.ToString(id));
            return data != null;
        }

        /// <summary>
        /// 通过配置表获取Equip表格的数据。
        /// </summary>
        public static bool GetEquipConfig(int id, out GameConfig.Equip data)
        {
            Instance.TbEquip.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbEquip", Convert.ToString(id));
            return data != null;
        }

        /// <summary>
        /// Orbit and node rows are keyed by string rather than int.
        /// </summary>
        public static bool GetOrbitConfig(string key, out GameConfig.OrbitCnf data)
        {
            Instance.TbOrbit.DataMap.TryGetValue(key, out data);
            CheckDataNullTip(data == null, "TbOrbit", Convert.ToString(key));
            return data != null;
        }

        /// <summary>
        /// Returns the whole table object for callers that need to iterate over it.
        /// </summary>
        public static GameConfig.nodes.TbNodes GetAllNodesConfig()
        {
            return Instance.TbNodes;
        }

        public static bool GetNodeConfig(string key, out GameConfig.Nodes data)
        {
            Instance.TbNodes.DataMap.TryGetValue(key, out data);
            CheckDataNullTip(data == null, "TbNodes", Convert.ToString(key));
            return data != null;
        }

        public static bool GetEmitConfig(int id, out Emit data)
        {
            Instance.TbEmit.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbEmit", Convert.ToString(id));
            return data != null;
        }

        public static bool GetSkillConfig(int id, out SkillCnf data)
        {
            Instance.TbSkill.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbSkill", Convert.ToString(id));
            return data != null;
        }

        public static bool GetUicfgMainConfig(int id, out UicfgMain data)
        {
            Instance.TbUicfgMain.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbUicfgMain", Convert.ToString(id));
            return data != null;
        }

        public static bool GetInventoryConfig(int id, out Inventory data)
        {
            Instance.TbInventory.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbUicfgInventory", Convert.ToString(id));
            return data != null;
        }

        public static bool GetAllInventoryConfig(out Dictionary<int, Inventory> dataList)
        {
            // Returns DataMap as it is, without logging. The result is false only when DataMap is
            // null.
            dataList = Instance.TbInventory.DataMap;
            return dataList != null;
        }

        /// <summary>
        /// Keyed by string; callers in this class pass EParamName members.
        /// </summary>
        public static bool GetParamConfig(string id, out ParamCfg data)
        {
            Instance.tbParamCfg.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbParamCfg", Convert.ToString(id));
            return data != null;
        }

        public static bool GetItemConfig(int id, out Item data)
        {
            Instance.tbItem.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbItem", Convert.ToString(id));
            return data != null;
        }
        
        public static bool GetPerkConfig(int id, out Perk data)
        {
            Instance.tbPerk.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbPerk", Convert.ToString(id));
            return data != null;
        }
        public static bool GetRdmConfig(int id, out Rdm data)
        {
            Instance.tbRdm.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbRdm", Convert.ToString(id));
            return data != null;
        }
        public static bool GetRdmAllConfig(out Dictionary<int, Rdm> dataList)
        {
            dataList = Instance.tbRdm.DataMap;
            return dataList != null;
        }
        public static bool GetChapterConfig(int id, out BtChapter data)
        {
            Instance.TbChapter.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbChapter", Convert.ToString(id));
            return data != null;
        }
        public static bool GetLevelConfig(int id, out BtStage data)
        {
            Instance.TbStage.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbStage", Convert.ToString(id));
            return data != null;
        }
        public static bool GetLevelUpConfig(int id, out BtLevelUp data)
        {
            Instance.TbLevelUp.DataMap.TryGetValue(id, out data);
            CheckDataNullTip(data == null, "TbLevelUp", Convert.ToString(id));
            return data != null;
        }
        public static bool GetLevelAllConfig(out Dictionary<int, BtLevelUp> dataList)
        {
            dataList = Instance.TbLevelUp.DataMap;
            return dataList != null;
        }

        #endregion

        #region 复合数据构造

        public static bool GetActorFallDownTime(int id, out float time)
        {
            time = 0;
            // Id 0 returns false before any lookup, so no missing-row error is logged for it.
            // Negative ids are still looked up.
            if (id == 0) return false;
            if (GetActorConfig(id, out var actorCfg))
            {
                time = actorCfg.DownTime;
                return true;
            }

            time = 0;
            return false;
        }

        public static bool GetActorType(int id, out GameConfig.actor.ActorType type)
        {
            type = default;
            // Unlike GetActorFallDownTime, this also rejects negative ids before the lookup.
            if (id <= 0) return false;
            if (GetActorConfig(id, out var actorCfg))
            {
                type = actorCfg.ActorType;
                return true;
            }

            return false;
        }

        public static bool GetItemMatrixInfo(int id, out ItemMatrixInfo matrixInfo)
        {
            // A cache hit returns true even when the cached value is the default matrix stored for
            // a missing or non-equip id.
            if (Instance.mItemMatrixInfoDict.TryGetValue(id, out var cachedMatrixInfo))
            {
                matrixInfo = cachedMatrixInfo;
                return true;
            }
            Instance.tbItem.DataMap.TryGetValue(id, out var itemCfg);
            CheckDataNullTip(itemCfg == null, "TbItem", Convert.ToString(id));
            // Only equip items get their own matrix. Every other case falls through to the
            // default, including an unknown id.
            if (itemCfg != null && itemCfg.ItemType == ItemType.Equip)
            {
                // A missing equip row returns the default without caching it, so the next call
                // looks it up and logs again.
                if (!GetEquipConfig(id, out var equipCfg))
                {
                    matrixInfo = mDefaultMatrix;
                    return false;
                }
                // Cached even when Matrix is null. The false return for that case is only seen on
                // this first call.
                matrixInfo = new ItemMatrixInfo(equipCfg.Matrix);
                Instance.mItemMatrixInfoDict.Add(id, matrixInfo);
                return equipCfg.Matrix != null;
            }
            matrixInfo = mDefaultMatrix;
            Instance.mItemMatrixInfoDict.Add(id, matrixInfo);
            return itemCfg != null;
        }

        public static bool CheckCraft(ItemInfo from, ItemInfo to)
        {
            // Allows a craft only between two different instances of the same item at equal
            // quality. Example: with mQualityMax 4, two quality-2 copies pass, two quality-4
            // copies fail, and a target in the shop inventory always fails.
            if (from.mQuality != to.mQuality)
                return false;
            if (from.mItemId != to.mItemId)
                return false;
            if (from.mQuality >= Instance.mQualityMax)
                return false;
            if (to.mInventoryType == EInventoryType.Shop)
                return false;
            if (from.mInstanceId == to.mInstanceId)
                return false;
            return true;
        }

        public static float GetItemPrice(int itemId, int quality, int wave = -1, float discount = 0f)
        {
            if (!GetItemConfig(itemId, out var cfg))
                return 0;
            // A zero base price stays 0, whatever the wave or quality.
            if (cfg.Price == 0)
                return 0;
            // A negative wave means the current wave from DataManager.
            float curWave = wave < 0 ? DataManager.mCurWave : wave;
            // Example: price 10, quality 3, wave 5 and discount 0.25 give (10 * 4 + 5 * 3) * 0.75
            // = 41.25, rounded up to 42. Each quality step doubles the base part, and every wave
            // adds the quality once more.
            return Mathf.CeilToInt((cfg.Price * Mathf.Pow(2, quality - 1) + curWave * quality) * (1 - discount));
        }

        public static float GetWeaponAtk(int itemId, int quality)
        {
            if (!GetItemConfig(itemId, out var itemCfg))
                return 0;
            // Only items of equip type Weapon get past these checks; anything else returns 0.
            if (itemCfg.ItemType != ItemType.Equip)
                return 0;
            if (itemCfg.EquipType != EquipType.Weapon)
                return 0;
            if (!GetEquipConfig(itemId, out var weaponCfg))
                return 0;
            if (weaponCfg.AtkBase == 0)
                return 0;
            // Doubles with each quality step: AtkBase 12 at quality 3 gives 12 * 4 = 48, and
            // quality 1 returns AtkBase itself.
            return weaponCfg.AtkBase * Mathf.Pow(2, (quality - 1));
        }


        //从小到大排序
        //eg:道具Perks列表：40021 40041 40061
        //ps:道具id=40001时候 list:40001(空) 40021 40041 40061
        //简述def模式：一开始拿道具 词条是空的，装备升1级的时候触发 40021 往后同，装备算效果看最高级词条
        //每增加一个精细就会把前一个词条保留算附加效果，攻击affect那种属性加成到30%上限，那每增加一个词条就会有效益递减削弱
        //简述add模式：一开始拿道具 词条是空的，装备升1级的时候触发 拿到40021这个词条期间 可一直获得效果 直到道具升2级拿到下一个词条，往后同
        public static bool GetItemPerksByLevel(int itemId, int quality, out List<Perk> perkList)
        {
            // perkList is never null, even when the method fails.
            perkList = new List<Perk>();
            if (!GetEquipConfig(itemId, out var equipCfg))
            {
                return false;
            }

            // def mode collects every perk up to the current quality; any other mode returns only
            // the perk for the current quality. Example with Perks [40021, 40041, 40061] and
            // quality 2: def yields 40021 and 40041, any other mode only 40041.
            if (equipCfg.PerkEffectMode == GameConfig.perk.PerkEffectMode.def)
            {
                for (int i = 0; i < quality; i++)
                {
                    // A quality beyond the list stops at its end.
                    if (i >= equipCfg.Perks.Count)
                        break;
                    // A missing perk row is skipped after GetPerkConfig logs it, and the loop
                    // carries on.
                    if (GetPerkConfig(equipCfg.Perks[i], out var perk))
                    {
                        perkList.Add(perk);
                    }
                }
            }
            else
            {
                // Expects quality of at least 1, since quality 1 reads index 0. Past the end of
                // the list the result is true with an empty list, while a missing perk row returns
                // false.
                int lvl = quality - 1;
                if (lvl >= equipCfg.Perks.Count)
                    return true;
                if (GetPerkConfig(equipCfg.Perks[lvl], out var perk2))
                {
                    perkList.Add(perk2);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Same selection as GetItemPerksByLevel, driven by PlayerPerks and PlayerPerkEffectMode
        /// instead.
        /// </summary>
        public static bool GetItemPlayerPerksByLevel(int itemId, int quality, out List<Perk> perkList)
        {
            perkList = new List<Perk>();
            if (!GetEquipConfig(itemId, out var equipCfg))
            {
                return false;
            }

            if (equipCfg.PlayerPerkEffectMode == GameConfig.perk.PerkEffectMode.def)
            {
                for (int i = 0; i < quality; i++)
                {
                    if (i >= equipCfg.PlayerPerks.Count)
                        break;
                    if (GetPerkConfig(equipCfg.PlayerPerks[i], out var perk))
                    {
                        perkList.Add(perk);
                    }
                }
            }
            else
            {
                int lvl = quality - 1;
                if (lvl >= equipCfg.PlayerPerks.Count)
                    return true;
                if (GetPerkConfig(equipCfg.PlayerPerks[lvl], out var perk2))
                {
                    perkList.Add(perk2);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }




        // 词条的应用逻辑 区分一个能不能a Pvp
        public static bool ApplyPerk(Perk perk, GameEntity entity)
        {
            if (entity == null || perk == null)
                return false;

            // 增改
            for (int i = 0; i < perk.AttrName.Count; i++)
            {
                // AttrName and Value are parallel lists. The i-th name is mapped to an attribute
                // id through EGameAttrId._map and modified by the i-th value.
                ApiAttr.ModAttr(entity, GameConfig.EGameAttrId._map[perk.AttrName[i]], perk.Value[i]);
            }
            // 添加技能
            for (int i = 0; i < perk.Skills.Count; i++)
            {
                // Each listed skill is added to the entity.
                ApiSkill.AddSkill(entity, perk.Skills[i]);
            }

            Log.Info($"词条生效 {perk.GetDesc()}, {entity.creationIndex}");
            return true;
        }

        // 词条回退逻辑 回退 词条应用的 属性和技能
        public static bool RevertPerk(Perk perk, GameEntity entity)
        {
            if (entity == null || perk == null)
                return false;

            // 增改
            for (int i = 0; i < perk.AttrName.Count; i++)
            {
                // Passes the negated values and removes the same skills, mirroring ApplyPerk call
                // for call.
                ApiAttr.ModAttr(entity, GameConfig.EGameAttrId._map[perk.AttrName[i]], -perk.Value[i]);
            }
            // 移除
            for (int i = 0; i < perk.Skills.Count; i++)
            {
                ApiSkill.RemoveSkill(entity, perk.Skills[i]);
            }

            Log.Info($"词条效果回退 {perk.GetDesc()}, {entity.creationIndex}");
            return true;
        }

        public static string GetAttrDesc(int attrId, float value = 0)
        {
            if (!GetAttrConfig(attrId, out var attrCfg))
            {
                return "*attr_desc_error*";
            }

            // A value of 0 returns just the description, with no sign.
            if (value == 0)
            {
                return attrCfg.Desc;
            }

            float absValue = Mathf.Abs(value);
            // Percent attributes hold fractions. Example: -0.123 gives Desc-12%, while a flat 3.5
            // gives Desc+3.5.
            string valueDesc = attrCfg.IsPercent ? $"{Mathf.Round(absValue * 100f)}%" : absValue.ToString();
            return attrCfg.Desc + (value >= 0 ? "+" : "-") + valueDesc;
        }

        public static string GetSkillDesc(int skillId)
        {
            if (GetSkillConfig(skillId, out var SkillCnf))
            {
                return SkillCnf.Desc;
            }

            return "*skill_desc_error*";
        }

        public static float GetNormalDiscount()
        {
            // Each discount getter returns the FloatVal of its param row. In GetItemPrice a
            // discount of 0.2 multiplies the price by 0.8.
            ApiCfg.GetParamConfig(EParamName.discount_rate, out ParamCfg paramCfg);
            return paramCfg.FloatVal;
        }

        public static float GetBossDiscount()
        {
            ApiCfg.GetParamConfig(EParamName.boss_discount_rate, out ParamCfg paramCfg);
            return paramCfg.FloatVal;
        }

        public static float GetSaleDiscount()
        {
            ApiCfg.GetParamConfig(EParamName.sale_discount_rate, out ParamCfg paramCfg);
            return paramCfg.FloatVal;
        }

        public static void GetQualityColor(int quality, out Color color)
        {
            // On a miss this re-runs Init, which rebuilds every colour dictionary and rewrites
            // DataManager.mHpRecoverColor. It then returns white without retrying the lookup.
            // Quality 0, or any quality above the list length, misses every time.
            if (!Instance.mQualityColorDict.TryGetValue(quality, out color))
            {
                Instance.Init();
                color = Color.white;
            }
        }

        public static void GetQualityColorHtml(int quality, out string htmlColor)
        {
            if (!Instance.mQualityColorHtmlDict.TryGetValue(quality, out htmlColor))
            {
                // Handles a miss the same way as GetQualityColor, returning white as an HTML
                // string.
                Instance.Init();
                htmlColor = "#FFFFFF";
            }
        }

        public static void GetDamageTypeColor(int damageType, out Color color)
        {
            color = Color.white;
            // Parses the stored string on every call. An unknown type or an unparsable string
            // gives white.
            if (Instance.mDamageTypeHtmlColorDict.TryGetValue(damageType, out var htmlColor))
                color = ColorUtility.TryParseHtmlString(htmlColor, out color) ? color : Color.white;
        }

        public static void GetDamageTypeColorHtml(int damageType, out string htmlColor)
        {
            htmlColor = "#FFFFFF";
            // A nulled dictionary returns white without logging. An unknown damage type logs an
            // error and also returns white.
            if (Instance.mDamageTypeHtmlColorDict != null)
            {
                if (!Instance.mDamageTypeHtmlColorDict.TryGetValue(damageType, out htmlColor))
                {
                    Log.Error("伤害类型颜色错误 damageType:{0}", damageType);
                    htmlColor = "#FFFFFF";
                }
            }
        }

        #endregion
    }
}
