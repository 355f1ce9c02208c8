/*
 * Accessors for the Hitlist component, which holds a HashSet of integers on a GameEntity. Add,
 * Replace and Remove follow the Entitas rules: Add throws on an existing component, Replace adds
 * or swaps, and Remove throws on a missing one.
 */
using System;
using System.Collections.Generic;
using GameLogic;

public partial class GameEntity
{
    // ----------------------------- Hitlist ----------------------------

    public HitlistComponent hitlist
    {
        // Throws if no Hitlist is attached.
        get { return (HitlistComponent) GetComponent(GameComponentsLookup.Hitlist); }
    }

    public bool hasHitlist
    {
        get { return HasComponent(GameComponentsLookup.Hitlist); }
    }

    public void AddHitlist(System.Collections.Generic.HashSet<Int32> newValue)
    {
        int index = GameComponentsLookup.Hitlist;
        var component = (HitlistComponent) CreateComponent(index, typeof(HitlistComponent));
        // The set is kept by reference, so ids added to it later change the component without any
        // Replace, and such edits raise no component event.
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceHitlist(System.Collections.Generic.HashSet<Int32> newValue)
    {
        int index = GameComponentsLookup.Hitlist;
        var component = (HitlistComponent) CreateComponent(index, typeof(HitlistComponent));
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveHitlist()
    {
        RemoveComponent(GameComponentsLookup.Hitlist);
    }
}
