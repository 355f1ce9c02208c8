public sealed partial class GameEntity {

    /// <summary>
    /// Stand-by instance for an empty pool; with no fields, one object serves every entity marked
    /// with this flag.
    /// </summary>
    static readonly CampPlayerComponent campPlayerComponent = new CampPlayerComponent();

    public bool isCampPlayer {
        get { return HasComponent(GameComponentsLookup.CampPlayer); }
        set {
            // Only a real change reaches AddComponent or RemoveComponent, both of which throw if
            // called against the current state.
            if (value != isCampPlayer) {
                var index = GameComponentsLookup.CampPlayer;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    // The pooled object is preferred, falling back to the shared one.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : campPlayerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
