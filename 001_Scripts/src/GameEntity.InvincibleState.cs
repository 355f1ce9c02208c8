public sealed partial class GameEntity {

    /// <summary>
    /// Fallback instance when the pool is empty; because InvincibleStateComponent has no fields,
    /// all entities can share it without affecting one another.
    /// </summary>
    static readonly InvincibleStateComponent invincibleStateComponent = new InvincibleStateComponent();

    public bool isInvincibleState {
        get { return HasComponent(GameComponentsLookup.InvincibleState); }
        set {
            // Equal values are ignored, so AddComponent and RemoveComponent are never called in a
            // state where Entitas would throw.
            if (value != isInvincibleState) {
                var index = GameComponentsLookup.InvincibleState;
                if (value) {
                    // Pooled instances, filled by earlier removals, are reused before the shared
                    // one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : invincibleStateComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
