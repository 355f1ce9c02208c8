/*
 * Builds the Game context with 34 component slots per entity, the Game lookup's name and type
 * tables, a SafeAERC retain tracker per entity, and a factory that makes GameEntity instances.
 */
using Entitas;

public sealed partial class GameContext : Entitas.Context<GameEntity> {

    /// <summary>
    /// The 0 is the starting creation index, so entity numbering begins at zero. TotalComponents
    /// fixes the slot count that every index in GameComponentsLookup must fall below.
    /// </summary>
    public GameContext()
        : base(GameComponentsLookup.TotalComponents,
            0,
            new ContextInfo(
                "Game",
                GameComponentsLookup.componentNames,
                GameComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new GameEntity()
        ) {
    }
}
