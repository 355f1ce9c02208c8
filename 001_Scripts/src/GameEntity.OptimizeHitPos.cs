public sealed partial class GameEntity {

    /// <summary>
    /// Fallback when no pooled instance exists; the component has no fields, so one object can flag
    /// many entities.
    /// </summary>
    static readonly OptimizeHitPosComponent optimizeHitPosComponent = new OptimizeHitPosComponent();

    public bool isOptimizeHitPos {
        get { return HasComponent(GameComponentsLookup.OptimizeHitPos); }
        set {
            // An unchanged value skips the call, since Entitas throws on adding a present
            // component or removing an absent one.
            if (value != isOptimizeHitPos) {
                var index = GameComponentsLookup.OptimizeHitPos;
                if (value) {
                    // Removal pushes instances into this pool, and they are reused first.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : optimizeHitPosComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
