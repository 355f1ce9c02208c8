/*
 * Manages the ViewPosition component, which stores a single Vector3 on a GameEntity, unlike the
 * Position component, which uses Vector2. The getter throws when it is absent, Add throws when it
 * is present, Replace handles both, and Remove throws when it is missing.
 */
using GameLogic;
using UnityEngine;

public partial class  GameEntity
{
    // -------------------------- ViewPositionComponent ----------------------
    
    
    /// <summary>
    /// GameEntity新增ViewPositionComponent
    /// </summary>  
    /// <param name="newValue">位置坐标赋值</param>
    public ViewPositionComponent viewPosition
    {
        // Check hasViewPosition before reading.
        get { return (ViewPositionComponent) GetComponent(GameComponentsLookup.ViewPosition); }
    }

    public bool hasViewPosition
    {
        get { return HasComponent(GameComponentsLookup.ViewPosition); }
    }

    public void AddViewPosition(UnityEngine.Vector3 newValue)
    {
        int index = GameComponentsLookup.ViewPosition;
        var component = (ViewPositionComponent) CreateComponent(index, typeof(ViewPositionComponent));
        // The Vector3 is copied into the component by value.
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceViewPosition(UnityEngine.Vector3 newValue)
    {
        int index = GameComponentsLookup.ViewPosition;
        var component = (ViewPositionComponent) CreateComponent(index, typeof(ViewPositionComponent));
        component.Value = newValue;
        // The old instance returns to the component pool.
        ReplaceComponent(index, component);
    }

    public void RemoveViewPosition()
    {
        RemoveComponent(GameComponentsLookup.ViewPosition);
    }
}
