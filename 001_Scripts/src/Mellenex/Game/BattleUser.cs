/*
 * Holds one entity's battle data: its actions keyed by a fresh oid, indexes from skill id and buff
 * id to that oid, and one buff id per buff group. It also holds equipped weapons keyed by the
 * weapon's creationIndex. Removing a skill or buff clears its index and then recycles the action
 * through ApiSource. Dispose disposes every action and clears all maps.
 */
using System.Collections.Generic;
using Mellenex.Api;
using Mellenex.Data;

namespace Mellenex.Game
{
    // 一个实体的战斗数据：身上的行为（技能、buff、武器脚本）与装备的武器
    public class BattleUser
    {
        public GameEntity mOwner;
        public Dictionary<int, UserWeaponData> mWeaponDic = new Dictionary<int, UserWeaponData>();    // 键为武器实体 creationIndex

        private readonly Dictionary<int, BattleActionBase> mActions = new Dictionary<int, BattleActionBase>();    // oid -> 行为
        private readonly Dictionary<int, int> mSkills = new Dictionary<int, int>();     // skillId -> oid
        private readonly Dictionary<int, int> mBuffs = new Dictionary<int, int>();      // buffId -> oid
        private readonly Dictionary<int, int> mGroups = new Dictionary<int, int>();     // buff 组 -> buffId

        public BattleUser(GameEntity owner)
        {
            mOwner = owner;
        }

        public void AddAction(BattleActionBase action)
        {
            // Any oid already on the action is overwritten, so callers read mOid after this call
            // to index the action.
            action.mOid = ApiWorld.GetOid();
            mActions[action.mOid] = action;
        }

        public void RemoveAction(int oid)
        {
            if (mActions.Remove(oid, out var action))
            {
                ApiSource.RecycleBattleAction(action);
            }
        }

        public void AddSkill(int skillId, int oid)
        {
            // Only records the index; RemoveSkill later removes the action under this oid, so it
            // should be one added with AddAction.
            mSkills[skillId] = oid;
        }

        public void RemoveSkill(int skillId)
        {
            if (mSkills.Remove(skillId, out var oid))
            {
                RemoveAction(oid);
            }
        }

        public bool HasSkill(int skillId)
        {
            return mSkills.ContainsKey(skillId);
        }

        public BattleActionBase GetBuff(int buffId)
        {
            // Returns null when either the buff index or the action it points to is missing.
            return mBuffs.TryGetValue(buffId, out var oid) && mActions.TryGetValue(oid, out var action) ? action : null;
        }

        // 组 0 表示不分组
        public BattleActionBase GetGroupBuff(int group)
        {
            return group > 0 && mGroups.TryGetValue(group, out var buffId) ? GetBuff(buffId) : null;
        }

        public void AddBuffIndex(int buffId, int oid, int group)
        {
            mBuffs[buffId] = oid;
            if (group > 0)
            {
                // A new buff in the same group overwrites the stored buff id, while the earlier
                // buff stays indexed under its own id.
                mGroups[group] = buffId;
            }
        }

        public void RemoveBuff(int buffId)
        {
            var action = GetBuff(buffId);
            if (action == null)
            {
                return;
            }
            mBuffs.Remove(buffId);
            // Only the single matching group entry is removed, and the loop stops right after,
            // before the dictionary is read again.
            foreach (var kv in mGroups)
            {
                if (kv.Value == buffId)
                {
                    mGroups.Remove(kv.Key);
                    break;
                }
            }
            (action as BattleActionBuff)?.Remove();
            // The buff's Remove hooks run before the action is taken out of mActions and recycled.
            RemoveAction(action.mOid);
        }

        public bool HasBuff(int buffId)
        {
            return mBuffs.ContainsKey(buffId);
        }

        public void AddWeapon(GameEntity weapon, ItemInfo itemInfo, int instanceId, int itemId)
        {
            mWeaponDic[weapon.creationIndex] = new UserWeaponData
            {
                mEntity = weapon, mItemInfo = itemInfo, mInstanceId = instanceId, mItemId = itemId,
            };
        }

        public void Dispose()
        {
            // The values are copied first so the loop does not walk mActions directly while
            // actions are disposed. Actions here are disposed, not recycled to the pool.
            foreach (var action in new List<BattleActionBase>(mActions.Values))
            {
                action.Dispose();
            }
            mActions.Clear();
            mSkills.Clear();
            mBuffs.Clear();
            mGroups.Clear();
            mWeaponDic.Clear();
        }
    }
}
