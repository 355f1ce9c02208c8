/*
 * Keeps a container of attributes for each entity, along with two lookup tables: formulas that
 * compute derived attributes and callbacks that run when an attribute's value changes. Callers
 * read and write attributes through static helpers keyed by an entity's creationIndex. A container
 * is created on first access and released explicitly. A derived attribute is computed by its
 * formula when its AttrDataItem is read while dirty, and any change to an item with a registered
 * callback comes back here through DoValueAction. The HP helpers express current and maximum
 * health through hp_lost and the hp_base, hp_rate and hp_add components, then raise OnHpChange.
 */
using Mellenex.Game;
using GameConfig;
using System;
using System.Collections.Generic;
using TEngine;
using UnityEngine;

namespace Mellenex.Api
{
    public partial class ApiAttr : GameBase.Singleton<ApiAttr>
    {
        /// <summary>
        /// Maps a derived attribute id to the formula that computes it. An id present here makes
        /// its AttrDataItem ignore SetValue and ModValue.
        /// </summary>
        private Dictionary<int, Func<AttrContainer, float>> mFormulaFuncMap;
        /// <summary>
        /// Attribute containers keyed by entity creationIndex, filled lazily by
        /// GetAttrContainerSafe.
        /// </summary>
        public Dictionary<int, AttrContainer> mAttrContainerMap;
        /// <summary>
        /// Callbacks keyed by attribute id, invoked with the entity, the item, the old value, the
        /// new value and the change amount.
        /// </summary>
        private Dictionary<int, Action<GameEntity, AttrDataItem, float, float, float>> mValueActionMap;

        /// <summary>
        /// All three tables must exist before any AttrDataItem is constructed, because its
        /// constructor queries IsHandled and IsHasAction.
        /// </summary>
        protected override void Init()
        {
            InitFormula();
            InitValueAction();
            InitModel();
        }

        public override void Dispose()
        {
            DisposeFormula();
            DisposeValueAction();
            DisposeModel();
        }

        /// <summary>
        /// True when the id has a formula, meaning its value is derived rather than set.
        /// </summary>
        public static bool IsHandled(int id)
        {
            return Instance.mFormulaFuncMap.ContainsKey(id);
        }

        public static bool IsHasAction(int id)
        {
            return Instance.mValueActionMap.ContainsKey(id);
        }

        /// <summary>
        /// Does nothing for ids without a registered callback. dt is the change amount computed by
        /// AttrDataItem, not a time step.
        /// </summary>
        public static void DoValueAction(GameEntity entity, AttrDataItem data, float oldValue, float newValue, float dt)
        {
            if (Instance.mValueActionMap.TryGetValue(data.mId, out var action))
            {
                action.Invoke(entity, data, oldValue, newValue, dt);
            }
        }

        /// <summary>
        /// Evaluates the formula for a derived id against the given container. An unknown id logs
        /// an error and yields 0.
        /// </summary>
        public static float DoCaclu(int id, AttrContainer attrContainer)
        {
            if (Instance.mFormulaFuncMap.TryGetValue(id, out var func))
            {
                return func.Invoke(attrContainer);
            }
            else
            {
                Log.Error("ApiAttr.DoCaclu 未找到公式:" + id);
                return 0;
            }
        }

        /// <summary>
        /// The entity overloads forward to the int overloads, using the entity's creationIndex as
        /// the container key.
        /// </summary>
        public static void ModAttr(GameEntity e, int id, float value)
        {
            ModAttr(e.creationIndex, id, value);
        }

        public static void SetAttr(GameEntity e, int id, float value)
        {
            SetAttr(e.creationIndex, id, value);
        }
        
        public static float GetAttr(GameEntity e, int id)
        {
            return GetAttr(e.creationIndex, id);
        }

        /// <summary>
        /// Adds value to the stored amount. AttrDataItem.ModValue clamps the result to the
        /// configured minimum and ignores derived ids.
        /// </summary>
        public static void ModAttr(int entityId, int id, float value)
        {
            Instance.GetAttrContainerSafe(entityId).ModAttr(id, value);
        }

        public static void SetAttr(int entityId, int id, float value)
        {
            Instance.GetAttrContainerSafe(entityId).SetAttr(id, value);
        }

        static string ProfilerGetAttr = "GetAttr";
        /// <summary>
        /// Reading any attribute creates the entity's container and the item if they don't exist
        /// yet, so a read for an unseen entity still returns a value instead of failing.
        /// </summary>
        public static float GetAttr(int entityId, int id)
        {
            return Instance.GetAttrContainerSafe(entityId).GetAttr(id);
        }

