/*
 * Typed accessors for the DeathEffect component, which holds a list of strings on a GameEntity.
 * Add attaches a new component and throws if one exists. Replace swaps it in or adds it. Remove
 * detaches it. The getter throws when none is present, so callers test hasDeathEffect first.
 */
using System.Collections.Generic;
using GameLogic;

public partial class  GameEntity
{
    // -------------------------- DeathEffect ---------------------------
    public DeathEffectComponent deathEffect
    {
        get { return (DeathEffectComponent)GetComponent(GameComponentsLookup.DeathEffect); }
    }

    public bool hasDeathEffect
    {
        get { return HasComponent(GameComponentsLookup.DeathEffect); }
    }

    public void AddDeathEffect(System.Collections.Generic.List<string> newValue)
    {
        int index = GameComponentsLookup.DeathEffect;
        var component = (DeathEffectComponent)CreateComponent(index, typeof(DeathEffectComponent));
        // The caller's list reference is kept as is, so later edits to that list show up here
        // without a Replace call.
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDeathEffect(System.Collections.Generic.List<string> newValue)
    {
        int index = GameComponentsLookup.DeathEffect;
        var component = (DeathEffectComponent)CreateComponent(index, typeof(DeathEffectComponent));
        component.Value = newValue;
        // The previous instance, if any, returns to the component pool.
        ReplaceComponent(index, component);
    }

    public void RemoveDeathEffect()
    {
        RemoveComponent(GameComponentsLookup.DeathEffect);
    }
}
