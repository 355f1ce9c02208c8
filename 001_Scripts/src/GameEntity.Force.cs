/*
 * Manages the Force component on a GameEntity, which keeps a Vector3 direction and four floats:
 * value, duration, startTime and acc. Add and Replace take all five together and assign each one
 * to a fresh or pooled instance. As a result, no field keeps a stale value from an earlier owner.
 * Replace is the one to call when the entity may already carry a force, since Add throws in that
 * case.
 */
using System;
using GameLogic;
using UnityEngine;

public partial class  GameEntity
{
  // ----------------------------- Force ----------------------------
          
    
    /// <summary>
    /// GameEntity新增ForceComponent
    /// </summary>
    /// <param name="newDir">速度方向</param>
    /// <param name="newValue">力值</param>
    /// <param name="newDuration">持续时间</param>
    /// <param name="newStartTime">开始时间</param>
    public ForceComponent force
    {
        // Call only when hasForce is true; GetComponent throws otherwise.
        get { return (ForceComponent) GetComponent(GameComponentsLookup.Force); }
    }

    public bool hasForce
    {
        get { return HasComponent(GameComponentsLookup.Force); }
    }

    public void AddForce(Vector3 newDir,Single newValue,Single newDuration,Single newStartTime,Single newAcc)
    {
        int index = GameComponentsLookup.Force;
        var component = (ForceComponent) CreateComponent(index, typeof(ForceComponent));
        component.dir = newDir;
        component.value = newValue;
        component.duration = newDuration;
        component.startTime = newStartTime;
        // acc is assigned here along with the other four fields.
        component.acc = newAcc;
        AddComponent(index, component);
    }

    public void ReplaceForce(Vector3 newDir,Single newValue,Single newDuration,Single newStartTime,Single newAcc)
    {
        int index = GameComponentsLookup.Force;
        var component = (ForceComponent) CreateComponent(index, typeof(ForceComponent));
        component.dir = newDir;
        component.value = newValue;
        component.duration = newDuration;
        component.startTime = newStartTime;
        component.acc = newAcc;
        // Replacing swaps the whole instance, so every field takes the new arguments.
        ReplaceComponent(index, component);
    }

    public void RemoveForce()
    {
        RemoveComponent(GameComponentsLookup.Force);
    }
}
