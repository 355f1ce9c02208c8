/*
 * Manages the View component of a GameEntity, which pairs an integer Id with an ActorController
 * reference. Add throws when a View already exists, Replace adds or swaps it, and Remove throws
 * when there is none.
 */
using System;
using Mellenex.Game.Controller;
using GameLogic;

public partial class  GameEntity
{
    // ----------------------------- View ----------------------------
    public ViewComponent view
    {
        // Throws when no View is attached; test hasView first.
        get { return (ViewComponent) GetComponent(GameComponentsLookup.View); }
    }

    public bool hasView
    {
        get { return HasComponent(GameComponentsLookup.View); }
    }

    public void AddView(Int32 newId,Mellenex.Game.Controller.ActorController newValue)
    {
        int index = GameComponentsLookup.View;
        var component = (ViewComponent) CreateComponent(index, typeof(ViewComponent));
        component.Id = newId;
        // Only the reference is stored; replacing or removing the component does nothing to the
        // controller object itself.
        component.Value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceView(Int32 newId,Mellenex.Game.Controller.ActorController newValue)
    {
        int index = GameComponentsLookup.View;
        var component = (ViewComponent) CreateComponent(index, typeof(ViewComponent));
        component.Id = newId;
        component.Value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveView()
    {
        // The removed component goes to the pool still holding the controller reference, until
        // CreateComponent hands it out again and its fields are overwritten.
        RemoveComponent(GameComponentsLookup.View);
    }
}
