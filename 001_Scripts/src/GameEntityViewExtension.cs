/*
 * Extension methods on GameEntity that forward animation, aiming, anchor lookup, effects, revival
 * and physics calls to the entity's view component. When the entity has no view they do nothing,
 * or return null or zero. The guard differs by method: animation, aim and effect calls also
 * require ApiWorld.IsEntityAlive, and anchor lookups reject only a null entity through
 * ApiWorld.EntityNull. Revive, SetVelocity and SetMass test hasView alone.
 */
using Mellenex.Api;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 实体视图动画接口实现
/// </summary>
public static class GameEntityViewExtension
{
    /// <summary>
    /// 动画
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="animName"></param>
    public static void PlayAnim(this GameEntity entity, string animName)
    {
        // An empty name returns without touching the view. The name must not be null, because
        // Equals is called on it.
        if (animName.Equals(string.Empty))
            return;
        if (ApiWorld.IsEntityAlive(entity) && entity.hasView)
        {
            entity.view.Value.PlayAnim(animName, -1);
        }
    }

    /// <summary>
    /// 对准具体位置
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="target"></param>
    public static void AimTo(this GameEntity entity, Vector2 target)
    {
        if (ApiWorld.IsEntityAlive(entity) && entity.hasView)
        {
            entity.view.Value.AimTo(target);
        }
    }

    /// <summary>
    /// 获取一个锚点
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="anchorName"></param>
    /// <returns></returns>
    public static Transform GetAnchor(this GameEntity entity, string anchorName)
    {
        // Callers get null when the entity or its view is missing, and must check before using the
        // Transform.
        if (ApiWorld.EntityNull(entity) || (entity.hasView == false))
            return null;

        return entity.view.Value.GetAnchor(anchorName);
    }

    public static Vector2 GetAnchorPos(this GameEntity entity, string anchorName)
    {
        // The position is resolved in order: the anchor Transform's world position with z dropped,
        // then the entity position plus the configured BackupValue, then zero. An entity without a
        // view stops here at zero and never reaches the config fallback.
        if (ApiWorld.EntityNull(entity) || (entity.hasView == false))
            return Vector2.zero;
        
        if (entity.hasView)
        {
            var anchor = entity.view.Value.GetAnchor(anchorName);
            if (anchor != null)
                return anchor.position;
        }

        // Reached only when the view exists but has no such anchor. Example: an entity at (3, 1)
        // whose node config has BackupValue (0, 2) yields (3, 3); a name with no config yields
        // zero.
        if (ApiCfg.GetNodeConfig(anchorName, out var cfg))
        {
            return ApiWorld.GetEntityPosition(entity) + cfg.BackupValue;
        }
        return Vector2.zero;
    }

    /// <summary>
    /// 添加一个特效
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="effectName"></param>
    public static void AddEffect(this GameEntity entity, string effectName, string anchorName = "")
    {
        if (ApiWorld.IsEntityAlive(entity) && entity.hasView)
        {
            entity.view.Value.AddActorEffect(effectName, anchorName);
        }
    }

    /// <summary>
    /// 移除一个特效
    /// </summary>
    /// <param name="entity"></param>
    /// <param name="effectName"></param>
    public static void RemoveEffect(this GameEntity entity, string effectName)
    {
        if (ApiWorld.IsEntityAlive(entity) && entity.hasView)
        {
            entity.view.Value.RemoveActorEffect(effectName);
        }
    }

    public static void Revive(this GameEntity entity)
    {
        // There is no alive check here or in the two setters below, so they also reach entities
        // that IsEntityAlive would reject, as long as a view is still attached.
        if (entity.hasView)
        {
            entity.view.Value.Revive();
        }
    }

    public static void SetVelocity(this GameEntity entity, Vector2 velocity)
    {
        if (entity.hasView)
        {
            entity.view.Value.SetVelocity(velocity);
        }
    }

    public static void SetMass(this GameEntity entity, float mass)
    {
        if (entity.hasView)
        {
            entity.view.Value.SetMass(mass);
        }
    }
}
