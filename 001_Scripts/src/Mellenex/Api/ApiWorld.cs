/*
 * A singleton facade over the battle world. Init creates the collider-to-entity map and the
 * master/partner tables, listens for actor deaths and then starts BattleWorld. Dispose tears these
 * down and stops it, and Update, FixedUpdate and LateUpdate forward to BattleWorld. Static helpers
 * build actors, partners and weapons from config: each adds position and direction components,
 * attaches a controller view, writes attributes and adds skills. Entities are found by creation
 * index through the context's ID index. Most getters return neutral defaults, such as a zero
 * vector, 1 or Vector2.right, instead of throwing when an entity is null or lacks a component.
 */
using System.Collections.Generic;
using Entitas;
using GameBase;
using TEngine;
using UnityEngine;

using Mellenex.Game;
using GameConfig;
using Mellenex.UI;
using Mellenex.Data;
using Mellenex.Game.Controller;

namespace Mellenex.Api
{
    public class ApiWorld : Singleton<ApiWorld>
    {
        protected void InitApi()
        {
            
        }

        protected void DisposeApi()
        {
            
        }

        /// <summary>
        /// The counter starts at 1 and GetOid increments it before returning, so the first id
        /// handed out is 2, then 3, and so on.
        /// </summary>
        int mGameOid = 1;
        public static int GetOid()
        {
            Instance.mGameOid++;
            return Instance.mGameOid;
        }

        public static GameEntity CreateEntity()
        {
            return BattleWorld.CreateEntity();
        }

        /// <summary>
        /// Returns null when no actor config exists for cfg_id. Otherwise it builds the actor from
        /// the config model and records cfg_id on the view. It copies the config's base stats into
        /// attributes and resets hp_lost to 0. Skills are added in config order. A HUD hp bar event
        /// is sent when either the config or the caller asks for it.
        /// </summary>
        public static GameEntity CreateActorFromCfg(int cfg_id, Vector3 pos, Vector2 dir, ECamp camp, bool local = false, bool showHud = false)
        {
            if (ApiCfg.GetActorConfig(cfg_id, out var cfg) == false)
            {
                return null;
            }
            var entity = CreateActor(cfg.Model, pos, dir, camp, local);
            entity.view.Id = cfg_id;
            ApiAttr.SetAttr(entity, EGameAttrId.speed_base, cfg.SpeedBase);
            ApiAttr.SetAttr(entity, EGameAttrId.hp_base, cfg.HpBase);
            ApiAttr.SetAttr(entity, EGameAttrId.hp_lost, 0f);
            ApiAttr.SetAttr(entity, EGameAttrId.atk_base, cfg.AtkBase);
            ApiAttr.SetAttr(entity, EGameAttrId.atk_range_base, cfg.AtkRangeBase);
            ApiAttr.SetAttr(entity, EGameAttrId.turn_speed_base, cfg.TurnSpeedBase);
            ApiAttr.SetAttr(entity, EGameAttrId.loot_range, cfg.LootRange);
            ApiAttr.SetAttr(entity, EGameAttrId.push_resistance, cfg.PushResistance);
            foreach (var skillId in cfg.Skills)
            {
                ApiSkill.AddSkill(entity, skillId);
            }
            // Either flag is enough, so a caller can force a bar for a config that has none but
            // cannot suppress one the config enables.
            if (cfg.ShowHud || showHud)
            {
                GameEvent.Send(MellenexEvtId.HudAddHpBar, entity.creationIndex);
            }
            
            return entity;
        }

        /// <summary>
        /// Creates a bare actor entity. Position and direction each get the same value in all three
        /// slots. A local actor also gets a zero input signal, camera focus and mass 150. If the
        /// named controller is not an ActorController, no view or view position is added, but the
        /// entity is still registered with the battle and its camp.
        /// </summary>
        public static GameEntity CreateActor(string model, Vector3 pos, Vector2 dir, ECamp camp, bool isLocal = false)
        {
            var entity = BattleWorld.CreateEntity();
            entity.AddPosition(pos, pos, pos, 0f, 0f);
            entity.AddDirection(dir, dir, dir, 0f);
            entity.isLocal = isLocal;
            entity.isActor = true;
            if (isLocal)
            {
                Log.Info("创建本地玩家");
                entity.AddInputSignal(Vector2.zero);
            }

            var actor = ApiSource.GetController("actor_controller") as ActorController;
            if (actor != null)
            {
                // Links the controller to the entity by creation index before activating it and
                // loading the model.
                actor.mEntityId = entity.creationIndex;
                actor.Active();
                actor.SetPosition(pos);
                actor.AddModel(model);
                // The view id starts at 0; CreateActorFromCfg overwrites it with the config id.
                entity.AddView(0, actor);
                entity.AddViewPosition(pos);

                if (isLocal)
                {
                    ApiCamera.SetCameraTarget(actor.transform);
                    actor.SetMass(150);
                }
            }
            
            // Runs whether or not a view was attached, so every created actor is registered with
            // the battle and assigned a camp.
            ApiBattle.AddUser(entity.creationIndex);
            ApiCamp.SetCamp(entity, camp);
            
            return entity;
        }

