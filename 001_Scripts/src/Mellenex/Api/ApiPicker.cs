/*
 * Picks game entities within a radius of a caster or of a given point, scanning only the camp
 * groups whose key IsFriendly accepts against a camp value, and skipping null, dead or fallen
 * entities, the caster itself and entries in the caster's hitlist. Matches go into a list taken
 * from the ApiSource pool, are ordered by DoTargetListCustomSort when there are at least two, and
 * are then cut to the first num entries. For Nearest ordering, the reference point is stored in
 * the static mSortTempCasterPosition just before sorting, and the comparer reads it from there.
 */
using GameBase;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mellenex.Api
{
    public partial class ApiPicker : Singleton<ApiPicker>
    {
        /// <summary>
        /// Created in Init, then cleared and set to null in Dispose, so it stays null until Init
        /// runs again.
        /// </summary>
        private static List<GameEntity> mEmptyResult;
        protected override void Init()
        {
            mEmptyResult = new List<GameEntity>();
        }
        public override void Dispose()
        {
            mEmptyResult.Clear();
            mEmptyResult = null;
        }

        private static string PickProfilerId = "PickInRange";
        private static string PickProfilerId_Pick = "PickInRange.Pick";
        private static string PickProfilerId_Sort = "PickInRange.Sort";
        public static List<GameEntity> PickInRangeFrom(GameEntity caster, Vector2 from, float range, int num, int camp,
            EPickSortMode sortMode = EPickSortMode.None, bool ignoreHitlist = false, List<int> filterList = null)
        {
            // Comparing squared distances avoids a square root; with range 3 the limit is 9, so an
            // entity at offset (2,2), squared length 8, is kept.
            float sqrDist = range * range;
            var entities = Singleton<ApiSource>.Instance.mList_GameEntity_Pool.Allocate();
            foreach (var kv in Singleton<ApiCamp>.Instance.mCampGroups)
            {
                // The camp argument decides which groups are scanned at all; the enemy helpers
                // pass the caster's enemy camp bit.
                if (!ApiCamp.IsFriendly(kv.Key, camp))
                {
                    continue;
                }
                var group = kv.Value;
                foreach (var entity in group.GetEntities())
                {
                    if (ApiWorld.EntityNull(entity) || entity.isDeath || entity.isFallDown)
                        continue;
                    var pos = ApiWorld.GetEntityPosition(entity);
                    if (Vector2.SqrMagnitude(from - pos) > sqrDist)
                        continue;
                    // If caster is null, every entity is skipped here and the result is empty.
                    if (entity == null || caster == null || entity.creationIndex == caster.creationIndex)
                        continue;
                    // Setting ignoreHitlist lets callers pick entities already in the caster's
                    // hitlist.
                    if (!ignoreHitlist && caster.hasHitlist && caster.hitlist.Value.Contains(entity.creationIndex))
                        continue;
                    if (filterList != null && filterList.Contains(entity.creationIndex))
                        continue;
                    entities.Add(entity);
                }
            }
            if (entities.Count > 1)
                DoTargetListCustomSort(caster, ref entities, sortMode, from);
            // Removes from the end back to index num, keeping the first num entries; with 5
            // matches and num 2, indexes 4, 3 and 2 are removed, and num 0 empties the list.
            for (int i = entities.Count - 1; i >= num; i--)
                entities.RemoveAt(i);
            return entities;
        }

        public static List<GameEntity> PickInRange(GameEntity caster, float range, int num, int camp,
            EPickSortMode sortMode = EPickSortMode.None)
        {
            var position = ApiWorld.GetEntityPosition(caster);
            float sqrDist = range * range;
            var entities = Singleton<ApiSource>.Instance.mList_GameEntity_Pool.Allocate();
            foreach (var kv in Singleton<ApiCamp>.Instance.mCampGroups)
            {
                if (!ApiCamp.IsFriendly(kv.Key, camp))
                {
                    continue;
                }
                var group = kv.Value;
                foreach (var entity in group.GetEntities())
                {
                    if (ApiWorld.EntityNull(entity) || entity.isDeath || entity.isFallDown)
                        continue;
                    var pos = ApiWorld.GetEntityPosition(entity);
                    if (Vector2.SqrMagnitude(position - pos) > sqrDist)
                        continue;
                    // Unlike PickInRangeFrom, caster is read here with no null check.
                    if (entity == null || entity.creationIndex == caster.creationIndex)
                        continue;
                    if (caster.hasHitlist && caster.hitlist.Value.Contains(entity.creationIndex))
                        continue;
                    entities.Add(entity);
                }
            }
            if (entities.Count > 1)
                DoTargetListCustomSort(caster, ref entities, sortMode);
            for (int i = entities.Count - 1; i >= num; i--)
                entities.RemoveAt(i);
            return entities;
        }
        private static void DoTargetListCustomSort(GameEntity caster, ref List<GameEntity> results,
            EPickSortMode sortMode, Vector2? casterPos = null)
        {
            // Modes not matched below, such as None, keep the gathering order: camp group order,
            // then each group's entity order.
            if (sortMode == EPickSortMode.Nearest)
            {
                // PickInRangeFrom passes its from point, so Nearest is measured from that point
                // rather than from the caster.
                mSortTempCasterPosition = casterPos ?? ApiWorld.GetEntityPosition(caster);
                results.Sort(_SortByDistanceNearest);
            }
            else if (sortMode == EPickSortMode.HpHigher)
                results.Sort(_SortByHpHigher);
            else if (sortMode == EPickSortMode.HpLower)
                results.Sort(_SortByHPLower);
            else if (sortMode == EPickSortMode.Level)
                results.Sort(_SortByLevel);
            else if (sortMode == EPickSortMode.Random)
                results.Sort(_SortByRandom);
        }
        public static List<GameEntity> PickEnemyInRange(GameEntity caster, float range, int num,
            EPickSortMode sortMode = EPickSortMode.Nearest)
        {
            // Defaults to Nearest, so the num closest enemies are returned.
            return PickInRange(caster, range, num, ApiCamp.GetEnemyCampBit(caster), sortMode);
        }

        public static List<GameEntity> PickEnemyInRangeFrom(GameEntity caster, Vector2 from, float range, int num,
            EPickSortMode sortMode = EPickSortMode.Nearest)
        {
            return PickInRangeFrom(caster, from, range, num, ApiCamp.GetEnemyCampBit(caster), sortMode);
        }

        /// <summary>
        /// Holds the reference point for _SortByDistanceNearest; it must be set before Sort runs,
        /// because the comparer takes no position argument.
        /// </summary>
        static Vector2 mSortTempCasterPosition;

        protected static int _SortByDistanceNearest(GameEntity a, GameEntity b)
        {
            // Uses full distances; ties compare as 0, so their order after Sort is not fixed.
            return Vector2.Distance(ApiWorld.GetEntityPosition(a), mSortTempCasterPosition)
                .CompareTo(Vector2.Distance(ApiWorld.GetEntityPosition(b), mSortTempCasterPosition));
        }
    }


}
