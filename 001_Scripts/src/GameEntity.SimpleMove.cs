public sealed partial class GameEntity {

    /// <summary>
    /// Field-less fallback instance used when the pool is empty, shared by all entities needing the
    /// flag.
    /// </summary>
    static readonly SimpleMoveComponent simpleMoveComponent = new SimpleMoveComponent();

    public bool isSimpleMove {
        get { return HasComponent(GameComponentsLookup.SimpleMove); }
        set {
            // The guard skips unchanged values, preventing Entitas exceptions on duplicate add or
            // remove.
            if (value != isSimpleMove) {
                var index = GameComponentsLookup.SimpleMove;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : simpleMoveComponent;

                    // Reached only when the flag was set, so the removal has a component to
                    // detach.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
