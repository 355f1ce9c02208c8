/*
 * Adds, refreshes, queries and removes buffs; each buff is a battle action attached to the
 * target's BattleUser through ApiBattle. AddBuff reads the buff config and settles group
 * conflicts. It then either creates a new action from the config's script and initialises its
 * attributes, or updates an existing one by the config's duration and layer rules, and finally
 * raises OnAddBuff for the target. RemoveBuff takes layers off and drops the buff from the user
 * when none remain.
 */
using GameConfig;
using buffCnf = GameConfig.buffCnf;
using System;
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public class ApiBuff : GameBase.Singleton<ApiBuff>
    {
        protected override void Init()
        {
        }

        public override void Dispose()
        {
        }
 
        /// <summary>
        /// A layerCount or duration of 0 means use the config value, and a duration of -1 marks the
        /// buff infinite. Returns false when the target is not alive, the config is missing or has
        /// no script, a higher-priority buff of the same group is active, or the action cannot be
        /// created.
        /// </summary>
        public static bool AddBuff(GameEntity target, GameEntity caster, int buffId,
            float layerCount = 0, float duration = 0)
        {
            if (ApiWorld.IsEntityAlive(target) == false)
                return false;

            if (ApiCfg.GetBuffConfig(buffId, out var cnf) == false)
                return false;

            if (cnf.Script.Equals(string.Empty))
                return false;

            var tUser = ApiBattle.GetUser(target.creationIndex);
            var groupActDat = tUser.GetGroupBuff(cnf.BuffGroup);
            // Only a different buff in the same group competes. A strictly higher existing
            // priority blocks the new buff; an equal or lower one is removed first. Re-adding the
            // same id goes to the refresh path.
            if (groupActDat != null && groupActDat.mBuffId != buffId)
            {
                if (groupActDat.GetAttr(Game.EActionAttrName.group_priority) > cnf.GroupPriority)
                    return false;
                else
                    RemoveBuff(target, groupActDat.mBuffId);
            }

            var oldAction = tUser.GetBuff(buffId) as Game.BattleActionBuff;
            float layCount = layerCount == 0 ? cnf.LayerCount : layerCount;
            float dur = duration == 0 ? cnf.Duration : duration;
            float infi = dur == -1 ? 1 : 0;
            if (oldAction == null)
            {
                var action = ApiBattle.AddAction(target, cnf.Script);
                if (action == null) return false;
                // The user records the buff id and group right after AddAction, before attributes
                // are set and Active runs.
                tUser.AddBuffIndex(buffId, action.mOid, cnf.BuffGroup);

                action.SetCaster(caster);
                action.SetBuffId(buffId);
                action.SetAttr(Game.EActionAttrName.layer_count, layCount);
                action.SetAttr(Game.EActionAttrName.group_priority, cnf.GroupPriority);
                action.SetAttr(Game.EActionAttrName.duration, dur);
                action.SetAttr(Game.EActionAttrName.infinite, infi);
                action.Active(target);
                // Applies the starting layers as a change from zero.
                action.OnLayerCountChange(layCount);
                if (BehaviourSingleton<MellenexFramework>.Instance.mGameSetting.mBuffSystemLog)
                {
                    Log.Info($"添加新buff   id={buffId}");
                }
                oldAction = action as Game.BattleActionBuff;
            }
            else//刷新已有buff
            {
                // Duration rules: Cover replaces the duration and takes the new caster, Add
                // extends it, Rising keeps the longer and Decline the shorter. Example with 5 left
                // and dur 3: Cover gives 3, Add 8, Rising 5, Decline 3.
                if (cnf.DurRule == buffCnf.BuffRule.Cover)
                {
                    oldAction.SetAttr(Game.EActionAttrName.duration, dur);
                    oldAction.SetCaster(caster);
                }
                else if (cnf.DurRule == buffCnf.BuffRule.Add)
                {
                    oldAction.ModAttr(Game.EActionAttrName.duration, dur);
                }
                else if (cnf.DurRule == buffCnf.BuffRule.Rising)
                {
                    oldAction.SetAttr(Game.EActionAttrName.duration,
                        Mathf.Max(dur, oldAction.GetAttr(Game.EActionAttrName.duration)));
                }
                else if (cnf.DurRule == buffCnf.BuffRule.Decline)
                {
                    oldAction.SetAttr(Game.EActionAttrName.duration,
                        Mathf.Min(dur, oldAction.GetAttr(Game.EActionAttrName.duration)));
                }

                // Cover undoes the old layers with a negative change, stores the new count and
                // reapplies it. Rising and Decline report only the difference: 2 layers re-added
                // as 3 under Rising sets 3 and reports +1; 5 re-added as 3 under Decline sets 3
                // and reports -2.
                if (cnf.LayerRule == buffCnf.BuffRule.Cover)
                {
                    oldAction.OnLayerCountChange(-oldAction.GetAttr(Game.EActionAttrName.layer_count));
                    oldAction.SetAttr(Game.EActionAttrName.layer_count, layCount);
                    oldAction.OnLayerCountChange(layCount);
                    oldAction.SetCaster(caster);
                }
                else if (cnf.LayerRule == buffCnf.BuffRule.Add)
                {
                    oldAction.ModAttr(Game.EActionAttrName.layer_count, layCount);
                }
                else if (cnf.LayerRule == buffCnf.BuffRule.Rising)
                {
                    // Counts are truncated to int before the change is computed.
                    int changVal = (int)Mathf.Max(layCount, oldAction.GetAttr(Game.EActionAttrName.layer_count))
                        - (int)oldAction.GetAttr(Game.EActionAttrName.layer_count);
                    oldAction.SetAttr(Game.EActionAttrName.layer_count,
                        Mathf.Max(layCount, oldAction.GetAttr(Game.EActionAttrName.layer_count)));
                    oldAction.OnLayerCountChange(changVal);
                }
                else if (cnf.LayerRule == buffCnf.BuffRule.Decline)
                {
                    int changVal = (int)Mathf.Min(layCount, oldAction.GetAttr(Game.EActionAttrName.layer_count))
                        - (int)oldAction.GetAttr(Game.EActionAttrName.layer_count);
                    oldAction.SetAttr(Game.EActionAttrName.layer_count,
                        Mathf.Min(layCount, oldAction.GetAttr(Game.EActionAttrName.layer_count)));
                    oldAction.OnLayerCountChange(changVal);
                }

                // A buff that had no caster takes this one whatever the rules.
                if (oldAction.mCaster == null)
                    oldAction.SetCaster(caster);
            }

            // Sent for new and refreshed buffs alike, with the buff id and the action as
            // arguments.
            ApiBattle.SendBattleEvt(Mellenex.Game.MellenexEvtId.OnAddBuff, target.creationIndex, buffId, oldAction);
            return true;
        }

        /// <summary>
        /// Returns null for a null target or a missing user; GetUser logs in the second case.
        /// </summary>
        public static Game.BattleActionBase GetBuff(GameEntity target, int buffId)
        {
            if (target == null)
                return null;

            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return null;
            var res = tUser.GetBuff(buffId);
            if (res == null)
                return null;
            else return res;

        }

        /// <summary>
        /// With layerCount 0, all layers are stripped and the buff is removed. Otherwise that many
        /// layers come off, and the buff is removed once ModAttr's result is zero or below.
        /// Example: 3 layers minus 2 leaves 1, and the buff stays.
        /// </summary>
        public static void RemoveBuff(GameEntity target, int buffId, int layerCount = 0)
        {
            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return;
            var buff = tUser.GetBuff(buffId);
            if (buff == null)
                return;
            if (layerCount == 0)
            {
                buff.ModAttr(Game.EActionAttrName.layer_count, -buff.GetAttr(Game.EActionAttrName.layer_count));
                tUser.RemoveBuff(buffId);
            }
            else
            {
                if (buff.ModAttr(Game.EActionAttrName.layer_count, -layerCount) <= 0)
                {
                    tUser.RemoveBuff(buffId);
                }
            }

            if (BehaviourSingleton<MellenexFramework>.Instance.mGameSetting.mBuffSystemLog)
            {
                Log.Info($" 移除 buff   id={buffId}");
            }
        }

        /// <summary>
        /// Returns false when the user is missing, after GetUser logs it.
        /// </summary>
        public static bool HasBuff(GameEntity target, int buffId)
        {
            var tUser = ApiBattle.GetUser(target.creationIndex);
            if (tUser == null)
                return false;
            return tUser.HasBuff(buffId);
        }
    }
}
