/*
 * Attaches and updates the Direction component, which holds the current, previous and starting
 * Vector2 plus a float Delta. Add and Replace take all four values together. Changing one field
 * through them therefore means passing the other three again, read from the direction getter. Add
 * fails if the component is present, while Replace handles both cases.
 */
using System;
using GameLogic;
using UnityEngine;

public partial class  GameEntity
{
   // -------------------------- DirectionComponent ----------------------
          
    
    /// <summary>
    /// GameEntity新增DirectionComponent
    /// </summary>
    ///   
    /// <param name="newValue">方向赋值</param>
    /// <param name="newLastValue">上一次方向赋值</param>
    /// <param name="newStartValue">初始化赋值</param>
    /// <param name="newDelta">时间Ds</param>
    public DirectionComponent direction
    {
        // Entitas GetComponent throws when no Direction is attached, so test hasDirection first.
        get { return (DirectionComponent) GetComponent(GameComponentsLookup.Direction); }
    }

    public bool hasDirection
    {
        get { return HasComponent(GameComponentsLookup.Direction); }
    }

    public void AddDirection(UnityEngine.Vector2 newValue,UnityEngine.Vector2 newLastValue,UnityEngine.Vector2 newStartValue,Single newDelta)
    {
        int index = GameComponentsLookup.Direction;
        var component = (DirectionComponent) CreateComponent(index, typeof(DirectionComponent));
        // Vector2 is a struct, so each value is copied into the component and later changes to the
        // caller's variables do not reach it.
        component.Value = newValue;
        component.LastValue = newLastValue;
        component.StartValue = newStartValue;
        component.Delta = newDelta;
        AddComponent(index, component);
    }

    public void ReplaceDirection(UnityEngine.Vector2 newValue,UnityEngine.Vector2 newLastValue,UnityEngine.Vector2 newStartValue,Single newDelta)
    {
        int index = GameComponentsLookup.Direction;
        var component = (DirectionComponent) CreateComponent(index, typeof(DirectionComponent));
        component.Value = newValue;
        component.LastValue = newLastValue;
        component.StartValue = newStartValue;
        component.Delta = newDelta;
        // Because a new instance is filled, omitting a field is impossible; any value not passed
        // again would be lost.
        ReplaceComponent(index, component);
    }

    public void RemoveDirection()
    {
        RemoveComponent(GameComponentsLookup.Direction);
    }
}
