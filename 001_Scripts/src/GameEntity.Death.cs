public sealed partial class GameEntity {

    /// <summary>
    /// Shared fallback when the pool is empty; DeathComponent carries no values, so sharing it
    /// across entities is harmless.
    /// </summary>
    static readonly DeathComponent deathComponent = new DeathComponent();

    public bool isDeath {
        get { return HasComponent(GameComponentsLookup.Death); }
        set {
            // Skips the call when nothing changes; a duplicate add or a missing remove would throw
            // in Entitas.
            if (value != isDeath) {
                var index = GameComponentsLookup.Death;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : deathComponent;

                    // Reached only when the flag was absent, so AddComponent cannot hit an
                    // existing component.
                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
