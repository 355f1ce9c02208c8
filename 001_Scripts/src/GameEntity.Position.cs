/*
 * Manages the Position component of a GameEntity, which holds the current, previous and starting
 * Vector2 plus the floats Delta and Distance. Add and Replace both take all five values and write
 * every field. A caller updating only the current position must therefore pass the other four
 * unchanged, read from the position getter. Use Replace when a Position may already exist, because
 * Add throws then.
 */
using System;
using GameLogic;
using UnityEngine;

public partial class  GameEntity
{
   // -------------------------- PositionComponent ----------------------
          
    
    /// <summary>
    /// GameEntity新增PositionComponent
    /// </summary>
    ///   
    /// <param name="newValue">位置坐标赋值</param>
    /// <param name="newLastValue">上一次位置坐标</param>
    /// <param name="newStartValue">初始化赋值</param>
    /// <param name="newDelta">时间Ds</param>
    /// <param name="newDistance">位置坐标赋值</param>
    public PositionComponent position
    {
        // GetComponent throws when no Position is attached; test hasPosition first.
        get { return (PositionComponent) GetComponent(GameComponentsLookup.Position); }
    }

    public bool hasPosition
    {
        get { return HasComponent(GameComponentsLookup.Position); }
    }

    public void AddPosition(UnityEngine.Vector2 newValue,UnityEngine.Vector2 newLastValue,UnityEngine.Vector2 newStartValue,Single newDelta,Single newDistance)
    {
        int index = GameComponentsLookup.Position;
        var component = (PositionComponent) CreateComponent(index, typeof(PositionComponent));
        // Vector2 values are copied in, so the component never shares state with the caller's
        // variables.
        component.Value = newValue;
        component.LastValue = newLastValue;
        component.StartValue = newStartValue;
        component.Delta = newDelta;
        component.Distance = newDistance;
        // AddComponent throws if a Position already exists.
        AddComponent(index, component);
    }

    public void ReplacePosition(UnityEngine.Vector2 newValue,UnityEngine.Vector2 newLastValue,UnityEngine.Vector2 newStartValue,Single newDelta,Single newDistance)
    {
        int index = GameComponentsLookup.Position;
        var component = (PositionComponent) CreateComponent(index, typeof(PositionComponent));
        component.Value = newValue;
        component.LastValue = newLastValue;
        component.StartValue = newStartValue;
        component.Delta = newDelta;
        component.Distance = newDistance;
        // The old instance returns to the pool, so a reference still held to it may later show
        // another entity's values once CreateComponent hands it out again.
        ReplaceComponent(index, component);
    }

    public void RemovePosition()
    {
        RemoveComponent(GameComponentsLookup.Position);
    }
}
