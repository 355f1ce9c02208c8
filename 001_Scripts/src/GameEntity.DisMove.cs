public sealed partial class GameEntity {

    /// <summary>
    /// Used when the pool has no instance to hand out; the component is empty, so one object can
    /// mark any number of entities.
    /// </summary>
    static readonly DisMoveComponent disMoveComponent = new DisMoveComponent();

    public bool isDisMove {
        get { return HasComponent(GameComponentsLookup.DisMove); }
        set {
            // Returning early on an unchanged value keeps Entitas from throwing on a repeated add
            // or remove.
            if (value != isDisMove) {
                var index = GameComponentsLookup.DisMove;
                if (value) {
                    // Previously removed instances land in this pool and are reused first.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : disMoveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
