public sealed partial class GameEntity {

    /// <summary>
    /// Shared fallback for an empty pool; the component holds no data, so entities can share it.
    /// </summary>
    static readonly RandomMoveComponent randomMoveComponent = new RandomMoveComponent();

    public bool isRandomMove {
        get { return HasComponent(GameComponentsLookup.RandomMove); }
        set {
            // Only a real change reaches AddComponent or RemoveComponent, both of which throw on a
            // redundant call.
            if (value != isRandomMove) {
                var index = GameComponentsLookup.RandomMove;
                if (value) {
                    // A previously removed instance is reused before the shared one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : randomMoveComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