        /// <summary>
        /// A partner is a non-local actor that takes its owner's camp. AddRelation then records the
        /// owner as its master so the link can be removed when the partner dies.
        /// </summary>
        public static GameEntity CreatePartnerFromCfg(GameEntity owner, int cfg_id, Vector3 pos, Vector2 dir)
        {
            GameEntity target = CreateActorFromCfg(cfg_id, pos, dir, ApiCamp.GetCamp(owner), false);
            AddRelation(owner, target);
            return target;
        }

        /// <summary>
        /// Builds a weapon as an entity at its owner's position, in the owner's camp, with a
        /// Superior link back to the owner. Attack comes from the weapon's config id and quality,
        /// and range is copied from the owner. Pierce and catapult add the owner's current value to
        /// the config base, e.g. owner bul_through 1 plus base 2 gives bul_through_base 3. Extra
        /// skills are added after the config skills; a null list adds none.
        /// </summary>
        public static GameEntity CreateWeapon(GameEntity owner, int cfg_id, int quailty = 1, List<int> extarSkills = null)
        {
            if (ApiCfg.GetEquipConfig(cfg_id, out var cfg) == false)
            {
                return null;
            }
            // GetEntityPosition returns a Vector2, which converts to a Vector3 with z set to 0.
            var entity = CreateActor(cfg.Model, GetEntityPosition(owner), Vector2.zero, ApiCamp.GetCamp(owner));
            entity.AddSuperior(owner.creationIndex);
            // CreateActor marks every entity as an actor, so the flag is cleared here for the
            // weapon.
            entity.isActor = false;

            ApiAttr.SetAttr(entity, EGameAttrId.damage_type, (float)cfg.DamageType);
            ApiAttr.SetAttr(entity, EGameAttrId.wp_cd_base, cfg.WpCdBase);
            ApiAttr.SetAttr(entity, EGameAttrId.crit_odds, cfg.CritOdds);
            ApiAttr.SetAttr(entity, EGameAttrId.crit_damage, cfg.CritDamage);
            ApiAttr.SetAttr(entity, EGameAttrId.push_force, cfg.PushForce);
            ApiAttr.SetAttr(entity, EGameAttrId.atk_base, ApiCfg.GetWeaponAtk(cfg_id, quailty));
            ApiAttr.SetAttr(entity, EGameAttrId.atk_range_base, ApiAttr.GetAttr(owner, EGameAttrId.atk_range));
            ApiAttr.SetAttr(entity, EGameAttrId.bul_through_base, ApiAttr.GetAttr(owner, EGameAttrId.bul_through) + cfg.BulThroughBase);
            ApiAttr.SetAttr(entity, EGameAttrId.bul_through_damp, cfg.BulThroughDamp);
            ApiAttr.SetAttr(entity, EGameAttrId.bul_catapult_base, ApiAttr.GetAttr(owner, EGameAttrId.bul_catapult) + cfg.BulCatapultBase);
            ApiAttr.SetAttr(entity, EGameAttrId.bul_catapult_damp, cfg.BulCatapultDamp);
            ApiAttr.SetAttr(entity, EGameAttrId.explode_range_base, cfg.ExplodeRangeBase);
            ApiAttr.SetAttr(entity, EGameAttrId.bul_rebound_base, cfg.BulReboundBase);
            ApiAttr.SetAttr(entity, EGameAttrId.bul_rebound_damp, cfg.BulReboundDamp);
            
            foreach (var skillId in cfg.Skills)
            {
                ApiSkill.AddSkill(entity, skillId);
            }
            if (extarSkills != null)
            {
                foreach (var skillId in extarSkills)
                {
                    ApiSkill.AddSkill(entity, skillId);
                }
            }

            return entity;
        }