        /// <summary>
        /// Unlike GetAttrContainerSafe, this creates nothing and returns null for an unknown
        /// entity.
        /// </summary>
        public static AttrContainer GetAttrContainer(int entityId)
        {
            if (Instance.mAttrContainerMap.TryGetValue(entityId, out var container))
            {
                return container;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Disposes the container's items and removes it from the map; an unknown id is ignored.
        /// </summary>
        public static void ReleaseAttrContainer(int entityId)
        {
            if (Instance.mAttrContainerMap.TryGetValue(entityId, out var container))
            {
                container.Dispose();
                Instance.mAttrContainerMap.Remove(entityId);
            }
        }

        /// <summary>
        /// Reads the source's value, recomputing it if it is derived, and sets it on the target.
        /// Setting a derived id on the target has no effect.
        /// </summary>
        public static void CopyAttr(int attrId, GameEntity from, GameEntity to)
        {
            SetAttr(to, attrId, GetAttr(from, attrId));
        }

        #region 对一些显示属性的处理

        /// <summary>
        /// 生物血量相关属性处理
        /// </summary>
        /// <param name="e"></param>
        /// <param name="value"></param>
        public static void ModActorHp(GameEntity e, float value)
        {
            // A positive value restores health, because hp_lost changes by -value. Value 30 lowers
            // hp_lost by 30, clamped at its configured minimum, and value -30 adds 30 damage.
            ModAttr(e, EGameAttrId.hp_lost, -value);
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, e.creationIndex);
        }

        public static void ModActorHpRate(GameEntity e, float value)
        {
            // value is a fraction of max HP: with hp 180 and value 0.1, hp_lost drops by 18.
            var mod = GetAttr(e, EGameAttrId.hp) * value;
            ModAttr(e, EGameAttrId.hp_lost, -mod);
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, e.creationIndex);
        }

        public static void SetActorHp(GameEntity e, float value)
        {
            // Converts a target current HP into lost HP: with hp 180 and value 120, hp_lost
            // becomes 60, so cur_hp = 180 - 60 = 120.
            var mod = GetAttr(e, EGameAttrId.hp) - value;
            SetAttr(e, EGameAttrId.hp_lost, mod);
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, e.creationIndex);
        }

