public sealed partial class GameEntity {

    /// <summary>
    /// Used only when the pool is empty; the empty component can be shared by any number of
    /// entities.
    /// </summary>
    static readonly KilledComponent killedComponent = new KilledComponent();

    public bool isKilled {
        get { return HasComponent(GameComponentsLookup.Killed); }
        set {
            // No-op when unchanged, avoiding Entitas exceptions on a repeat add or remove.
            if (value != isKilled) {
                var index = GameComponentsLookup.Killed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : killedComponent;

                    // Reached only when the flag was off, so the add cannot collide with an
                    // existing component.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
