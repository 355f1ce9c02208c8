/*
 * Gives each component of the Game context a fixed integer slot, plus parallel tables of display
 * names and types. Entry i of componentNames and componentTypes describes the component whose
 * constant equals i, so all three must change together. GameContext sizes each entity's component
 * storage from TotalComponents and passes both tables into its ContextInfo. The matchers and
 * entity accessors address components only through these constants.
 */
using Entitas;

public static class GameComponentsLookup {

    /// <summary>
    /// The constants are slot indices running from 0 to 33 in alphabetical order. Inserting a
    /// component shifts every later index by one, so both arrays below must shift the same way.
    /// </summary>
    public const int Actor = 0;
    public const int AttackerCircle = 1;
    public const int AttackerLaser = 2;
    public const int CampEnemy = 3;
    public const int CampItem = 4;
    public const int CampNeutral = 5;
    public const int CampPlayer = 6;
    public const int Death = 7;
    public const int DeathEffect = 8;
    public const int DelayDeath = 9;
    public const int Direction = 10;
    public const int DisMove = 11;
    public const int EmitId = 12;
    public const int FallDown = 13;
    public const int Force = 14;
    public const int HitEffect = 15;
    public const int Hitlist = 16;
    public const int HitlistReset = 17;
    public const int ID = 18;
    public const int InputSignal = 19;
    public const int InvincibleState = 20;
    public const int Killed = 21;
    public const int Local = 22;
    public const int LockPositionMove = 23;
    public const int LockTargetMove = 24;
    public const int OptimizeHitPos = 25;
    public const int Position = 26;
    public const int Projectile = 27;
    public const int RandomMove = 28;
    public const int SimpleMove = 29;
    public const int StarAgent = 30;
    public const int Superior = 31;
    public const int View = 32;
    public const int ViewPosition = 33;

    /// <summary>
    /// Must equal the number of constants above: the last index is 33, so the count is 34. The
    /// context gives every entity this many component slots.
    /// </summary>
    public const int TotalComponents = 34;

    /// <summary>
    /// componentNames[i] labels slot i. For example, [26] is "Position", matching the constant
    /// Position = 26. The order must stay identical to the constants.
    /// </summary>
    public static readonly string[] componentNames = {
        "Actor",
        "AttackerCircle",
        "AttackerLaser",
        "CampEnemy",
        "CampItem",
        "CampNeutral",
        "CampPlayer",
        "Death",
        "DeathEffect",
        "DelayDeath",
        "Direction",
        "DisMove",
        "EmitId",
        "FallDown",
        "Force",
        "HitEffect",
        "Hitlist",
        "HitlistReset",
        "ID",
        "InputSignal",
        "InvincibleState",
        "Killed",
        "Local",
        "LockPositionMove",
        "LockTargetMove",
        "OptimizeHitPos",
        "Position",
        "Projectile",
        "RandomMove",
        "SimpleMove",
        "StarAgent",
        "Superior",
        "View",
        "ViewPosition"
    };

    /// <summary>
    /// componentTypes[i] is the component class stored at slot i. For example, [7] is
    /// DeathComponent for Death = 7. A mismatch here would pair a slot with the wrong class.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActorComponent),
        typeof(AttackerCircleComponent),
        typeof(AttackerLaserComponent),
        typeof(CampEnemyComponent),
        typeof(CampItemComponent),
        typeof(CampNeutralComponent),
        typeof(CampPlayerComponent),
        typeof(DeathComponent),
        typeof(DeathEffectComponent),
        typeof(DelayDeathComponent),
        typeof(DirectionComponent),
        typeof(DisMoveComponent),
        typeof(EmitIdComponent),
        typeof(FallDownComponent),
        typeof(ForceComponent),
        typeof(HitEffectComponent),
        typeof(HitlistComponent),
        typeof(HitlistResetComponent),
        typeof(IDComponent),
        typeof(InputSignalComponent),
        typeof(InvincibleStateComponent),
        typeof(KilledComponent),
        typeof(LocalComponent),
        typeof(LockPositionMoveComponent),
        typeof(LockTargetMoveComponent),
        typeof(OptimizeHitPosComponent),
        typeof(PositionComponent),
        typeof(ProjectileComponent),
        typeof(RandomMoveComponent),
        typeof(SimpleMoveComponent),
        typeof(StarAgentComponent),
        typeof(SuperiorComponent),
        typeof(ViewComponent),
        typeof(ViewPositionComponent)
    };
}