        public static void ModActorMaxHp(GameEntity e, float value)
        {
            // Only the flat add component changes while hp_lost is kept, so once hp is recomputed,
            // both max and current HP rise by value.
            ModAttr(e, EGameAttrId.hp_add, value);
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, e.creationIndex);
        }

        public static void SetActorMaxHp(GameEntity e, float value)
        {
            // Zeroing add and rate gives hp = value·(1 + all_addition), and resetting hp_lost
            // leaves the entity at full health. all_addition is left as it is, so max HP equals
            // value only when all_addition is 0.
            SetAttr(e, EGameAttrId.hp_add, 0);
            SetAttr(e, EGameAttrId.hp_rate, 0);
            SetAttr(e, EGameAttrId.hp_base, value);
            SetAttr(e, EGameAttrId.hp_lost, 0);
            ApiBattle.SendBattleEvt(MellenexEvtId.OnHpChange, e.creationIndex);
        }

        #endregion
    }

    public partial class ApiAttr
    {
        public void InitFormula()
        {
            // Each entry binds a derived id to its formula. Adding an id here also makes its
            // stored value read-only through SetAttr and ModAttr.
            mFormulaFuncMap = new Dictionary<int, Func<AttrContainer, float>>()
            {
                { EGameAttrId.hp , CalculateHp},
                { EGameAttrId.cur_hp , CalculateCurrentHp},
                { EGameAttrId.speed , CalculateSpeed},
                { EGameAttrId.turn_speed , CalculateTurnSpeed},
                { EGameAttrId.atk , CalculateAttack},
                { EGameAttrId.atk_speed , CalculateAttackSpeed},
                { EGameAttrId.atk_range , CalculateAtkRange},
                { EGameAttrId.bul_through , CalculateBulletThrough},
                { EGameAttrId.bul_catapult, CalculateBulcatapult},
                { EGameAttrId.bul_rebound , CalculateBulletRebound},
                { EGameAttrId.wp_cd , CalculateWpCd},
                { EGameAttrId.explode_range , CalculateExplodeRange},
                { EGameAttrId.shield_count , CalculateShieldCount},
                { EGameAttrId.def , CalculateDef},
            };
        }

        public void DisposeFormula()
        {
            mFormulaFuncMap.Clear();
        }

        /// <summary>
        /// A shared bonus added to the rate of every scaled formula except CalculateWpCd.
        /// </summary>
        private float AllAddition(AttrContainer container)
        {
            return container.GetAttr(EGameAttrId.all_addition);
        }
        //防御=|防御基础·（1+防御.百分比_战斗中+总和计算项）+防御.加法_战斗中|
        private float CalculateDef(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.def_base);
            var rate = container.GetAttr(EGameAttrId.def_rate);
            var add = container.GetAttr(EGameAttrId.def_add);
            // Example: base 100, rate 0.2, all_addition 0.1 and add 50 give 100·1.3 + 50 = 180.
            // The other scaled formulas below have the same shape.
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }

        //护盾=|护盾.基础-护盾.消耗|；
        private float CalculateShieldCount(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.shield_count_base);
            var cast = container.GetAttr(EGameAttrId.shield_count_used);
            // Remaining shields: base 3 with 1 used gives 2. The result is not clamped, so it goes
            // negative if used exceeds base.
            return baseVal - cast;
        }

        //爆炸范围=|爆炸范围基础·（1+爆炸范围.百分比_战斗中+总和计算项）+爆炸范围.加法_战斗中|；
        private float CalculateExplodeRange(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.explode_range_base);
            var rate = container.GetAttr(EGameAttrId.explode_range_rate);
            var add = container.GetAttr(EGameAttrId.explode_range_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }

        //血上限=|血量基础·（1+血量.百分比_战斗中+总和计算项）+血量.加法_战斗中|；
        private float CalculateHp(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.hp_base);
            var rate = container.GetAttr(EGameAttrId.hp_rate);
            var add = container.GetAttr(EGameAttrId.hp_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }
        //走速度=|走.速度基础·（1+走.速度.百分比_战斗中+总和计算项）+走.速度.加法_战斗中|
        private float CalculateSpeed(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.speed_base);
            var rate = container.GetAttr(EGameAttrId.speed_rate);
            var add = container.GetAttr(EGameAttrId.speed_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }
        //转向速度=|转向速度.基础·（1+转向速度.百分比_战斗中+总和计算项）+转向速度.加法_战斗中|
        private float CalculateTurnSpeed(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.turn_speed_base);
            var rate = container.GetAttr(EGameAttrId.turn_speed_rate);
            var add = container.GetAttr(EGameAttrId.turn_speed_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }
        //攻击力=|攻击力.基础·（1+攻击力.百分比_战斗中+总和计算项）+攻击力.加法_战斗中|；
        private float CalculateAttack(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.atk_base);
            var rate = container.GetAttr(EGameAttrId.atk_rate);
            var add = container.GetAttr(EGameAttrId.atk_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }
        //射速=|射速.基础·（1+射速.百分比_战斗中+总和计算项）+射速.加法_战斗中|
        private float CalculateAttackSpeed(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.atk_speed_base);
            var rate = container.GetAttr(EGameAttrId.atk_speed_rate);
            var add = container.GetAttr(EGameAttrId.atk_speed_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }

        //攻击距离=|射程.基础·（1+射程.百分比_战斗中+总和计算项）+射程.加法_战斗中|
        private float CalculateAtkRange(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.atk_range_base);
            var rate = container.GetAttr(EGameAttrId.atk_range_rate);
            var add = container.GetAttr(EGameAttrId.atk_range_add);
            return baseVal * (1 + rate + AllAddition(container)) + add;
        }

        //生命值=|血量-损失的血量|
        private float CalculateCurrentHp(AttrContainer container)
        {
            // Reading hp here first recomputes max HP if it is dirty, so cur_hp uses the latest
            // hp.
            var hp = container.GetAttr(EGameAttrId.hp);
            var lostHP = container.GetAttr(EGameAttrId.hp_lost);
            return hp - lostHP;
        }

        //子弹穿透=|子弹穿透.基础-子弹穿透.消耗|
        private float CalculateBulletThrough(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.bul_through_base);
            var used = container.GetAttr(EGameAttrId.bul_through_used);
            return baseVal - used;
        }

        //子弹弹射=|子弹弹射.基础-子弹弹射.消耗|
        private float CalculateBulcatapult(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.bul_catapult_base);
            var used = container.GetAttr(EGameAttrId.bul_catapult_used);
            return baseVal - used;
        }

        //子弹反弹=|子弹反弹.基础-子弹反弹.消耗|
        private float CalculateBulletRebound(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.bul_rebound_base);
            var used = container.GetAttr(EGameAttrId.bul_rebound_used);
            return baseVal - used;
        }

        //武器冷却计算=|武器冷却计算.基础·（1+武器冷却计算.百分比）+武器冷却计算.加法_战斗中|；
        private float CalculateWpCd(AttrContainer container)
        {
            var baseVal = container.GetAttr(EGameAttrId.wp_cd_base);
            var rate = container.GetAttr(EGameAttrId.wp_cd_rate);
            var add = container.GetAttr(EGameAttrId.wp_cd_add);

            // all_addition is not part of this rate: base 2, rate -0.25 and add 0.1 give 2·0.75 +
            // 0.1 = 1.6.
            return baseVal * (1 + rate) + add;
        }
    }

    public partial class ApiAttr
    {
        public void InitModel()
        {
            mAttrContainerMap = new Dictionary<int, AttrContainer>();
        }

        public void DisposeModel()
        {
            mAttrContainerMap.Clear();
        }

        /// <summary>
        /// Creates, initialises and stores a container on first use, so reads and writes never meet
        /// a missing entity. Init must run before the container's first item is created.
        /// </summary>
        protected AttrContainer GetAttrContainerSafe(int entityId)
        {
            if (!mAttrContainerMap.ContainsKey(entityId))
            {
                var container = new AttrContainer();
                container.Init();
                container.mEntityId = entityId;
                mAttrContainerMap[entityId] = container;
            }
            return mAttrContainerMap[entityId];
        }
        /// <summary>
        /// Removes the entry without disposing its items, and tolerates a null map and an unknown
        /// id.
        /// </summary>
        protected void RemoveAttrContainer(int entityId)
        {
            if (mAttrContainerMap == null)
            {
                return;
            }
            if (!mAttrContainerMap.ContainsKey(entityId))
            {
                return;
            }
            mAttrContainerMap.Remove(entityId);
        }
    }

    public partial class ApiAttr
    {
        public void InitValueAction()
        {
            // These callbacks fire from AttrDataItem after each set, modify or recompute of these
            // ids.
            mValueActionMap = new Dictionary<int, Action<GameEntity, AttrDataItem, float, float, float>>()
            {
                { EGameAttrId.hp_recover , OnHpRecoverChanged},
                { EGameAttrId.shield_count , OnShieldCountChanged},
                { EGameAttrId.loot_range , OnLootRangeChanged},
                { EGameAttrId.invincible_state , OnInvincibleStateChanged},
            };
        }

        public void DisposeValueAction()
        {
            mValueActionMap.Clear();
        }

        private void OnInvincibleStateChanged(GameEntity entity, AttrDataItem item, float oldValue, float newValue, float dt)
        {
           // Any positive value means invincible; 0 or below clears the flag.
           entity.isInvincibleState = newValue > 0;
        }

        private void OnLootRangeChanged(GameEntity entity, AttrDataItem item, float oldValue, float newValue, float dt)
        {
            // The event is sent only if ApiSkill.HasSkill reports skill id 10 on the entity;
            // otherwise the change is silent.
            if (ApiSkill.HasSkill(entity, 10))
            {
                ApiBattle.SendBattleEvt(MellenexEvtId.OnLootRangeChanged, entity.creationIndex, newValue);
            }
        }

        private void OnShieldCountChanged(GameEntity entity, AttrDataItem item, float oldValue, float newValue, float dt)
        {
            // Reacts only when the count crosses 1. Old 0 to new 2 adds the effect, old 1 to new 0
            // removes it, and 3 to 2 does nothing, so the effect is not added twice.
            if (oldValue < 1 && newValue >= 1)
            {
                entity.AddEffect("eff_shield", EAnchorId.anchor_body);
            }
            if (oldValue >= 1 && newValue < 1)
            {
                entity.RemoveEffect("eff_shield");
            }
        }

        private void OnHpRecoverChanged(GameEntity entity, AttrDataItem data, float oldValue, float newValue, float dt)
        {
            // Adds buff 1 only when the entity has lost HP and hp_recover is positive. This runs
            // on every change of hp_recover, including decreases that leave it positive.
            var hpLost = GetAttr(entity, EGameAttrId.hp_lost);
            if (hpLost <= 0 || data.GetValue() <= 0)
            {
                return;
            }
            ApiBuff.AddBuff(entity, entity, 1, 0f, 0f);
        }

    }
}
