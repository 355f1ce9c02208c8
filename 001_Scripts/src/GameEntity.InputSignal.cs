/*
 * Stores a Vector2 named Dmove in the InputSignal component of a GameEntity. Add throws on an
 * existing component, Replace adds or swaps, and Remove throws on a missing one.
 */
using UnityEngine;
using GameLogic;

public partial class  GameEntity
{
    // -------------------------- InputSignal ---------------------------
    /// <summary>
    /// 宣告扩展inputsignal组见
    /// </summary>
    public InputSignalComponent inputSignal
    {
        // Throws when no InputSignal is attached.
        get { return (InputSignalComponent)GetComponent(GameComponentsLookup.InputSignal); }
    }

    public bool hasInputSignal
    {
        get { return HasComponent(GameComponentsLookup.InputSignal); }
    }

    public void AddInputSignal(UnityEngine.Vector2 newDmove)
    {
        int index = GameComponentsLookup.InputSignal;
        var component = (InputSignalComponent)CreateComponent(index, typeof(InputSignalComponent));
        // Vector2 is copied by value into the component.
        component.Dmove = newDmove;
        AddComponent(index, component);
    }

    public void ReplaceInputSignal(UnityEngine.Vector2 newDmove)
    {
        int index = GameComponentsLookup.InputSignal;
        var component = (InputSignalComponent)CreateComponent(index, typeof(InputSignalComponent));
        component.Dmove = newDmove;
        // The instance being replaced goes back to the component pool.
        ReplaceComponent(index, component);
    }

    public void RemoveInputSignal()
    {
        RemoveComponent(GameComponentsLookup.InputSignal);
    }
}
