public sealed partial class GameEntity {

    /// <summary>
    /// Used when the pool is empty; ProjectileComponent is field-less, so one shared object
    /// suffices for every entity.
    /// </summary>
    static readonly ProjectileComponent projectileComponent = new ProjectileComponent();

    public bool isProjectile {
        get { return HasComponent(GameComponentsLookup.Projectile); }
        set {
            // Setting the current value again is ignored rather than letting Entitas throw.
            if (value != isProjectile) {
                var index = GameComponentsLookup.Projectile;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : projectileComponent;

                    AddComponent(index, component);
                } else {
                    // The detached instance is pushed into the pool for later reuse.
                    RemoveComponent(index);
                }
            }
        }
    }
}
