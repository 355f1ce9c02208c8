/*
 * Holds an integer target id in the LockTargetMove component of a GameEntity. It offers a getter,
 * a has-check, Add, Replace and Remove, all working by the component's lookup index.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
    // -------------------------- LockTargetMove ----------------------------
    public LockTargetMoveComponent lockTargetMove
    {
        // Throws when the entity has no LockTargetMove.
        get { return (LockTargetMoveComponent) GetComponent(GameComponentsLookup.LockTargetMove); }
    }

    public bool hasLockTargetMove
    {
        get { return HasComponent(GameComponentsLookup.LockTargetMove); }
    }

    public void AddLockTargetMove(Int32 newTargetId)
    {
        int index = GameComponentsLookup.LockTargetMove;
        var component = (LockTargetMoveComponent) CreateComponent(index, typeof(LockTargetMoveComponent));
        // Only the integer id is stored, with no reference to any entity.
        component.targetId = newTargetId;
        AddComponent(index, component);
    }

    public void ReplaceLockTargetMove(Int32 newTargetId)
    {
        int index = GameComponentsLookup.LockTargetMove;
        var component = (LockTargetMoveComponent) CreateComponent(index, typeof(LockTargetMoveComponent));
        component.targetId = newTargetId;
        // Replace adds the component if absent, so callers need not check first.
        ReplaceComponent(index, component);
    }

    public void RemoveLockTargetMove()
    {
        RemoveComponent(GameComponentsLookup.LockTargetMove);
    }
}
