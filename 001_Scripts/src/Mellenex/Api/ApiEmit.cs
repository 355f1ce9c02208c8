/*
 * Builds projectiles from emit settings: an EmitData is filled from a table row or passed in by
 * the caller, its start position and angle are resolved from the caster, the target or custom
 * values, and Fire spawns one projectile entity per shot, spreading shots over time with ApiTime
 * delays. Every shot of one emit reads and advances the same EmitData, so position, angle and
 * local offsets move on from shot to shot, and the data returns to the pool after the last delayed
 * shot. Hitlist helpers record struck entities by creation index, and KillAllProjectile ends every
 * live projectile.
 */
using System.Collections.Generic;
using System.Linq;
using Mellenex.Data;
using Mellenex.Game;
using Entitas;
using GameBase;
using GameConfig;
using emit = GameConfig.emit;
using GameLogic;
using Sirenix.Utilities;
using Unity.Mathematics;
using UnityEngine;
using QFramework;
using TEngine;
using Log = TEngine.Log;
using Random = UnityEngine.Random;

namespace Mellenex.Api
{
    /// <summary>
    /// 一个决定发射物如何创建的系统，会通过配置指定对象池等细节
    /// </summary>
    public class ApiEmit : Singleton<ApiEmit>
    {
        /// <summary>
        /// Pool built in Init with 100 EmitData objects made ahead; each recycled object is passed
        /// through Reset.
        /// </summary>
        private SimpleObjectPool<EmitData> mEmitDataPool;

        // 发射物创建时会创建一个子弹类型的实体，这个 Group 是场景内的所有子弹
        private IGroup<GameEntity> mProjectileGroup;
        