        public static GameEntity GetEntityByCreationIndex(int index)
        {
            return BattleWorld.Instance.mGameContext.GetEntityWithID(index);
        }
        
        /// <summary>
        /// Maps collider ids to entity creation indices. It exists only between InitModel and
        /// DisposeModel. Registering an id again overwrites the old entry, and unregistering an
        /// unknown id does nothing.
        /// </summary>
        Dictionary<int, int> mColliderEntityMap;
        public void RegColliderEntityMap(int colId, int entityId)
        {
            mColliderEntityMap[colId] = entityId;
        }
        public void UnregColliderEntityMap(int colId)
        {
            mColliderEntityMap.Remove(colId);
        }

        /// <summary>
        /// Returns null both when the collider id is unmapped and when the mapped entity can no
        /// longer be found.
        /// </summary>
        public static GameEntity GetEntityByColliderId(int colId)
        {
            if (Instance.mColliderEntityMap.TryGetValue(colId, out var eid))
            {
                return GetEntityByCreationIndex(eid);
            }
            return null;
        }

        /// <summary>
        /// A null entity or one without a position gives a zero vector without logging, unlike the
        /// id overload below.
        /// </summary>
        public static Vector2 GetEntityPosition(GameEntity owner)
        {
            if (owner == null)
            {
                return Vector2.zero;
            }
            if (owner.hasPosition == false)
            {
                return Vector2.zero;
            }
            return owner.position.Value;
        }
        
        /// <summary>
        /// Logs an error when no entity has this id, then falls back to a zero vector.
        /// </summary>
        public static Vector2 GetEntityPosition(int entityId)
        {
            var entity = GetEntityByCreationIndex(entityId);
            if (entity == null)
            {
                Log.Error("GameEntity owner=null");
                return Vector2.zero;
            }
            
            if (entity.hasPosition == false)
            {
                return Vector2.zero;
            }
            return entity.position.Value;
        }

        public static Vector2 GetEntityViewPosition(GameEntity owner)
        {
            if (owner == null)
            {
                Log.Error("GameEntity owner=null");
                return Vector2.zero;
            }
            
            if (owner.hasViewPosition == false)
            {
                return Vector2.zero;
            }
            return owner.viewPosition.Value;
        }

        public static Vector2 GetEntityDirection(GameEntity owner)
        {
            if (owner == null)
            {
                Log.Error("GameEntity owner=null");
                return Vector2.zero;
            }
            
            if (owner.hasDirection == false)
            {
                return Vector2.zero;
            }
            return owner.direction.Value;
        }

        /// <summary>
        /// Falls back to Vector2.right when either entity is null, has no ID or has no position.
        /// Otherwise it returns the normalized offset from `from` to `to`; equal positions give a
        /// zero vector.
        /// </summary>
        public static Vector2 GetDirBetween(GameEntity from, GameEntity to)
        {
            if (EntityNull(from) || EntityNull(to))
            {
                Log.Error("GameEntity owner=null or target=null");
                return Vector2.right;
            }
            
            if (from.hasPosition == false ||
                to.hasPosition == false)
            {
                return Vector2.right;
            }
            return (to.position.Value - from.position.Value).normalized;
        }

        /// <summary>
        /// Resolves an entity to its owner, e.g. a weapon from CreateWeapon to the actor that holds
        /// it. The entity itself is returned when it has no superior or the superior cannot be
        /// found; only a null input returns null.
        /// </summary>
        public static GameEntity GetSuperior(GameEntity owner)
        {
            if (owner == null)
            {
                return null;
            }
            if (owner.hasSuperior == false)
            {
                return owner;
            }
            var superior = GetEntityByCreationIndex(owner.superior.id);
            if (superior != null)
            {
                return superior;
            }
            return owner;
        }

        /// <summary>
        /// Teleports the entity: it updates only the position, view-position and view components
        /// that are present. The position's three vectors are all set to pos and its two floats are
        /// reset to 0.
        /// </summary>
        public static void SetEntityPosition(GameEntity owner, Vector2 pos)
        {
            if (owner == null)
            {
                return;
            }
            if (owner.hasPosition)
            {
                owner.ReplacePosition(pos, pos, pos, 0f, 0f);
            }
            if (owner.hasViewPosition)
            {
                owner.ReplaceViewPosition(pos);
            }
            if (owner.hasView)
            {
                owner.view.Value.SetPosition(pos);
            }
        }

