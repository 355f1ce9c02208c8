/*
 * Gives GameEntity typed access to its circle and laser attack-area components. For each one, a
 * getter casts the stored component and a has-check tests its slot. Add fills a fresh or pooled
 * instance and attaches it, while Replace fills one the same way and swaps it in. Remove detaches
 * the component. Every method addresses the component by its GameComponentsLookup index, so that
 * index and the type passed to CreateComponent must name the same component.
 */
using System.Collections.Generic;
using GameLogic;
using UnityEngine;

public partial class GameEntity
{
    // ----------------------------- AttackerCircle ----------------------------
    
    public AttackerCircleComponent attackerCircle
    {
        // Entitas GetComponent throws when the slot is empty, so check hasAttackerCircle before
        // reading.
        get { return (AttackerCircleComponent) GetComponent(GameComponentsLookup.AttackerCircle); }
    }

    public bool hasAttackerCircle
    {
        get { return HasComponent(GameComponentsLookup.AttackerCircle); }
    }

    public void AddAttackerCircle(int newMCasterId, float newMSize,
        UnityEngine.LayerMask newMLayerMask, int newMTargetCamp)
    {
        int index = GameComponentsLookup.AttackerCircle;
        // CreateComponent may return a pooled instance that still holds an earlier entity's
        // values; all four fields are assigned below, so none of them carry over.
        var component = (AttackerCircleComponent) CreateComponent(index, typeof(AttackerCircleComponent));
        component.mCasterId = newMCasterId;
        component.mSize = newMSize;
        component.mLayerMask = newMLayerMask;
        component.mTargetCamp = newMTargetCamp;
        // AddComponent throws if the entity already has an AttackerCircle; call
        // ReplaceAttackerCircle in that case.
        AddComponent(index, component);
    }

    public void ReplaceAttackerCircle(int newMCasterId, float newMSize,
        UnityEngine.LayerMask newMLayerMask,
        int newMTargetCamp)
    {
        int index = GameComponentsLookup.AttackerCircle;
        var component = (AttackerCircleComponent) CreateComponent(index, typeof(AttackerCircleComponent));
        component.mCasterId = newMCasterId;
        component.mSize = newMSize;
        component.mLayerMask = newMLayerMask;
        component.mTargetCamp = newMTargetCamp;
        // ReplaceComponent adds the component when none is present, and otherwise pushes the
        // previous instance back into the pool.
        ReplaceComponent(index, component);
    }

    public void RemoveAttackerCircle()
    {
        // Entitas throws here if the entity has no AttackerCircle.
        RemoveComponent(GameComponentsLookup.AttackerCircle);
    }
    
    // -------------------------- AttackerLaser-------------------------
    
    
    public AttackerLaserComponent attackerLaser
    {
        // Throws when no laser component is attached; test hasAttackerLaser first.
        get { return (AttackerLaserComponent) GetComponent(GameComponentsLookup.AttackerLaser); }
    }

    public bool hasAttackerLaser
    {
        get { return HasComponent(GameComponentsLookup.AttackerLaser); }
    }

    public void AddAttackerLaser(int newMCasterId, float newMSize,
        float newMLength, UnityEngine.LayerMask newMLayerMask, int newMTargetCamp,
        GameLogic.LineEffectController[] newMEffects, UnityEngine.Transform newFollowTransform, 
        System.Collections.Generic.List<GameEntity> newMTargetEntities)
    {
        int index = GameComponentsLookup.AttackerLaser;
        // All eight fields are written below, including the effect array and the target list, so a
        // pooled instance never keeps a previous owner's targets.
        var component = (AttackerLaserComponent) CreateComponent(index, typeof(AttackerLaserComponent));
        component.mCasterId = newMCasterId;
        component.mSize = newMSize;
        component.mLength = newMLength;
        component.mLayerMask = newMLayerMask;
        component.mTargetCamp = newMTargetCamp;
        component.mEffects = newMEffects;
        component.followTransform = newFollowTransform;
        // The caller's list itself is stored, replacing the field's initial empty list; later
        // edits to that list show through the component, and passing null leaves it without a
        // list.
        component.mTargetEntities = newMTargetEntities;
        AddComponent(index, component);
    }

    public void ReplaceAttackerLaser(int newMCasterId, float newMSize,
        float newMLength, UnityEngine.LayerMask newMLayerMask, int newMTargetCamp,
        GameLogic.LineEffectController[] newMEffects, UnityEngine.Transform newFollowTransform
        , System.Collections.Generic.List<GameEntity> newMTargetEntities)
    {
        int index = GameComponentsLookup.AttackerLaser;
        var component = (AttackerLaserComponent) CreateComponent(index, typeof(AttackerLaserComponent));
        component.mCasterId = newMCasterId;
        component.mSize = newMSize;
        component.mLength = newMLength;
        component.mLayerMask = newMLayerMask;
        component.mTargetCamp = newMTargetCamp;
        component.mEffects = newMEffects;
        component.followTransform = newFollowTransform;
        component.mTargetEntities = newMTargetEntities;
        // Works whether or not a laser component is present; the instance it replaces goes back to
        // the pool.
        ReplaceComponent(index, component);
    }

    public void RemoveAttackerLaser()
    {
        RemoveComponent(GameComponentsLookup.AttackerLaser);
    }
}
