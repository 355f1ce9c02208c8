/*
 * Supplies one reusable matcher per Game component, plus pass-through combinators for building
 * matchers over several components. Each property reads its slot from GameComponentsLookup and
 * builds an all-of matcher the first time it is read. It labels that matcher with the lookup's
 * name table, keeps it in a static field, and returns the same object on every later read. The
 * four AllOf and AnyOf methods create a new matcher on each call and cache nothing. What each
 * property matches depends entirely on the lookup constants, so the two files must stay in step.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class GameMatcher {

    /// <summary>
    /// Static caches, one per component property. Each stays null until its property is first read
    /// and is never cleared afterward, so it lives as long as the type.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherActor;
    static Entitas.IMatcher<GameEntity> _matcherAttackerCircle;
    static Entitas.IMatcher<GameEntity> _matcherAttackerLaser;
    static Entitas.IMatcher<GameEntity> _matcherCampEnemy;
    static Entitas.IMatcher<GameEntity> _matcherCampItem;
    static Entitas.IMatcher<GameEntity> _matcherCampNeutral;
    static Entitas.IMatcher<GameEntity> _matcherCampPlayer;
    static Entitas.IMatcher<GameEntity> _matcherDeath;
    static Entitas.IMatcher<GameEntity> _matcherDeathEffect;
    static Entitas.IMatcher<GameEntity> _matcherDelayDeath;
    static Entitas.IMatcher<GameEntity> _matcherDirection;
    static Entitas.IMatcher<GameEntity> _matcherDisMove;
    static Entitas.IMatcher<GameEntity> _matcherEmitId;
    static Entitas.IMatcher<GameEntity> _matcherFallDown;
    static Entitas.IMatcher<GameEntity> _matcherForce;
    static Entitas.IMatcher<GameEntity> _matcherHitEffect;
    static Entitas.IMatcher<GameEntity> _matcherHitlist;
    static Entitas.IMatcher<GameEntity> _matcherHitlistReset;
    static Entitas.IMatcher<GameEntity> _matcherID;
    static Entitas.IMatcher<GameEntity> _matcherInputSignal;
    static Entitas.IMatcher<GameEntity> _matcherInvincibleState;
    static Entitas.IMatcher<GameEntity> _matcherKilled;
    static Entitas.IMatcher<GameEntity> _matcherLocal;
    static Entitas.IMatcher<GameEntity> _matcherLockPositionMove;
    static Entitas.IMatcher<GameEntity> _matcherLockTargetMove;
    static Entitas.IMatcher<GameEntity> _matcherOptimizeHitPos;
    static Entitas.IMatcher<GameEntity> _matcherPosition;
    static Entitas.IMatcher<GameEntity> _matcherProjectile;
    static Entitas.IMatcher<GameEntity> _matcherRandomMove;
    static Entitas.IMatcher<GameEntity> _matcherSimpleMove;
    static Entitas.IMatcher<GameEntity> _matcherStarAgent;
    static Entitas.IMatcher<GameEntity> _matcherSuperior;
    static Entitas.IMatcher<GameEntity> _matcherView;
    static Entitas.IMatcher<GameEntity> _matcherViewPosition;

    /// <summary>
    /// Matches entities with slot 0 (Actor) filled, whatever other components they carry. This is
    /// the pattern every property below repeats: a null check, then build, label, store and return.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Actor {
        get {
            // The null check alone decides whether to build. Once the field is set, later reads
            // skip straight to the return, so at most one matcher is kept per property.
            if (_matcherActor == null) {
                // Matcher.AllOf returns an interface type, so the concrete Matcher cast is needed
                // to reach the settable componentNames member used on the next line.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Actor);
                // Attaching the name table lets the matcher describe itself by component names,
                // such as "Actor", rather than by the bare index 0.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The field is assigned only after the name table is attached, so every later read
                // returns a fully configured matcher.
                _matcherActor = matcher;
            }

            return _matcherActor;
        }
    }

    /// <summary>
    /// Same pattern on slot 1, AttackerCircle. An entity matches as soon as that one component is
    /// present.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackerCircle {
        get {
            if (_matcherAttackerCircle == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackerCircle);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackerCircle = matcher;
            }

            return _matcherAttackerCircle;
        }
    }

    /// <summary>
    /// Slot 2, AttackerLaser. This is independent of the circle matcher above; use AllOf with both
    /// to require both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AttackerLaser {
        get {
            if (_matcherAttackerLaser == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackerLaser);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAttackerLaser = matcher;
            }

            return _matcherAttackerLaser;
        }
    }

    /// <summary>
    /// Slot 3, CampEnemy. This is the first of four camp slots, numbered 3 through 6.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CampEnemy {
        get {
            if (_matcherCampEnemy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CampEnemy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCampEnemy = matcher;
            }

            return _matcherCampEnemy;
        }
    }

    /// <summary>
    /// Slot 4, CampItem. The single-slot matchers cannot exclude other camps, so an entity carrying
    /// CampItem and CampEnemy matches both properties.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CampItem {
        get {
            if (_matcherCampItem == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CampItem);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCampItem = matcher;
            }

            return _matcherCampItem;
        }
    }

    /// <summary>
    /// Slot 5, CampNeutral. It is cached like the rest, so reading it repeatedly allocates only
    /// once.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CampNeutral {
        get {
            if (_matcherCampNeutral == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CampNeutral);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCampNeutral = matcher;
            }

            return _matcherCampNeutral;
        }
    }

    /// <summary>
    /// Slot 6, CampPlayer, the last of the camp slots.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CampPlayer {
        get {
            if (_matcherCampPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CampPlayer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCampPlayer = matcher;
            }

            return _matcherCampPlayer;
        }
    }

    /// <summary>
    /// Slot 7, Death. For example, an entity with components at slots 7 and 26 matches here and
    /// also matches Position.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Death {
        get {
            if (_matcherDeath == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Death);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDeath = matcher;
            }

            return _matcherDeath;
        }
    }

    /// <summary>
    /// Slot 8, DeathEffect. This is a separate slot from Death at 7, so the two matchers are
    /// unrelated.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DeathEffect {
        get {
            if (_matcherDeathEffect == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DeathEffect);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDeathEffect = matcher;
            }

            return _matcherDeathEffect;
        }
    }

    /// <summary>
    /// Slot 9, DelayDeath. It matches on presence alone; any values the component holds play no
    /// part.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DelayDeath {
        get {
            if (_matcherDelayDeath == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DelayDeath);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDelayDeath = matcher;
            }

            return _matcherDelayDeath;
        }
    }

    /// <summary>
    /// Slot 10, Direction.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Direction {
        get {
            if (_matcherDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Direction);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDirection = matcher;
            }

            return _matcherDirection;
        }
    }

    /// <summary>
    /// Slot 11, DisMove.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> DisMove {
        get {
            if (_matcherDisMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.DisMove);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDisMove = matcher;
            }

            return _matcherDisMove;
        }
    }

    /// <summary>
    /// Slot 12, EmitId.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> EmitId {
        get {
            if (_matcherEmitId == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.EmitId);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherEmitId = matcher;
            }

            return _matcherEmitId;
        }
    }

    /// <summary>
    /// Slot 13, FallDown.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> FallDown {
        get {
            if (_matcherFallDown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.FallDown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherFallDown = matcher;
            }

            return _matcherFallDown;
        }
    }

    /// <summary>
    /// Slot 14, Force.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Force {
        get {
            if (_matcherForce == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Force);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherForce = matcher;
            }

            return _matcherForce;
        }
    }

    /// <summary>
    /// Slot 15, HitEffect.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitEffect {
        get {
            if (_matcherHitEffect == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitEffect);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitEffect = matcher;
            }

            return _matcherHitEffect;
        }
    }

    /// <summary>
    /// Slot 16, Hitlist. This is a different slot from HitlistReset at 17.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Hitlist {
        get {
            if (_matcherHitlist == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Hitlist);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitlist = matcher;
            }

            return _matcherHitlist;
        }
    }

    /// <summary>
    /// Slot 17, HitlistReset.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HitlistReset {
        get {
            if (_matcherHitlistReset == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HitlistReset);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHitlistReset = matcher;
            }

            return _matcherHitlistReset;
        }
    }

    /// <summary>
    /// Slot 18, ID. The Input context gives the same IDComponent type slot 0, so the two contexts'
    /// matchers are not interchangeable.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ID {
        get {
            if (_matcherID == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ID);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherID = matcher;
            }

            return _matcherID;
        }
    }

    /// <summary>
    /// Slot 19, InputSignal.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InputSignal {
        get {
            if (_matcherInputSignal == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InputSignal);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInputSignal = matcher;
            }

            return _matcherInputSignal;
        }
    }

    /// <summary>
    /// Slot 20, InvincibleState.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InvincibleState {
        get {
            if (_matcherInvincibleState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InvincibleState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvincibleState = matcher;
            }

            return _matcherInvincibleState;
        }
    }

    /// <summary>
    /// Slot 21, Killed. This is distinct from Death at slot 7.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Killed {
        get {
            if (_matcherKilled == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Killed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKilled = matcher;
            }

            return _matcherKilled;
        }
    }

    /// <summary>
    /// Slot 22, Local.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Local {
        get {
            if (_matcherLocal == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Local);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLocal = matcher;
            }

            return _matcherLocal;
        }
    }

    /// <summary>
    /// Slot 23, LockPositionMove.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LockPositionMove {
        get {
            if (_matcherLockPositionMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LockPositionMove);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLockPositionMove = matcher;
            }

            return _matcherLockPositionMove;
        }
    }

    /// <summary>
    /// Slot 24, LockTargetMove.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> LockTargetMove {
        get {
            if (_matcherLockTargetMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.LockTargetMove);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLockTargetMove = matcher;
            }

            return _matcherLockTargetMove;
        }
    }

    /// <summary>
    /// Slot 25, OptimizeHitPos.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> OptimizeHitPos {
        get {
            if (_matcherOptimizeHitPos == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.OptimizeHitPos);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherOptimizeHitPos = matcher;
            }

            return _matcherOptimizeHitPos;
        }
    }

    /// <summary>
    /// Slot 26, Position. This is a different slot from ViewPosition at 33.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Position);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Slot 27, Projectile.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Projectile {
        get {
            if (_matcherProjectile == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Projectile);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProjectile = matcher;
            }

            return _matcherProjectile;
        }
    }

    /// <summary>
    /// Slot 28, RandomMove.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> RandomMove {
        get {
            if (_matcherRandomMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.RandomMove);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRandomMove = matcher;
            }

            return _matcherRandomMove;
        }
    }

    /// <summary>
    /// Slot 29, SimpleMove.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SimpleMove {
        get {
            if (_matcherSimpleMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SimpleMove);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSimpleMove = matcher;
            }

            return _matcherSimpleMove;
        }
    }

    /// <summary>
    /// Slot 30, StarAgent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> StarAgent {
        get {
            if (_matcherStarAgent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.StarAgent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherStarAgent = matcher;
            }

            return _matcherStarAgent;
        }
    }

    /// <summary>
    /// Slot 31, Superior.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Superior {
        get {
            if (_matcherSuperior == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Superior);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSuperior = matcher;
            }

            return _matcherSuperior;
        }
    }

    /// <summary>
    /// Slot 32, View.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> View {
        get {
            if (_matcherView == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.View);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherView = matcher;
            }

            return _matcherView;
        }
    }

    /// <summary>
    /// Slot 33, ViewPosition, the highest valid index, one below TotalComponents (34).
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ViewPosition {
        get {
            if (_matcherViewPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ViewPosition);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherViewPosition = matcher;
            }

            return _matcherViewPosition;
        }
    }

    /// <summary>
    /// Builds a fresh matcher that requires every listed slot. For example,
    /// AllOf(GameComponentsLookup.Death, GameComponentsLookup.Position) means slots 7 and 26.
    /// Unlike the properties, the result is not cached and carries no name table.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one that requires the components of all of them, for example
    /// GameMatcher.AllOf(GameMatcher.View, GameMatcher.Position).
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Builds a fresh matcher that is satisfied when at least one of the listed slots is filled.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher-based form of AnyOf. It is useful for grouping alternatives such as the camp
    /// properties at slots 3 to 6.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AnyOf(matchers);
    }
}
