public sealed partial class GameEntity {

    /// <summary>
    /// Shared field-less instance, used when the pool holds none; sharing it carries no state
    /// between entities.
    /// </summary>
    static readonly CampNeutralComponent campNeutralComponent = new CampNeutralComponent();

    public bool isCampNeutral {
        get { return HasComponent(GameComponentsLookup.CampNeutral); }
        set {
            // The early comparison turns repeated sets into no-ops instead of Entitas exceptions.
            if (value != isCampNeutral) {
                var index = GameComponentsLookup.CampNeutral;
                // true attaches a pooled or shared instance; false detaches it, and Entitas then
                // pushes the removed object into the pool.
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : campNeutralComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