        /// <summary>
        /// Reads the view's mDirection as a facing factor and defaults to 1.0 when there is no
        /// entity or view.
        /// </summary>
        public static float GetEntityFlip(GameEntity owner)
        {
            if (owner == null)
            {
                Log.Error("GameEntity owner=null");
                return 1.0f;
            }
            
            if (owner.hasView == false)
            {
                return 1.0f;
            }
            
            return owner.view.Value.mDirection;
        }

        public static bool IsEntityAlive(int entityId)
        {
            return IsEntityAlive(GetEntityByCreationIndex(entityId));
        }
        
        /// <summary>
        /// An entity counts as alive only when it is non-null, not dead, not fallen down and still
        /// has its ID component.
        /// </summary>
        public static bool IsEntityAlive(GameEntity owner)
        {
            if (owner == null)
            {
                return false;
            }
            
            return owner.isDeath == false && owner.isFallDown == false && EntityNull(owner) == false;
        }

        /// <summary>
        /// Only sets the death flag; ids with no entity, or with an entity lacking an ID, are
        /// ignored.
        /// </summary>
        public static void KillEntity(int entityId)
        {
            var entity = GetEntityByCreationIndex(entityId);
            if (EntityNull(entity))
            {
                return;
            }
            entity.isDeath = true;
        }

        /// <summary>
        /// Flags every not-yet-dead member of the camp's group as dead; a missing group does
        /// nothing.
        /// </summary>
        public static void KillAllCampEntities(ECamp camp)
        {
            IGroup<GameEntity> campGroup = ApiCamp.GetCampGroup(camp);
            if (campGroup == null)
            {
                return;
            }

            foreach (GameEntity e in campGroup.GetEntities())
            {
                if (e.isDeath == false)
                {
                    e.isDeath = true;
                }
            }
        }

        /// <summary>
        /// Clears both death flags and removes all projectiles in the battle, not only this
        /// entity's. It then calls ModActorHp with the current hp_lost, e.g. 30, and notifies
        /// listeners with the entity's creation index. The entity must not be null.
        /// </summary>
        public static void ReviveEntity(GameEntity e)
        {
            e.isDeath = false;
            e.isFallDown = false;
            ApiEmit.KillAllProjectile();
            ApiAttr.ModActorHp(e, ApiAttr.GetAttr(e, EGameAttrId.hp_lost));
            e.Revive();
            
            ApiBattle.SendBattleEvt(MellenexEvtId.OnActorRevive, e.creationIndex);
        }

