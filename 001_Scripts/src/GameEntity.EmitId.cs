/*
 * Stores one integer in the EmitId component of a GameEntity. The getter, Add, Replace and Remove
 * work by the component's lookup index. Add throws if the entity already has it, and Replace adds
 * it when absent.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
    // ----------------------------- EmitId -------------------------
    /// <summary>
    /// 新增EmitIdComponent
    /// </summary>
    /// <param name="newValaue">赋值</param>
    public EmitIdComponent emitId
    {
        // Throws when the entity has no EmitId.
        get { return (EmitIdComponent)GetComponent(GameComponentsLookup.EmitId); }
    }

    public bool hasEmitId
    {
        get { return HasComponent(GameComponentsLookup.EmitId); }
    }

    public void AddEmitId(Int32 newValaue)
    {
        int index = GameComponentsLookup.EmitId;
        var component = (EmitIdComponent)CreateComponent(index, typeof(EmitIdComponent));
        // The field is named Valaue in EmitIdComponent, and this assignment must use that name.
        component.Valaue = newValaue;
        AddComponent(index, component);
    }

    public void ReplaceEmitId(Int32 newValaue)
    {
        int index = GameComponentsLookup.EmitId;
        var component = (EmitIdComponent)CreateComponent(index, typeof(EmitIdComponent));
        component.Valaue = newValaue;
        ReplaceComponent(index, component);
    }

    public void RemoveEmitId()
    {
        RemoveComponent(GameComponentsLookup.EmitId);
    }
}
