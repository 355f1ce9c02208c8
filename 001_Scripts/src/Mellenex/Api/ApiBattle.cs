/*
 * Central battle service: it keeps one BattleUser per entity creation index, a list of BattleEvent
 * listeners per event id, and the damage pipeline. Damage flows from DoDamage through CacluDamage,
 * which works out an attribute-based number and rolls for a crit. It then goes into ApplyDamage,
 * which spends a shield or loses hp, marks fall-down or death, shows hud text and raises
 * OnHpChange and AfterBeDamage through SendBattleEvt. Users are created lazily by GetUserSafe
 * (used by AddAction and AddUser), while GetUser only looks up and logs when a user is absent.
 * Static members that touch users or events go through Instance, so those maps exist only after
 * Init and are null after Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using GameConfig;
using GameConfig.item;
using Random = UnityEngine.Random;
using static Mellenex.Game.MellenexEvtId;

namespace Mellenex.Api
{
    public class ApiBattle : GameBase.Singleton<ApiBattle>
    {
        private const string MissingTypeErrorMessage = "ApiBattle.AddAction 无法找到类型'{0}'。请检查类名和命名空间是否正确。";
        private const string NullTriggerErrorMessage = "ApiBattle.AddAction 触发器(trigger)不能为空。";

        /// <summary>
        /// Battle users keyed by entity creationIndex; created in InitModel and set to null in
        /// DisposeModel.
        /// </summary>
        public Dictionary<int, Game.BattleUser> mUsers { get; private set; }

        /// <summary>
        /// Listeners per event id. RemoveBattleEvt drops an id's list once its last listener goes,
        /// so a key that is present always has at least one entry.
        /// </summary>
        private Dictionary<int, List<BattleEvent>> mEventDataMap;
        private Dictionary<string, Type> mActTypeCache;

        #region Overrides
        protected override void Init()
        {
            mEventDataMap = new Dictionary<int, List<BattleEvent>>(10);
            mActTypeCache = new Dictionary<string, Type>();
            InitModel();
        }

        public override void Dispose()
        {
            mActTypeCache.Clear();
            mActTypeCache = null;
            mEventDataMap.Clear();
            mEventDataMap = null;
            DisposeModel();
        }
        #endregion Overrides

        /// <summary>
        /// Tears down a battle. Each user's owner entity is killed and the user disposed before the
        /// user map is cleared, while u.mOwner can still be read to find the entity. Then all
        /// remaining entities, the map and the loaded sources are released.
        /// </summary>
        public static void ReleaseBattleWorld()
        {
            foreach (var u in Instance.mUsers.Values)
            {
                ApiWorld.KillEntity(u.mOwner.creationIndex);
                u.Dispose();
            }
            Instance.mUsers.Clear();

            Game.BattleWorld.Instance.DestroyAllEntities();
            Game.Api.ApiMap.ReleaseMap();
            ApiSource.ReleaseAll();
        }

        /// <summary>
        /// Gets an action instance by name from ApiSource and attaches it to the owner's user,
        /// creating that user if needed. The action is returned so callers can configure it;
        /// ApiBuff.AddBuff checks it for null.
        /// </summary>
        public static Game.BattleActionBase AddAction(GameEntity owner, string actName)
        {
            var act = ApiSource.GetBattleAction(actName);

            Instance.GetUserSafe(owner.creationIndex).AddAction(act);
            return act;
        }

        /// <summary>
        /// Registers a listener for evtId filtered to EntityId; targetVal and cd (in milliseconds)
        /// go to BattleEvent. A null trigger is logged and returns null with nothing registered.
        /// Registering the same trigger twice creates two independent listeners. Keep the returned
        /// object to unregister it.
        /// </summary>
        public static BattleEvent RegBattleEvt(int evtId, int EntityId, Action<object[]> trigger, float targetVal = 0, int cd = 0)
        {
            if (trigger == null)
            {
                Log.Error(NullTriggerErrorMessage);
                return null;
            }

            List<BattleEvent> battleEvtList;
            if (!Instance.mEventDataMap.TryGetValue(evtId, out battleEvtList))
            {
                battleEvtList = new List<BattleEvent>();
                Instance.mEventDataMap[evtId] = battleEvtList;
            }

            BattleEvent newEvent = new BattleEvent(evtId, EntityId, trigger, targetVal, cd);
            battleEvtList.Add(newEvent);
            return newEvent;
        }

        /// <summary>
        /// Removes this exact listener instance; an unknown id or an already removed event changes
        /// nothing.
        /// </summary>
        public static void RemoveBattleEvt(BattleEvent battleEvent)
        {
            List<BattleEvent> battleEvtList;
            if (Instance.mEventDataMap.TryGetValue(battleEvent.mEvtId, out battleEvtList))
            {
                battleEvtList.Remove(battleEvent);
                if (battleEvtList.Count == 0)
                {
                    Instance.mEventDataMap.Remove(battleEvent.mEvtId);
                }
            }
        }

        /// <summary>
        /// Shorthand with dtVal 0, so listeners with a targetVal above zero accumulate nothing from
        /// this send.
        /// </summary>
        public static void SendBattleEvt(int evtId, int EntityId = 0, params object[] param) => SendBattleEvt_dt(evtId, EntityId, 0, param);

        /// <summary>
        /// EntityId 0 broadcasts to every listener of the id; any other value reaches only
        /// listeners registered with that same EntityId. dtVal is added to each reached listener's
        /// accumulated value, and param is passed to its trigger unchanged.
        /// </summary>
        public static void SendBattleEvt_dt(int evtId, int EntityId = 0, float dtVal = 0f, params object[] param)
        {
            List<BattleEvent> battleEvtList;
            if (Instance.mEventDataMap.TryGetValue(evtId, out battleEvtList))
            {
                bool tri_all = EntityId == 0;
                for (int i = battleEvtList.Count - 1; i >= 0; i--)//倒序遍历,触发过程会有移除事件
                {
                    // A trigger may remove more than one listener, so the list can become shorter
                    // than i; this bound check skips indices that no longer exist. Listeners added
                    // during a pass land after i and are not reached in it.
                    if (i >= 0 && i < battleEvtList.Count)
                    {
                        var evt = battleEvtList[i];
                        int tri_id = evt.mEntityId;
                        if (tri_all || (!tri_all && tri_id == EntityId))
                        {
                            evt.Trigger(dtVal, param);
                        }
                    }
                }
            }
        }
         
        public static void DoDamage(GameEntity caster, GameEntity source, GameEntity target,
            Vector2 hitPoint = default,
            DamageType damageType = DamageType.None,
            int skill_id = 0, int buff_id = 0, bool showDmgText = true, float customRate = 1)
        {
            if (target == null)
                return;
            if (target.isDeath || target.isFallDown)
                return;

            (float dmg, bool is_crit) = CacluDamage(caster, source, target, damageType, customRate);
            ApplyDamage(caster, source, target, dmg, is_crit, hitPoint, damageType, skill_id, buff_id, showDmgText);
            Game.DamageInfo info = new Game.DamageInfo()
            {
                hitPoint = hitPoint,
                caster = caster,
                target = target,
                skill_id = skill_id,
                buff_id = buff_id,
                damage = dmg,
                is_crit = is_crit,
            };
        }
         
        /// <summary>
        /// Damage starts at the caster's atk times (1 + the target's weakness_rate). For Bomb,
        /// Explode, Flash and their R_ variants it is multiplied by (1 + the caster's matching
        /// rate). After the crit roll and customRate it passes through dmg²/(def + dmg), so defense
        /// takes a smaller share as damage grows. Example: atk 100, no bonuses, crit_damage 0.5,
        /// def 50; a crit gives 150 and then 22500/200 = 112.5, while a normal hit gives 10000/150
        /// ≈ 66.7.
        /// </summary>
        public static (float damage, bool isCrit) CacluDamage(GameEntity caster, GameEntity source, GameEntity target,
            DamageType damageType = DamageType.None, float customRate = 1)
        {
            if (target == null)
                return (0, false);
            if (target.isDeath || target.isFallDown)
                return (0, false);

            float caster_atk = ApiAttr.GetAttr(caster, EGameAttrId.atk);
            float def = ApiAttr.GetAttr(target, EGameAttrId.def);
            float weakness = ApiAttr.GetAttr(target, EGameAttrId.weakness_rate) + 1;
            bool is_crit = false;
            float dmg = caster_atk * weakness;

            if (damageType == DamageType.Bomb || damageType == DamageType.R_Bomb)
            {
                float rate = ApiAttr.GetAttr(caster, EGameAttrId.burn_damage_rate) + 1;
                dmg *= rate;
            }
            else if (damageType == DamageType.Explode || damageType == DamageType.R_Explode)
            {
                float rate = ApiAttr.GetAttr(caster, EGameAttrId.explode_damage_rate) + 1;
                dmg *= rate;
            }
            else if (damageType == DamageType.Flash || damageType == DamageType.R_Flash)
            {
                float rate = ApiAttr.GetAttr(caster, EGameAttrId.electrify_damage_rate) + 1;
                dmg *= rate;
            }

            // crit_odds is a 0–1 fraction scaled to a per-mille threshold. Random.Range(int, int)
            // excludes 1000, so odds 0.2 accept 0–199 (a 20% chance) and odds of 1 or more always
            // crit.
            float crit_p = ApiAttr.GetAttr(caster, EGameAttrId.crit_odds) * 1000;
            float crit = ApiAttr.GetAttr(caster, EGameAttrId.crit_damage);
            is_crit = Random.Range(0, 1000) < crit_p;
            if (is_crit)
            {
                // A crit multiplies by (1 + crit_damage) and then by (1 + the target's
                // crit_damage_weakness).
                dmg *= 1 + crit;
                float crit_weakness = ApiAttr.GetAttr(target, EGameAttrId.crit_damage_weakness) + 1;
                dmg *= crit_weakness;
            }

            dmg *= customRate;
            dmg = (dmg * dmg) / (def + dmg);

            return (dmg, is_crit);
        }

        /// <summary>
        /// Skips the formula: the caller's dmg and is_crit go straight to ApplyDamage, which still
        /// honors invincibility and shields.
        /// </summary>
        public static void DoDamageCustom(GameEntity caster, GameEntity source, GameEntity target,
            float dmg,
            bool is_crit = false,
            Vector2 hitPoint = default,
            DamageType damageType = DamageType.None,
            int skill_id = 0, int buff_id = 0, bool showDmgText = true)
        {
            ApplyDamage(caster, source, target, dmg, is_crit, hitPoint, damageType, skill_id, buff_id, showDmgText);
        }

        /// <summary>
        /// Applies an already computed number; unlike CacluDamage, it also ignores invincible
        /// targets.
        /// </summary>
        public static void ApplyDamage(GameEntity caster, GameEntity source, GameEntity target,
            float dmg,
            bool is_crit = false,
            Vector2 hitPoint = default,
            DamageType damageType = DamageType.None,
            int skill_id = 0, int buff_id = 0, bool showDmgText = true)
        {
            if (ApiWorld.EntityNull(target))
                return;
            if (target.isDeath || target.isFallDown || target.isInvincibleState)
                return;

            // With at least one shield charge, the hit uses one charge by raising
            // shield_count_used, and hp_lost stays unchanged however large dmg is. AfterBeDamage
            // below still reports dmg.
            bool hasShield = ApiAttr.GetAttr(target, EGameAttrId.shield_count) >= 1;
            if (hasShield)
            {
                ApiAttr.ModAttr(target, EGameAttrId.shield_count_used, 1);
            }
            else
            {
                ApiAttr.ModAttr(target, EGameAttrId.hp_lost, dmg);
            }

            // At zero hp, the actor's configured fall-down time picks the outcome. A positive time
            // marks the target fallen, which the damage methods skip like death; otherwise it is
            // marked dead and killed. An entity without a view always dies outright.
            if (ApiAttr.GetAttr(target, EGameAttrId.cur_hp) <= 0)
            {
                float fallDownTime = 0f;
                if (target.hasView && Api.ApiCfg.GetActorFallDownTime(target.view.Id, out float tmpTime))
                {
                    fallDownTime = tmpTime;
                }
                if (fallDownTime > 0)
                {
                    target.isFallDown = true;
                }
                else
                {
                    target.isDeath = true;
                    target.isKilled = true;
                }
            }
            if (!target.isDeath)
            {
                // Only isDeath is checked, so a fallen target still gets here; a positive
                // hp_recover adds buff 1 with the target as its own caster.
                if (ApiAttr.GetAttr(target, EGameAttrId.hp_recover) > 0)
                {
                    ApiBuff.AddBuff(target, target, 1);//buff吸血
                }
            }

            //飘字
            if (showDmgText)
            {
                // A zero-vector hitPoint is read as unset and replaced by the target's above
                // anchor, so a real hit at the world origin is moved there too.
                if (hitPoint == default && target != null)
                {
                    hitPoint = target.GetAnchorPos(EAnchorId.anchor_above);
                }
                // Shielded hits show a fixed colored blocking label instead of the number.
                if (hasShield)
                {
                    GameEvent.Send(HudJumpTex, (Vector3)hitPoint, "#30acef", "阻挡");
                }
                else
                {
                    GameEvent.Send(HudDmgTex, (Vector3)hitPoint, is_crit, dmg, damageType);
                }
            }

            // Both go to listeners registered for the target's creationIndex with dtVal 0.
            // AfterBeDamage passes dmg, is_crit, damageType, skill_id and buff_id, in that order,
            // as the trigger arguments.
            SendBattleEvt(OnHpChange, target.creationIndex);//血量改变
            SendBattleEvt(AfterBeDamage, target.creationIndex, dmg, is_crit, damageType, skill_id, buff_id);//受到伤害
        }

        #region User
        /// <summary>
        /// Same as GetUserSafe: returns the existing user or creates one.
        /// </summary>
        public static Game.BattleUser AddUser(int entityId) => Instance.GetUserSafe(entityId);

        /// <summary>
        /// Lookup only: a missing user is logged as an error and null is returned. Code that may
        /// run before a user exists should go through AddUser.
        /// </summary>
        public static Game.BattleUser GetUser(int entityId)
        {
            if (Instance.mUsers.TryGetValue(entityId, out var user))
            {
                return user;
            }
            Log.Error("ApiBattle.GetUser 无法找到实体{0}的战斗用户。", entityId);
            return null;
        }

        /// <summary>
        /// This bool form still logs through GetUser when the user is missing.
        /// </summary>
        public static bool GetUser(int entityId, out Game.BattleUser user)
        {
            user = GetUser(entityId);
            return user != null;
        }

        /// <summary>
        /// Disposes the user before removing it; unlike ReleaseBattleWorld, it does not kill the
        /// owner entity.
        /// </summary>
        public static void RemoveUser(int entityId)
        {
            if (Instance.mUsers.TryGetValue(entityId, out var user))
            {
                user.Dispose();
                Instance.mUsers.Remove(entityId);
            }
        }
        /// <summary>
        /// Hands out the user's mWeaponDic object itself, so changes made through weapons affect
        /// the user.
        /// </summary>
        public static bool GetUserWeapons(GameEntity entity, out Dictionary<int, Game.UserWeaponData> weapons)
        {
            if (GetUser(entity.creationIndex, out var tmpUser))
            {
                weapons = tmpUser.mWeaponDic;
                return true;
            }
            weapons = null;
            return false;
        }

        public void InitModel()
        {
            mUsers = new();
        }

        public void DisposeModel()
        {
            mUsers.Clear();
            mUsers = null;
        }

        /// <summary>
        /// Creates a BattleUser bound to the entity found by this creation index when none is
        /// stored yet.
        /// </summary>
        public Game.BattleUser GetUserSafe(int entityId)
        {
            if (!mUsers.TryGetValue(entityId, out var user))
            {
                mUsers[entityId] = new Game.BattleUser(ApiWorld.GetEntityByCreationIndex(entityId));
            }
            return mUsers[entityId];
        }
        #endregion User

        /// <summary>
        /// Starts a chapter from wave 1; an unknown chapter id changes nothing. Battle coins reset,
        /// and DataManager and the map name are set from config before the controller model loads.
        /// Player battle data is reinitialised, and the chapter, in-battle flag and stage 1 are set
        /// on the player. Then the battle UI replaces the main UI and player data is saved.
        /// </summary>
        public static void EnterBattle(int chapterId)
        {
            if (!ApiCfg.GetChapterConfig(chapterId, out var cnf))
            {
                return;
            }
            ApiPlayer.SetCurrency(Game.ECurrencyType.BattleCoin, 0);
            Game.DataManager.mChapterId = chapterId;
            Game.DataManager.mCurWave = 1;
            Game.DataManager.mPlayerBronPos = cnf.BornPoint;
            GameBase.Singleton<Game.Api.ApiMap>.Instance.mMapName = cnf.MapModel;

            //玩家
            ApiPlayer.InitBattleData2();
            ApiPlayer.SetChapter(chapterId);
            ApiPlayer.SetInBattle(true);
            ApiPlayer.SetStage(1);

            Game.DataManager.mIsBattle = true;
            ApiSource.GetModel(cnf.ControllerModel);

            //UI
            GameModule.UI.ShowUI<UI.UiJoystick>();
            GameModule.UI.ShowUI<UI.UiBattle>();
            GameModule.UI.CloseUI<UI.UiMain>();

            ApiPlayer.SavePlayerData();
        }

        /// <summary>
        /// Resumes the chapter and stage stored on the player, using the stage as the current wave.
        /// Unlike EnterBattle, it loads the controller model before InitBattleData2, does not set
        /// chapter, stage or the in-battle flag, and does not save player data.
        /// </summary>
        public static void EnterBattleContinue()
        {
            var chapterId = ApiPlayer.GetChapter();
            var stage = ApiPlayer.GetStage();
            if (!ApiCfg.GetChapterConfig(chapterId, out var cnf))
            {
                return;
            }
            ApiPlayer.SetCurrency(Game.ECurrencyType.BattleCoin, 0);
            Game.DataManager.mChapterId = chapterId;
            Game.DataManager.mCurWave = stage;
            Game.DataManager.mPlayerBronPos = cnf.BornPoint;
            GameBase.Singleton<Game.Api.ApiMap>.Instance.mMapName = cnf.MapModel;

            ApiSource.GetModel(cnf.ControllerModel);
            //玩家

            ApiPlayer.InitBattleData2();
            Game.DataManager.mIsBattle = true;

            //UI
            GameModule.UI.ShowUI<UI.UiJoystick>();
            GameModule.UI.ShowUI<UI.UiBattle>();
            GameModule.UI.CloseUI<UI.UiMain>();
        }

    }
}
