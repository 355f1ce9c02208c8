/*
 * Builds the Input context with one component slot per entity, the Input lookup tables, a SafeAERC
 * tracker per entity and an InputEntity factory.
 */
using Entitas;

public sealed partial class InputContext : Entitas.Context<InputEntity> {

    public InputContext()
        : base(InputComponentsLookup.TotalComponents,
            0,
            new ContextInfo(
                "Input",
                InputComponentsLookup.componentNames,
                InputComponentsLookup.componentTypes
            ),
            (entity) => new Entitas.SafeAERC(entity),
            () => new InputEntity()
        ) {
    }
}
