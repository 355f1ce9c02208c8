public sealed partial class GameEntity {

    /// <summary>
    /// Used only when no pooled CampItemComponent is available; it holds no data, so every entity
    /// that needs the flag can point at it.
    /// </summary>
    static readonly CampItemComponent campItemComponent = new CampItemComponent();

    public bool isCampItem {
        get { return HasComponent(GameComponentsLookup.CampItem); }
        set {
            // Writing the current value changes nothing and avoids the exceptions Entitas throws
            // on a duplicate add or a missing remove.
            if (value != isCampItem) {
                var index = GameComponentsLookup.CampItem;
                if (value) {
                    // Removing the flag pushes the detached instance here, so later sets reuse it.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : campItemComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
