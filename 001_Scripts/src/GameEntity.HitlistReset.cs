/*
 * Adds, replaces and removes the HitlistReset component, which carries the floats ResetInterval
 * and ResetTime for a GameEntity. Both values are always given together. Add throws when the
 * component exists, Replace handles either case, and Remove throws when it is missing.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
  // ----------------------------- HitlistReset ----------------------------
    /// <summary>
    /// 新增HitlistResetComponent
    /// </summary>
    /// <param name="newResetInterval">重置时间间隔</param>
    /// <param name="newResetTime">重置计时时间</param>
    public HitlistResetComponent hitlistReset
    {
        // GetComponent throws when the entity has no HitlistReset.
        get { return (HitlistResetComponent) GetComponent(GameComponentsLookup.HitlistReset); }
    }

    public bool hasHitlistReset
    {
        get { return HasComponent(GameComponentsLookup.HitlistReset); }
    }

    public void AddHitlistReset(Single newResetInterval,Single newResetTime)
    {
        int index = GameComponentsLookup.HitlistReset;
        var component = (HitlistResetComponent) CreateComponent(index, typeof(HitlistResetComponent));
        component.ResetInterval = newResetInterval;
        // Both floats are set, so a pooled instance keeps nothing from its previous owner.
        component.ResetTime = newResetTime;
        AddComponent(index, component);
    }

    public void ReplaceHitlistReset(Single newResetInterval,Single newResetTime)
    {
        int index = GameComponentsLookup.HitlistReset;
        var component = (HitlistResetComponent) CreateComponent(index, typeof(HitlistResetComponent));
        component.ResetInterval = newResetInterval;
        component.ResetTime = newResetTime;
        // Updating only ResetTime still needs ResetInterval passed again, since the whole instance
        // is replaced.
        ReplaceComponent(index, component);
    }

    public void RemoveHitlistReset()
    {
        RemoveComponent(GameComponentsLookup.HitlistReset);
    }
}
