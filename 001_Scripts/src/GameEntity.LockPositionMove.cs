/*
 * Manages the LockPositionMove component, which holds a Vector3 target position on a GameEntity.
 * The getter throws when the component is absent, and Add throws when it is already present.
 * Replace works in both cases, and Remove throws when there is nothing to remove.
 */
using GameLogic;
using UnityEngine;

public partial class  GameEntity
{
    // -------------------------- LockPositionMove --------------------
    
    

    public LockPositionMoveComponent lockPositionMove
    {
        // Check hasLockPositionMove first; GetComponent throws on an empty slot.
        get { return (LockPositionMoveComponent) GetComponent(GameComponentsLookup.LockPositionMove); }
    }

    public bool hasLockPositionMove
    {
        get { return HasComponent(GameComponentsLookup.LockPositionMove); }
    }

    public void AddLockPositionMove(UnityEngine.Vector3 newTargetPosition)
    {
        int index = GameComponentsLookup.LockPositionMove;
        var component = (LockPositionMoveComponent) CreateComponent(index, typeof(LockPositionMoveComponent));
        // Vector3 is a struct, so the target is copied; changing the caller's vector afterwards
        // does not move it.
        component.targetPosition = newTargetPosition;
        AddComponent(index, component);
    }

    public void ReplaceLockPositionMove(UnityEngine.Vector3 newTargetPosition)
    {
        int index = GameComponentsLookup.LockPositionMove;
        var component = (LockPositionMoveComponent) CreateComponent(index, typeof(LockPositionMoveComponent));
        component.targetPosition = newTargetPosition;
        // The old instance goes back to the pool.
        ReplaceComponent(index, component);
    }

    public void RemoveLockPositionMove()
    {
        RemoveComponent(GameComponentsLookup.LockPositionMove);
    }
}
