/*
 * Exposes attribute, world, picking, emit, damage, skill and buff calls from the Api classes as
 * extension methods on GameEntity, so an entity can be written as the receiver. Each method makes
 * one Api call and returns that call's result, and no state is kept here. Every method except
 * GetEntityByCreationIndex passes its entity on as the first argument.
 */
using System.Collections.Generic;
using GameConfig.item;
using Mellenex.Api;
using Mellenex.Data;
using UnityEngine;

namespace Mellenex.Game
{
    // 武器脚本以扩展方法的写法调用 Api（mOwner.GetAttr(...) 等）；Api 类是单例不能放扩展方法，这里转发
    public static class GameEntityApiExtension
    {
        public static float GetAttr(this GameEntity e, int id)
        {
            return ApiAttr.GetAttr(e, id);
        }

        public static void SetAttr(this GameEntity e, int id, float value)
        {
            ApiAttr.SetAttr(e, id, value);
        }

        public static void ModAttr(this GameEntity e, int id, float value)
        {
            ApiAttr.ModAttr(e, id, value);
        }

        public static GameEntity GetSuperior(this GameEntity e)
        {
            return ApiWorld.GetSuperior(e);
        }

        public static Vector2 GetEntityPosition(this GameEntity e)
        {
            return ApiWorld.GetEntityPosition(e);
        }

        public static bool IsEntityAlive(this GameEntity e)
        {
            return ApiWorld.IsEntityAlive(e);
        }

        /// <summary>
        /// The receiver is not passed on and only id decides the result, so any entity can serve as
        /// the receiver.
        /// </summary>
        public static GameEntity GetEntityByCreationIndex(this GameEntity e, int id)
        {
            return ApiWorld.GetEntityByCreationIndex(id);
        }

        public static void DoPushForce(this GameEntity e, Vector2 dir, float force)
        {
            ApiWorld.DoPushForce(e, dir, force);
        }

        /// <summary>
        /// sortMode defaults to Nearest here and in the From overload. num has no default in this
        /// overload, so every caller must give it.
        /// </summary>
        public static List<GameEntity> PickEnemyInRange(this GameEntity e, float range, int num,
            EPickSortMode sortMode = EPickSortMode.Nearest)
        {
            return ApiPicker.PickEnemyInRange(e, range, num, sortMode);
        }

        // 不给 num 时选范围内全部（99，同 skill_10）
        public static List<GameEntity> PickEnemyInRangeFrom(this GameEntity e, Vector2 from, float range, int num = 99,
            EPickSortMode sortMode = EPickSortMode.Nearest)
        {
            return ApiPicker.PickEnemyInRangeFrom(e, from, range, num, sortMode);
        }

        public static void CreateEmit(this GameEntity e, GameEntity target, int emitId, EmitData cfg = null)
        {
            ApiEmit.CreateEmit(e, target, emitId, cfg);
        }

        /// <summary>
        /// This overload takes an explicit position and angle, with angle 0 when omitted. A call
        /// with only target and emitId binds to the overload above, because position is required
        /// here.
        /// </summary>
        public static void CreateEmit(this GameEntity e, GameEntity target, int emitId, Vector3 position, float angle = 0, EmitData cfg = null)
        {
            ApiEmit.CreateEmit(e, target, emitId, position, angle, cfg);
        }

        /// <summary>
        /// hitPoint defaults to Vector2 zero, damageType to None and customRate to 1. C# copies
        /// these defaults into each call site, so a caller that omits them passes exactly these
        /// values to ApiBattle.DoDamage.
        /// </summary>
        public static void DoDamage(this GameEntity caster, GameEntity source, GameEntity target, Vector2 hitPoint = default,
            DamageType damageType = DamageType.None, int skillId = 0, int buffId = 0, bool showDmgText = true, float customRate = 1)
        {
            ApiBattle.DoDamage(caster, source, target, hitPoint, damageType, skillId, buffId, showDmgText, customRate);
        }

        public static bool HasSkill(this GameEntity e, int skillId)
        {
            return ApiSkill.HasSkill(e, skillId);
        }

        public static bool AddBuff(this GameEntity e, GameEntity caster, int buffId, float layerCount = 0, float duration = 0)
        {
            return ApiBuff.AddBuff(e, caster, buffId, layerCount, duration);
        }

        /// <summary>
        /// layerCount is an int here, while AddBuff takes a float. Both values are forwarded as
        /// given.
        /// </summary>
        public static void RemoveBuff(this GameEntity e, int buffId, int layerCount = 0)
        {
            ApiBuff.RemoveBuff(e, buffId, layerCount);
        }
    }
}
