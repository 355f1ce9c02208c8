/*
 * Builds one weighted sampler per random-pool id from the random config table when the singleton
 * initialises, then serves draws from a pool chosen by id. Each sampler holds value/weight pairs
 * and returns one value per draw. GetRandomItemInfo treats each drawn value as an item config id
 * and turns it into a fresh ItemInfo. GetRandomValue returns the drawn ints as they are.
 */
using System;
using System.Collections.Generic;
using Mellenex.Data;
using Mellenex.Game;
using GameBase;
using GameConfig;
using TEngine;

namespace Mellenex.Api
{
    public class ApiRandom : Singleton<ApiRandom>
    {
        /// <summary>
        /// Pool id to sampler; filled once in Init from the config and only read after that.
        /// </summary>
        private Dictionary<int, AliasRandomPack> mAliasRandomDict;

        protected override void Init()
        {
            ApiCfg.GetRdmAllConfig(out var rdmAllConfig);
            // Presized to the number of config entries, since each entry yields exactly one pack.
            mAliasRandomDict = new Dictionary<int, AliasRandomPack>(rdmAllConfig.Count);
            foreach (var kvPair in rdmAllConfig)
            {
                var list = new List<AliasRandomUnit>();
                foreach (RandomUnit item in kvPair.Value.Pack)
                {
                    // The unit's Value is what a draw returns, and its Weight sets its chance
                    // relative to the other units in the same pack.
                    list.Add(new AliasRandomUnit(item.Value, item.Weight));
                }
                var pack = new AliasRandomPack(list);
                mAliasRandomDict.Add(kvPair.Key, pack);
            }
        }

        public override void Dispose()
        {
            
        }

        public static List<ItemInfo> GetRandomItemInfo(int count, int rdmPool, float discount = 0f)
        {
            // An unknown pool id returns null here, so callers must null-check; GetRandomValue
            // instead logs and returns an empty list.
            if (!Singleton<ApiRandom>.Instance.mAliasRandomDict.TryGetValue(rdmPool, out var rand))
            {
                return null;
            }

            var rst = new List<ItemInfo>();
            // A count of zero or less skips the loop and returns an empty list.
            for (var i = 0; i < count; i++)
            {
                //按权重抽取物品
                ApiCfg.GetItemConfig(rand.Get(), out var config);
                // Every draw becomes its own ItemInfo with count 1, so drawing the same item twice
                // gives two entries with different instance ids, not one entry with count 2.
                var data = new ItemInfo(config);
                data.mInstanceId = ApiPlayer.NewInstanceId();
                data.mCount = 1;
                // The timestamp is DateTime.UtcNow ticks, taken from ApiTime.GetCurrentTimeStamp.
                data.mModifedTime = ApiTime.GetCurrentTimeStamp();
                data.mDiscount = discount;
                rst.Add(data);
            }

            return rst;
        }

        public static List<int> GetRandomValue(int count, int rdmPool)
        {
            var rst = new List<int>(count);
            if (!Singleton<ApiRandom>.Instance.mAliasRandomDict.TryGetValue(rdmPool, out var rand))
            {
                // The list is still returned with capacity count but stays empty.
                Log.Error($"随机池id {rdmPool} 不存在");
                return rst;
            }

            for (var i = 0; i < count; i++)
            {
                var value = rand.Get();
                rst.Add(value);
            }

            return rst;
        }
    }
}
