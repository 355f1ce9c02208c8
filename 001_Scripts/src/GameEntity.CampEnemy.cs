public sealed partial class GameEntity {

    /// <summary>
    /// Fallback for an empty component pool; CampEnemyComponent has no fields, so many entities can
    /// share this one object.
    /// </summary>
    static readonly CampEnemyComponent campEnemyComponent = new CampEnemyComponent();

    public bool isCampEnemy {
        get { return HasComponent(GameComponentsLookup.CampEnemy); }
        set {
            // Equal values return early, because Entitas throws when adding a component that is
            // present or removing one that is absent.
            if (value != isCampEnemy) {
                var index = GameComponentsLookup.CampEnemy;
                if (value) {
                    // A pooled instance is reused before the shared one, since removal pushes
                    // detached instances into this pool.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : campEnemyComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