        /// <summary>
        /// An entity without an ID component counts as null here, so alive checks and kill calls
        /// treat it as gone.
        /// </summary>
        public static bool EntityNull(GameEntity owner)
        {
            if (owner == null)
            {
                return true;
            }

            if (owner.hasID == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for an entity that is not alive. An existing force keeps a blended
        /// direction: the normalized sum of old and new, e.g. (1,0,0) and (0,1) give about
        /// (0.707,0.707,0). Strength, duration, acceleration and start time (Time.time) are
        /// replaced by the new call's values.
        /// </summary>
        public static bool AddForce(GameEntity target, Vector2 dir, float force, float duration, float acc = 0)
        {
            if (IsEntityAlive(target) == false)
            {
                return false;
            }
            
            if (target.hasForce)
            {
                target.ReplaceForce((target.force.dir + new Vector3(dir.x, dir.y, 0)).normalized, force, duration, Time.time, acc);
            }
            else
            {
                target.ReplaceForce(new Vector3(dir.x, dir.y, 0), force, duration, Time.time, acc);
            }

            return true;
        }

        /// <summary>
        /// Scales the push by 1 minus push_resistance, e.g. 10 with resistance 0.25 becomes 7.5,
        /// and a resistance of 1 or more cancels it. The acceleration is -force/0.2 (-37.5 for
        /// 7.5), the rate that takes 7.5 down to 0 over the 0.2 s duration.
        /// </summary>
        public static void DoPushForce(GameEntity target, Vector2 dir, float force)
        {
            if (IsEntityAlive(target) == false)
            {
                return;
            }
            var pushResi = ApiAttr.GetAttr(target, EGameAttrId.push_resistance);
            force *= 1 - pushResi;
            if (force <= 0)
            {
                return;
            }
            AddForce(target, dir, force, 0.2f, -force / 0.2f);
        }

        /// <summary>
        /// Opens UiPopDialog with the given texts, callbacks and button visibility.
        /// </summary>
        public static void PopupWindow(string title, string info, System.Action confirmAction, System.Action cancleAction = null
            , bool showCancle = true, bool showConfirm = true)
        {
            GameModule.UI.ShowUI<UiPopDialog>(title, info, confirmAction, cancleAction, showCancle, showConfirm);
        }

        /// <summary>
        /// Spawns count drop controllers by name, each placed by CircleDiffusion from its index and
        /// count/15. That is integer division, so 10 items give 0 and 30 give 2. Each drop is
        /// activated with no rotation and given the same rate.
        /// </summary>
        public static void DropItem(string dropName, float rate, Vector2 pos, int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Vector2 pos2 = CircleDiffusion.GetRandomPositionInCircle(i, count / 15, pos);
                DropItemController item = ApiSource.GetController(dropName) as DropItemController;
                item.Active(pos2, Quaternion.identity);
                item.SetSelfRate(rate);
            }
        }

        /// <summary>
        /// The collider map and relation tables, with the death listener, are set up before the
        /// battle world starts, so they exist once world systems run.
        /// </summary>
        protected override void Init()
        {
            InitModel();
            InitApi();
            InitRelation();
            BattleWorld.Instance.StartBattleWorld();
        }

        /// <summary>
        /// Clears the map and relation tables and removes the death listener before stopping the
        /// battle world.
        /// </summary>
        public override void Dispose()
        {
            DisposeModel();
            DisposeApi();
            DisposeRelation();
            BattleWorld.Instance.StopBattleWorld();
        }

        /// <summary>
        /// These per-frame methods only forward to BattleWorld, so the host must call each of them
        /// in its matching Unity phase.
        /// </summary>
        public void Update()
        {
            BattleWorld.Instance.UpdateWorld();
        }
        public void FixedUpdate()
        {
            BattleWorld.Instance.FixedUpdateWorld();
        }

        public void LateUpdate()
        {
            BattleWorld.Instance.LateUpdateWorld();
        }

        protected void InitModel()
        {
            mColliderEntityMap = new Dictionary<int, int>();
        }

        protected void DisposeModel()
        {
            mColliderEntityMap.Clear();
            mColliderEntityMap = null;
        }

        #region 实体关系

        // Master。
        Dictionary<int, List<int>> mMasterDict;
        /// <summary>
        /// Maps a partner's creation index to its master's. It is the reverse of mMasterDict, which
        /// lists each master's partners, and both are kept in step by AddRelation and the death
        /// handler.
        /// </summary>
        Dictionary<int, int> mPartnerDict;
        
        /// <summary>
        /// Subscribes to OnActorDead so a partner's relation entries are dropped when it dies.
        /// </summary>
        void InitRelation()
        {
            mMasterDict = new Dictionary<int, List<int>>();
            mPartnerDict = new Dictionary<int, int>();
            GameEvent.AddEventListener<int>(MellenexEvtId.OnActorDead, RelationOnActorDead);
        }
        
        void DisposeRelation()
        {
            mMasterDict.Clear();
            mPartnerDict.Clear();
            GameEvent.RemoveEventListener<int>(MellenexEvtId.OnActorDead, RelationOnActorDead);
        }
        
        /// <summary>
        /// Creates the master's list on its first partner. Adding a partner again appends it to the
        /// list again and overwrites its master entry.
        /// </summary>
        public static void AddRelation(int masterId, int partnerId)
        {
            if (Instance.mMasterDict.ContainsKey(masterId) == false)
            {
                Instance.mMasterDict.Add(masterId, new List<int>());
            }
            Instance.mMasterDict[masterId].Add(partnerId);
            Instance.mPartnerDict[partnerId] = masterId;
        }

        public static void AddRelation(GameEntity master, GameEntity partner)
        {
            AddRelation(master.creationIndex, partner.creationIndex);
        }

        /// <summary>
        /// Handles only the partner side. The dead partner's first occurrence is removed from its
        /// master's list, and a dead master's own list is left in place.
        /// </summary>
        void RelationOnActorDead(int entityId)
        {
            // 从 mPartnerDict 移除。
            if (mPartnerDict.ContainsKey(entityId))
            {
                var masterId = mPartnerDict[entityId];
                mMasterDict[masterId].Remove(entityId);
                mPartnerDict.Remove(entityId);
            }
        }

        #endregion
    }
}