        protected override void Init()
        {
            mEmitDataPool = new SimpleObjectPool<EmitData>(() => new EmitData(), emitData => emitData.Reset(), 100);
            // Group of entities that have Projectile and lack Death, which KillAllProjectile
            // walks.
            mProjectileGroup =
                BattleWorld.Instance.mGameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile)
                    .NoneOf(GameMatcher.Death));
        }

        public override void Dispose()
        {
            mEmitDataPool.Clear();
            mEmitDataPool = null;
        }

        public static EmitData NewEmitData()
        {
            return Instance.mEmitDataPool.Allocate();
        }
        
        public static EmitData NewEmitDataFromConfig(int emitId)
        {
            // Data is filled from the emit table row; when CopyFromTable fails, null is returned
            // instead of the data.
            EmitData data = Instance.mEmitDataPool.Allocate();
            if (!data.CopyFromTable(emitId))
            {
                return null;
            }
            return data;
        }

        public static void RecycleEmitData(EmitData emitData)
        {
            // Data already handed to a create or copy method must not be recycled here as well,
            // because CreateEmitExecute schedules its own recycle.
            Instance.mEmitDataPool.Recycle(emitData);
        }
        
        public static void CreateEmit(GameEntity caster, GameEntity target, int emitId, EmitData cfg = null)
        {
            // No position and an angle of 0 are passed, so a Custom position mode falls back to
            // the caster, since GetEmitPosition treats a default custom position as unset.
            CreateEmitExecute(caster, target, emitId, default, default, cfg);
        }
        
        public static void CreateEmit(GameEntity caster, GameEntity target, int emitId, Vector3 position, float angle = 0, EmitData cfg = null)
        {
            CreateEmitExecute(caster, target, emitId, position, angle, cfg);
        }
        
        public static void CreateEmit(GameEntity caster, GameEntity target, int emitId, Vector3 position, Vector2 dir = default, EmitData cfg = null)
        {
            CreateEmitExecute(caster, target, emitId, position, dir.Vec2ToAngle(), cfg);
        }
        
        public static EmitData CopyEmit(GameEntity caster, GameEntity target, int emitId, EmitData cfg = null)
        {
            // 因为是通过碰撞等系统传入位置信息的，所以这里创建发射物需要根据相关配置产生对应的数据
            // 避免出现伤害、抛射等信息丢失的情况
            EmitData emitData = cfg ?? NewEmitDataFromConfig(emitId);
            // A null here means no cfg was given and the table row could not be copied.
            if (emitData == null) return null;
            // Marking the data as a copy stops CreateEmitExecute from adding the caster's branch
            // bonus shots a second time.
            emitData.mIsCopy = true;
            return CreateEmitExecute(caster, target, emitId, default, default, emitData);
        }
        
        public static EmitData CopyEmit(GameEntity caster, GameEntity target, int emitId, Vector3 position, float angle,
            EmitData cfg = null)
        {
            // 因为是通过碰撞等系统传入位置信息的，所以这里创建发射物需要根据相关配置产生对应的数据
            // 避免出现伤害、抛射等信息丢失的情况
            EmitData emitData = cfg ?? NewEmitDataFromConfig(emitId);
            if (emitData == null) return null;
            emitData.mIsCopy = true;
            // Both start and follow position modes become Custom so every shot uses the given
            // position; a position of exactly zero still falls back to the caster in
            // GetEmitPosition.
            emitData.InitPos = emit.PosMod.Custom;
            emitData.FollowPos = emit.PosMod.Custom;
            return CreateEmitExecute(caster, target, emitId, position, angle, emitData);
        }
        
        public static EmitData CopyEmit(GameEntity caster, GameEntity target, int emitId, Vector3 position, Vector2 dir,
            EmitData cfg = null)
        {
            // 因为是通过碰撞等系统传入位置信息的，所以这里创建发射物需要根据相关配置产生对应的数据
            // 避免出现伤害、抛射等信息丢失的情况
            EmitData emitData = cfg ?? NewEmitDataFromConfig(emitId);
            if (emitData == null) return null;
            emitData.mIsCopy = true;
            emitData.InitPos = emit.PosMod.Custom;
            emitData.FollowPos = emit.PosMod.Custom;
            return CreateEmitExecute(caster, target, emitId, position, dir.Vec2ToAngle(), emitData);
        }
        
        public static bool IsInHitlist(GameEntity attacker, GameEntity target)
        {
            if (attacker == null || target == null)
            {
                return false;
            }

            if (!attacker.hasHitlist)
            {
                return false;
            }

            // Hitlists hold creation indexes, so membership is checked by the target's creation
            // index.
            return attacker.hitlist.Value.Contains(target.creationIndex);
        }

        public static void AddToHitlist(GameEntity atkEntity, GameEntity target)
        {
            // Both arguments must be non-null; the first hit on an entity with no hitlist takes a
            // set from ApiSource's pool and attaches it as a new Hitlist component.
            if (atkEntity.hasHitlist)
            {
                atkEntity.hitlist.Value.Add(target.creationIndex);
            } 
            else
            {
                var container = Singleton<ApiSource>.Instance.mList_HashSet_int_Pool.Allocate();
                container.Add(target.creationIndex);
                atkEntity.AddHitlist(container);
            }
        }

        public static void KillAllProjectile()
        {
            // Returns without work when the singleton is not valid or Init has not built the
            // group.
            if (!ApiEmit.IsValid || Instance.mProjectileGroup == null)
            {
                return;
            }
            
            // GetEntities gives an array snapshot, so entities that leave the group as Death is
            // set do not disturb the loop.
            var entities = Instance.mProjectileGroup.GetEntities();
            foreach (var entity in entities)
            {
                entity.isDeath = true;
            }
        }
        
        private static EmitData CreateEmitExecute(GameEntity caster, GameEntity target, int emitId, Vector3 position = default,
            float angle = 0, EmitData cfg = null)
        {
            // Without a caster nothing is fired and null is returned.
            if (caster == null)
            {
                return null;
            }

            EmitData emitData;
            if (cfg == null)
            {
                // With no cfg, fresh pooled data is filled from the table; a failed copy returns
                // null.
                emitData = Instance.mEmitDataPool.Allocate();
                if (!emitData.CopyFromTable(emitId))
                {
                    return null;
                }
            }
            else
            {
                emitData = cfg;
            }

            emitData.ex_caster = caster;
            emitData.ex_target = target;
            emitData.custom_position = position;
            emitData.custom_angle = angle;

            // The branch bonus is added only to non-copy emits. For a caster whose bul_branch
            // attribute is 2, FireCount grows by 2, and when FireRotLocal is empty it becomes the
            // range -15 to 15, so each later shot turns its local angle by a random amount within
            // that range.
            if (!emitData.mIsCopy)
            {
                // 检查是否具有分支功能
                var branchAttrValue = ApiAttr.GetAttr(caster, EGameAttrId.bul_branch);
                if (branchAttrValue > 0)
                {
                    emitData.FireCount += (int)branchAttrValue;
                    emitData.FireRotLocal = !emitData.FireRotLocal.IsEmpty()
                        ? emitData.FireRotLocal
                        : new List<float>() { -5 * branchAttrValue - 5, 5 * branchAttrValue + 5 };
                }
            }


            // 计算发射物初始位置与角度
            emitData.cur_pos = GetEmitPosition(caster, target, ref emitData, emitData.InitPos, emitData.cur_pos);
            // The angle is resolved after the position because the Target and Atker direction
            // modes measure from cur_pos; the current values are the fallback when a mode cannot
            // be resolved.
            emitData.cur_angle = GetEmitAngle(caster, target, ref emitData, emitData.InitDir, emitData.cur_angle);
            // 计算发射物本地坐标与角度
            emitData.cur_pos_local = emitData.LocalPos;
            // With two LocalAngle values the starting local angle is random between them; Fire
            // adds this local angle to each shot's world angle.
            emitData.cur_angle_local = CacluRandomList(emitData.LocalAngle);

            // Listeners get the prepared EmitData before any projectile exists, keyed by the
            // caster's creation index.
            ApiBattle.SendBattleEvt(MellenexEvtId.OnEmitReady, caster.creationIndex, emitData);

            // 依照子弹出场间隔时间依次发射
            float delay = 0;
            float maxDelay = 0;
            for (int i = 0; i < emitData.FireCount; i++)
            {
                // Shot i waits the interval times i, so FireInterval [0.2] with FireCount 3 gives
                // delays 0, 0.2 and 0.4; with two values the interval is rolled anew for each
                // shot.
                delay = CacluRandomList(emitData.FireInterval) * i;
                maxDelay = Mathf.Max(maxDelay, delay);
                // A zero delay fires within this call; later shots run through ApiTime.Delay and
                // all capture the same EmitData.
                if (delay > 0)
                {
                    ApiTime.Delay(delay, () => { Instance.Fire(ref emitData); });
                }
                else
                {
                    Instance.Fire(ref emitData);
                }
            }

            // 全部发射完毕后回收发射物数据
            ApiTime.Delay(maxDelay + 0.1f, () => { Instance.mEmitDataPool.Recycle(emitData); });

            // The returned EmitData, including any cfg the caller passed, goes back to the pool
            // 0.1 after the longest delay (0.5 in the example above), so callers must not use it
            // past that point.
            return emitData;
        }
        
        private void Fire(ref EmitData emitData)
        {
            // A shot is skipped when the data is null or ApiBattle.GetUser finds nothing for the
            // caster's creation index; the check runs at shot time, so it also applies to delayed
            // shots.
            if (emitData == null || ApiBattle.GetUser(emitData.ex_caster.creationIndex) is null)
            {
                return;
            }
            
            GameEntity atkEntity = emitData.ex_caster;
            GameEntity target = emitData.ex_target;
            Vector2 firePosition = Vector2.zero;
            float fireAngle = 0;
            // Size is rolled once per shot and used for both the effect scale and the hit shape.
            float fireSize = CacluRandomList(emitData.Size);

            // The first shot keeps the position and angle found in CreateEmitExecute; later shots
            // re-resolve them with the follow modes, falling back to the values advanced by
            // earlier shots.
            if (emitData.cur_fire_count > 0)
            {
                // 移动发射物发射位置与发射角度
                emitData.cur_pos = GetEmitPosition(atkEntity, target, ref emitData, emitData.FollowPos, emitData.cur_pos);
                emitData.cur_angle = GetEmitAngle(atkEntity, target, ref emitData, emitData.FollowDir, emitData.cur_angle);
            }

            fireAngle = emitData.cur_angle + emitData.cur_angle_local;
            // The local offset is rotated by the shot angle before the base position is added, so
            // LocalPos is measured in the shot's own frame; at angle 0 it is added unchanged.
            firePosition = ((float2)emitData.cur_pos_local).Rotate(fireAngle) + (float2)emitData.cur_pos;
            float2 fireDir = ((float2)Vector2.right).Rotate(fireAngle);

            GameEntity atkEntityProj = ApiWorld.CreateEntity();
            atkEntityProj.isSimpleMove = true;
            atkEntityProj.isOptimizeHitPos = emitData.Optimize;
            atkEntityProj.isProjectile = true;
            atkEntityProj.AddPosition(firePosition, firePosition, firePosition, 0, 0);
            atkEntityProj.AddDirection(fireDir, fireDir, fireDir, 0);
            // LifeTime is in milliseconds: a LifeTime of 1500 sets death 1.5 seconds after now.
            atkEntityProj.AddDelayDeath(Time.time + emitData.LifeTime * 0.001f);
            atkEntityProj.AddDeathEffect(emitData.DeathEffect);
            atkEntityProj.AddHitEffect(emitData.HitEffect);
            atkEntityProj.AddEmitId(emitData.Id);
            if (atkEntity != null)
            {
                // The caster's creation index is stored as the projectile's superior.
                atkEntityProj.ReplaceSuperior(atkEntity.creationIndex);
            }

            if (emitData.LockTarget && target != null)
            {
                // Target locking needs both the LockTarget flag and a target.
                atkEntityProj.AddLockTargetMove(target.creationIndex);
            }

            if (emitData.HitResetInterval > 0)
            {
                // The hitlist reset period is stored together with its first due time, one period
                // from now.
                atkEntityProj.AddHitlistReset(emitData.HitResetInterval, Time.time + emitData.HitResetInterval);
            }

            ApiCamp.SetCamp(atkEntityProj, ApiCamp.GetCamp(atkEntity));
            // 如果发射物具有击中名单
            if (emitData.ex_hitlist is { Count: > 0 })
            {
                // ToHashSet makes a new set, so each projectile gets its own hitlist seeded from
                // ex_hitlist.
                atkEntityProj.AddHitlist(emitData.ex_hitlist.ToHashSet());
            }
            
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.speed_base, CacluRandomList(emitData.Speed));
            // Damage scales with the caster's current atk: atk 100 and DamageRate 1.5 give
            // atk_base 150. The other base values and the copied damp, crit, damage type and push
            // values also come from the caster at shot time.
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.atk_base, ApiAttr.GetAttr(atkEntity, EGameAttrId.atk) * emitData.DamageRate);
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.atk_range_base, ApiAttr.GetAttr(atkEntity, EGameAttrId.atk_range));
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.bul_through_base, ApiAttr.GetAttr(atkEntity, EGameAttrId.bul_through));
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.bul_catapult_base, ApiAttr.GetAttr(atkEntity, EGameAttrId.bul_catapult));
            ApiAttr.SetAttr(atkEntityProj, EGameAttrId.bul_rebound_base, ApiAttr.GetAttr(atkEntity, EGameAttrId.bul_rebound));
            ApiAttr.CopyAttr(EGameAttrId.bul_through_damp, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.bul_catapult_damp, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.bul_rebound_damp, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.damage_type, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.crit_damage, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.crit_odds, atkEntity, atkEntityProj);
            ApiAttr.CopyAttr(EGameAttrId.push_force, atkEntity, atkEntityProj);
            
            // The same camp value from CampType is given to both camp arguments of the attacker
            // shape below.
            var targetCamp = GetEmitTargetCamp(atkEntity, emitData, emitData.CampType);
            
            // A positive LaserLength spawns line effects and a laser attacker; otherwise regular
            // effects and a circle attacker are used.
            if (emitData.LaserLength > 0)
            {
                // Slots stay null for models whose line effect could not be created.
                var pointEffects = new LineEffectController[emitData.Model.Count];
                for (int i = 0; i < emitData.Model.Count; i++)
                {
                    var shape = emitData.Model[i];
                    
                    var effect = ApiEffect.CreateLineEffect(shape, firePosition, default, null, atkEntityProj);
                    if (effect != null)
                    {
                        effect.SetSize(fireSize);
                        effect.SetDeadWithEntity(true);
                        effect.ClearPoints();
                        pointEffects[i] = effect;
                    }
                }
                
                // The caster's anchor is given to the laser only when shots start at the attacker;
                // other position modes pass null.
                atkEntityProj.AddAttackerLaser(atkEntityProj.creationIndex, fireSize, emitData.LaserLength, targetCamp, targetCamp, pointEffects, emitData.InitPos == emit.PosMod.Atker ? atkEntity.GetAnchor(emitData.Anchor) : null, new List<GameEntity>(5));
            }
            else
            {
                foreach (var shape in emitData.Model)
                {
                    // Effects face the shot direction, are scaled by the rolled size, and are tied
                    // to the projectile entity's lifetime.
                    var effect = ApiEffect.CreateEffect(shape, firePosition, ((Vector2)fireDir).Vec2ToQuaternion(), null, atkEntityProj);
                    if (effect != null)
                    {
                        effect.SetScale(fireSize);
                        effect.SetDeadWithEntity(true);
                    }
                }
                
                atkEntityProj.AddAttackerCircle(atkEntityProj.creationIndex, fireSize, targetCamp, targetCamp);
            }

            // 为发射物添加脚本
            foreach (var scriptName in emitData.Scripts)
            {
                // Each name in Scripts is attached as an action on the projectile.
                ApiBattle.AddAction(atkEntityProj, scriptName);
            }

            // Advance for the next shot: with FireRot [10] each shot's world angle is 10 more than
            // the last, and FireMove shifts the base position by a fixed step.
            emitData.cur_fire_count++;
            emitData.cur_angle += CacluRandomList(emitData.FireRot);
            emitData.cur_angle_local += CacluRandomList(emitData.FireRotLocal);
            emitData.cur_pos += emitData.FireMove;
            emitData.cur_pos_local += emitData.FireMoveLocal;
            
            // Listeners get the new projectile after it is fully set up.
            ApiBattle.SendBattleEvt(MellenexEvtId.OnBulletCreated, atkEntity.creationIndex, atkEntityProj);
        }

        private static int GetEmitTargetCamp(GameEntity caster, EmitData emitData, emit.CampRelation relation)
        {
            switch (relation)
            {
                // Any has no single camp, so it is logged and 0 is returned; values outside the
                // listed cases throw.
                case emit.CampRelation.Any:
                    Log.Error($"ApiEmit.GetEmitTargetCamp:{relation} is not supported, emit id={emitData.Id}");
                    return 0;
                case emit.CampRelation.Self:
                    return ApiCamp.GetCampBit(caster);
                case emit.CampRelation.Enemy:
                    return ApiCamp.GetEnemyCampBit(caster);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(relation), $"不支持的 CampRelation 值 {relation}");
            }
        }

        private static Vector2 GetEmitPosition(GameEntity caster, GameEntity target, ref EmitData emitData, emit.PosMod posMod, Vector2 defaulPos)
        {
            // A Custom position is used only when it is not the default zero vector; otherwise the
            // mode becomes Atker.
            if (posMod == emit.PosMod.Custom)
            {
                if (emitData.custom_position != default)
                {
                    return emitData.custom_position;
                }

                posMod = emit.PosMod.Atker;
            }

            if (posMod == emit.PosMod.Atker)
            {
                if (caster != null)
                {
                    // With no Anchor name the entity position is used, else the named anchor's
                    // position.
                    return emitData.Anchor.IsNullOrWhitespace() ? ApiWorld.GetEntityPosition(caster) : caster.GetAnchorPos(emitData.Anchor);
                }
            } 
            else if (posMod == emit.PosMod.Target)
            {
                if (target != null)
                {
                    return emitData.Anchor.IsNullOrWhitespace() ? ApiWorld.GetEntityPosition(target) : target.GetAnchorPos(emitData.Anchor);
                }
            } 
            else if (posMod == emit.PosMod.Fixed)
            {
                return emitData.Position;
            }

            // Also reached when the caster or target needed by the chosen mode is null.
            return defaulPos;
        }

        private static float GetEmitAngle(GameEntity caster, GameEntity target, ref EmitData emitData, emit.DirMode dirMode, float defaulAngle)
        {
            if (dirMode == emit.DirMode.Target)
            {
                if (target != null)
                {
                    // The angle points from the current emit position to the target's body anchor.
                    return (target.GetAnchorPos(EAnchorId.anchor_body) - emitData.cur_pos).normalized.Vec2ToAngle();
                }
            }
            else if (dirMode == emit.DirMode.Atker)
            {
                if (caster != null)
                {
                    return (caster.GetAnchorPos(EAnchorId.anchor_body) - emitData.cur_pos).normalized.Vec2ToAngle();
                }
            } 
            else if (dirMode == emit.DirMode.Fixed)
            {
                return emitData.Angle;
            }

            return defaulAngle;
        }

        private static float CacluRandomList(List<float> randomList)
        {
            // Rolls a value from a config list: null or empty gives 0, one entry gives that entry,
            // and two or more give a random value between the first two, so [2, 5] yields
            // something from 2 to 5 and later entries are ignored.
            if (randomList is not { Count: > 0 })
            {
                return 0;
            }

            if (randomList.Count == 1)
            {
                return randomList[0];
            }

            if (randomList.Count >= 2)
            {
                return Random.Range(randomList[0], randomList[1]);
            }

            return 0;
        }
    }
}
