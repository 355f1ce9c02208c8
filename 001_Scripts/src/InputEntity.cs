/*
 * Typed accessors for the one ID component of Input entities. Each writes an id into a component
 * from CreateComponent, then adds or replaces it at slot 0.
 */
using Entitas;

public sealed partial class InputEntity : Entitas.Entity, IIDEntity {

    public IDComponent iD { get { return (IDComponent)GetComponent(InputComponentsLookup.ID); } }
    public bool hasID { get { return HasComponent(InputComponentsLookup.ID); } }

    /// <summary>
    /// Entitas's AddComponent rejects a slot that is already filled, so use ReplaceID when the
    /// entity may already carry an ID.
    /// </summary>
    public void AddID(int newId) {
        var index = InputComponentsLookup.ID;
        var component = (IDComponent)CreateComponent(index, typeof(IDComponent));
        component.id = newId;
        AddComponent(index, component);
    }

    /// <summary>
    /// This replaces the component at slot 0 if present and adds it otherwise. The new id is set
    /// before the call.
    /// </summary>
    public void ReplaceID(int newId) {
        var index = InputComponentsLookup.ID;
        var component = (IDComponent)CreateComponent(index, typeof(IDComponent));
        component.id = newId;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// This empties slot 0. Entitas rejects removal when the entity has no ID, so check hasID
    /// first.
    /// </summary>
    public void RemoveID() {
        RemoveComponent(InputComponentsLookup.ID);
    }
}
