/*
 * Gives GameEntity typed lookup, Add, Replace and Remove methods for the Superior component, which
 * holds one integer id. Add throws if the component is already present, and Remove throws if it is
 * absent.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
    // ----------------------------- Superior ----------------------------
    /// <summary>
    /// 新增SuperiorComponent
    /// </summary>
    /// <param name="newId">新Id</param>
    public SuperiorComponent superior
    {
        // Throws when no Superior component is attached.
        get { return (SuperiorComponent) GetComponent(GameComponentsLookup.Superior); }
    }

    public bool hasSuperior
    {
        get { return HasComponent(GameComponentsLookup.Superior); }
    }

    public void AddSuperior(Int32 newId)
    {
        int index = GameComponentsLookup.Superior;
        var component = (SuperiorComponent) CreateComponent(index, typeof(SuperiorComponent));
        component.id = newId;
        AddComponent(index, component);
    }

    public void ReplaceSuperior(Int32 newId)
    {
        int index = GameComponentsLookup.Superior;
        var component = (SuperiorComponent) CreateComponent(index, typeof(SuperiorComponent));
        component.id = newId;
        // Replace also adds the component when absent, and returns any old instance to the pool.
        ReplaceComponent(index, component);
    }

    public void RemoveSuperior()
    {
        RemoveComponent(GameComponentsLookup.Superior);
    }
}
