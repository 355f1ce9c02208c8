/*
 * Provides a lazily cached matcher for the Input context's ID component at slot 0, plus uncached
 * AllOf and AnyOf combinators over Input entities. It follows the same pattern as the Game
 * matchers but uses the Input lookup.
 */
using Entitas;

public sealed class InputMatcher {

    static Entitas.IMatcher<InputEntity> _matcherID;

    /// <summary>
    /// Built on first read with the Input name table attached, stored in the static field, and
    /// returned unchanged afterward.
    /// </summary>
    public static Entitas.IMatcher<InputEntity> ID {
        get {
            if (_matcherID == null) {
                var matcher = (Entitas.Matcher<InputEntity>)Entitas.Matcher<InputEntity>.AllOf(InputComponentsLookup.ID);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherID = matcher;
            }

            return _matcherID;
        }
    }

    /// <summary>
    /// Builds a new matcher on each call with no name table. With a single component,
    /// AllOf(InputComponentsLookup.ID) covers the same slot as the cached ID property.
    /// </summary>
    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AllOf(indices);
    }

    public static Entitas.IAllOfMatcher<InputEntity> AllOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// At least one listed slot must be filled. Slot 0 is the only valid index in this context.
    /// </summary>
    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<InputEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<InputEntity> AnyOf(params Entitas.IMatcher<InputEntity>[] matchers) {
        return Entitas.Matcher<InputEntity>.AnyOf(matchers);
    }
}
