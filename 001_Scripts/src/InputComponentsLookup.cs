/*
 * Maps the Input context's single component, IDComponent, to slot 0. The name and type tables each
 * hold one entry, in the same order.
 */
using Entitas;

public static class InputComponentsLookup {

    public const int ID = 0;

    public const int TotalComponents = 1;

    public static readonly string[] componentNames = {
        "ID"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(IDComponent)
    };
}
