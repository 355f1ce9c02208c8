/*
 * Tags components for the Input context by passing the name "Input" to the Entitas context
 * attribute.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class InputAttribute : ContextAttribute {

    public InputAttribute() : base("Input") {
    }
}
