/*
 * Assigns entities to camps and answers friend-or-enemy questions with bit masks. Init gives each
 * ECamp value a single-bit mask and builds a CampAll mask that leaves out the neutral bit. It also
 * builds Entitas groups for the enemy, player and neutral camps, keyed by their bits. SetCamp
 * writes the flags that GetCampBit and GetCamp read back, and the IsFriendly/IsEnemy overloads
 * compare masks. Init needs BattleWorld's game context to exist first.
 */
using Mellenex.Game;
using GameBase;
using Entitas;
using System.Collections.Generic;
using System.Linq;
using System;
using Unity.Burst;

namespace Mellenex.Api
{
    public class ApiCamp : Singleton<ApiCamp>
    {
        protected Dictionary<ECamp, int> mCampBitMap;
        /// <summary>
        /// Keyed by camp bit, not by ECamp value. Only enemy, player and neutral have an entry.
        /// </summary>
        public Dictionary<int, IGroup<GameEntity>> mCampGroups { get; private set; }
        protected override void Init()
        {
            mCampBitMap = GenerateCampBitMap();
            mCampGroups = new Dictionary<int, IGroup<GameEntity>>(mCampBitMap.Count);
            // Each group holds live actors that have a position. Entities leave it when they gain
            // Death or Projectile.
            mCampGroups[mCampBitMap[ECamp.CampEnemy]] = BattleWorld.Instance.mGameContext.GetGroup(GameMatcher
               .AllOf(GameMatcher.CampEnemy, GameMatcher.Position, GameMatcher.Actor).NoneOf(GameMatcher.Death, GameMatcher.Projectile));
            mCampGroups[mCampBitMap[ECamp.CampPlayer]] = BattleWorld.Instance.mGameContext.GetGroup(GameMatcher
              .AllOf(GameMatcher.CampPlayer, GameMatcher.Position, GameMatcher.Actor).NoneOf(GameMatcher.Death, GameMatcher.Projectile));
            mCampGroups[mCampBitMap[ECamp.CampNeutral]] = BattleWorld.Instance.mGameContext.GetGroup(GameMatcher
              .AllOf(GameMatcher.CampNeutral, GameMatcher.Position, GameMatcher.Actor).NoneOf(GameMatcher.Death, GameMatcher.Projectile));
        }
        private Dictionary<ECamp, int> GenerateCampBitMap()
        {
            int sum = 0;
            // Both lists follow the same GetValues order, so index i pairs a camp with its own
            // value. Values must stay below 32, because C# masks an int shift count to five bits.
            var bitList = Enum.GetValues(typeof(ECamp)).Cast<int>().ToList();
            var campList = Enum.GetValues(typeof(ECamp)).Cast<ECamp>().ToList();
            Dictionary<ECamp, int> map = new Dictionary<ECamp, int>();
            for (int i = 0; i < bitList.Count; i++)
            {
                // Example: a camp whose value is 3 gets 1 << 3 = 8. CampAll also passes through
                // here, so its own bit lands in sum too.
                map.Add(campList[i], (1 << bitList[i]));
                sum |= (1 << bitList[i]);
            }
            // 所有阵营
            map[ECamp.CampAll] = sum & ~map[ECamp.CampNeutral];
            return map;
        }

        /// <summary>
        /// Sets only the flag that matches camp and clears the other three. CampAll clears all
        /// four.
        /// </summary>
        public static void SetCamp(GameEntity entity, ECamp camp)
        {
            entity.isCampPlayer = camp == ECamp.CampPlayer;
            entity.isCampEnemy = camp == ECamp.CampEnemy;
            entity.isCampNeutral = camp == ECamp.CampNeutral;
            entity.isCampItem = camp == ECamp.CampItem;
            //ViewEntity经常被换装池 换原状态 以后请记得此走换装模式流程
            if (entity.hasView)
            {
                entity.view.Value.SetCamp(camp);
            }
        }

        [BurstCompile]
        public static int GetCampBit(GameEntity entity)
        {
            // Checks player, then enemy, neutral and item. An entity without a flag gets 0, which
            // shares no bit with any mask.
            if (entity.isCampPlayer) return ApiCamp.Instance.mCampBitMap[ECamp.CampPlayer];
            if (entity.isCampEnemy) return ApiCamp.Instance.mCampBitMap[ECamp.CampEnemy];
            if (entity.isCampNeutral) return ApiCamp.Instance.mCampBitMap[ECamp.CampNeutral];
            if (entity.isCampItem) return ApiCamp.Instance.mCampBitMap[ECamp.CampItem];
            return 0;
        }

        public static ECamp GetCamp(GameEntity owner)
        {
            // Checks enemy before player, unlike GetCampBit. If no flag is set, the result is
            // CampAll.
            if (owner.isCampEnemy) return ECamp.CampEnemy;
            if (owner.isCampPlayer) return ECamp.CampPlayer;
            if (owner.isCampNeutral) return ECamp.CampNeutral;
            if (owner.isCampItem) return ECamp.CampItem;
            return ECamp.CampAll;
        }

        //获取敌方阵营位位运算值
        public static int GetEnemyCampBit(int camp)
        {
            // Example: for the player bit, the result is every non-neutral bit except the
            // player's. For 0, it is the whole CampAll mask.
            return Instance.mCampBitMap[ECamp.CampAll] & ~camp;
        }

        public static int GetEnemyCampBit(GameEntity entity)
        {
            return GetEnemyCampBit(GetCampBit(entity));
        }

        public static bool IsFriendly(GameEntity a, GameEntity b)
        {
            // Null is neither friendly nor enemy: both checks return false for it.
            if (a == null || b == null) return false;
            return IsFriendly(GetCampBit(a), GetCampBit(b));
        }

        // Check if a entity and a universial camp(ECamp.CampPlayer..etc) is friendly
        public static bool IsFriendly(GameEntity a, int b)
        {
            if (a == null) return false;
            return IsFriendly(GetCampBit(a), b);
        }

        // Check if two camps are friendly
        public static bool IsFriendly(int a, int b)
        {
            return (a & b) > 0;
        }

        public static bool IsEnemy(GameEntity a, GameEntity b)
        {
            if (a == null || b == null) return false;
            // The exact negation of the shared-bit test. Two camp-less entities, both with bit 0,
            // count as enemies.
            return (GetCampBit(a) & GetCampBit(b)) == 0;
        }

        public static bool IsEnemy(GameEntity a, int b)
        {
            if (a == null) return false;
            return (GetCampBit(a) & b) == 0;
        }

        public static bool IsEnemy(int a, int b) 
        {
            return (a & b) == 0;
        }



        public static IGroup<GameEntity> GetCampGroup(ECamp camp)
        {
            int campBit = Instance.mCampBitMap[camp];
            // CampItem and CampAll have no group, so they yield null, and GetCampCount then
            // returns 0.
            return Instance.mCampGroups.TryGetValue(campBit, out var group) ? group : null;
        }

        public static int GetCampCount(ECamp camp)
        {
            var group = GetCampGroup(camp);
            return group != null ? group.count : 0;
        }
    }
}
