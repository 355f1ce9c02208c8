/*
 * Gives GameEntity typed lookup, Add, Replace and Remove methods for the ID component, which holds
 * one integer.
 */
using System;
using GameLogic;

public partial class  GameEntity
{
    //---------------------------------------新增代码---------------------------------
    /// <summary>
    /// GameEntity中添加IDComponent
    /// </summary>
    /// <param name="newId">需要添加的唯一id</param>
    public IDComponent iD
    {
        // Throws when no ID component is attached; check hasID first.
        get { return (IDComponent) GetComponent(GameComponentsLookup.ID); }
    }

    public bool hasID
    {
        get { return HasComponent(GameComponentsLookup.ID); }
    }

    public void AddID(Int32 newId)
    {
        int index = GameComponentsLookup.ID;
        var component = (IDComponent) CreateComponent(index, typeof(IDComponent));
        component.id = newId;
        // AddComponent throws if the entity already has an ID; ReplaceID covers that case.
        AddComponent(index, component);
    }

    public void ReplaceID(Int32 newId)
    {
        int index = GameComponentsLookup.ID;
        var component = (IDComponent) CreateComponent(index, typeof(IDComponent));
        component.id = newId;
        ReplaceComponent(index, component);
    }

    public void RemoveID()
    {
        RemoveComponent(GameComponentsLookup.ID);
    }
}
