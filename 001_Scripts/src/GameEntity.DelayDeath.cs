/*
 * Typed accessors that store one float in the DelayDeath component of a GameEntity. Add throws if
 * the component is already attached. Replace adds it when missing or swaps in a new instance.
 * Remove throws if it is absent.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
    // -------------------------- DelayDeathComponent ----------------------
    
    
    /// <summary>
    /// GameEntity新增DelayDeathComponent
    /// </summary> 
    public DelayDeathComponent delayDeath
    {
        // Throws when the entity has no DelayDeath component.
        get { return (DelayDeathComponent) GetComponent(GameComponentsLookup.DelayDeath); }
    }

    public bool hasDelayDeath
    {
        get { return HasComponent(GameComponentsLookup.DelayDeath); }
    }

    public void AddDelayDeath(System.Single newValue)
    {
        int index = GameComponentsLookup.DelayDeath;
        var component = (DelayDeathComponent) CreateComponent(index, typeof(DelayDeathComponent));
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDelayDeath(System.Single newValue)
    {
        int index = GameComponentsLookup.DelayDeath;
        var component = (DelayDeathComponent) CreateComponent(index, typeof(DelayDeathComponent));
        component.Value = newValue;
        // A replace keeps the entity in groups that match this component instead of dropping and
        // re-adding it.
        ReplaceComponent(index, component);
    }

    public void RemoveDelayDeath()
    {
        RemoveComponent(GameComponentsLookup.DelayDeath);
    }
}
