/*
 * Tags components for the Game context by passing the name "Game" to the Entitas context
 * attribute.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GameAttribute : ContextAttribute {

    public GameAttribute() : base("Game") {
    }
}
