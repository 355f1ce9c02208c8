/*
 * Typed accessors for the HitEffect component, which holds a list of strings on a GameEntity. Add
 * throws if the component is already present. Replace covers both cases, and Remove throws if the
 * component is missing.
 */
using System.Collections.Generic;
using GameLogic;

public partial class  GameEntity
{
   // ----------------------------- HitEffect ----------------------------
    public HitEffectComponent hitEffect
    {
        get { return (HitEffectComponent) GetComponent(GameComponentsLookup.HitEffect); }
    }

    public bool hasHitEffect
    {
        get { return HasComponent(GameComponentsLookup.HitEffect); }
    }

    public void AddHitEffect(System.Collections.Generic.List<string> newValue)
    {
        int index = GameComponentsLookup.HitEffect;
        var component = (HitEffectComponent) CreateComponent(index, typeof(HitEffectComponent));
        // The list is stored by reference, not copied.
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHitEffect(System.Collections.Generic.List<string> newValue)
    {
        int index = GameComponentsLookup.HitEffect;
        var component = (HitEffectComponent) CreateComponent(index, typeof(HitEffectComponent));
        component.Value = newValue;
        // The instance being replaced is returned to the pool.
        ReplaceComponent(index, component);
    }

    public void RemoveHitEffect()
    {
        RemoveComponent(GameComponentsLookup.HitEffect);
    }
}
