public sealed partial class GameEntity {

    /// <summary>
    /// Shared instance for an empty pool; LocalComponent stores nothing, so sharing it is harmless.
    /// </summary>
    static readonly LocalComponent localComponent = new LocalComponent();

    public bool isLocal {
        get { return HasComponent(GameComponentsLookup.Local); }
        set {
            // The early check keeps repeated sets from throwing in Entitas.
            if (value != isLocal) {
                var index = GameComponentsLookup.Local;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : localComponent;

                    AddComponent(index, component);
                } else {
                    // The removed instance is pushed into the pool for reuse.
                    RemoveComponent(index);
                }
            }
        }
    }
}
