public sealed partial class GameEntity {

    /// <summary>
    /// Shared instance for an empty pool; FallDownComponent holds nothing, so many entities can
    /// reference it together.
    /// </summary>
    static readonly FallDownComponent fallDownComponent = new FallDownComponent();

    public bool isFallDown {
        get { return HasComponent(GameComponentsLookup.FallDown); }
        set {
            // The flag changes only when the new value differs, which avoids Entitas throwing on
            // double add or remove.
            if (value != isFallDown) {
                var index = GameComponentsLookup.FallDown;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : fallDownComponent;

                    AddComponent(index, component);
                } else {
                    // The removed instance is pushed into the pool for reuse by the next set to
                    // true.
                    RemoveComponent(index);
                }
            }
        }
    }
}
