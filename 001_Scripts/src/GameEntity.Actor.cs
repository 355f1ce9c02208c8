public sealed partial class GameEntity : Entitas.Entity, IIDEntity {

    /// <summary>
    /// Fallback instance used only when the component pool for this index is empty; ActorComponent
    /// has no fields, so one object can sit on many entities at once.
    /// </summary>
    static readonly ActorComponent actorComponent = new ActorComponent();

    public bool isActor {
        get { return HasComponent(GameComponentsLookup.Actor); }
        set {
            // Setting the value the entity already has does nothing, so AddComponent never throws
            // on a duplicate and RemoveComponent never throws on a missing flag.
            if (value != isActor) {
                var index = GameComponentsLookup.Actor;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : actorComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
