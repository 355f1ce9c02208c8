/*
 * Declares the data components that GameEntity carries, each tagged with the [Game] attribute. The
 * GameEntity partial files reach them by slot index through GameComponentsLookup. Components with
 * fields hold plain data that the matching Add and Replace methods fill in completely. Empty
 * components act as flags, toggled through is-properties that fall back to one shared static
 * instance. None of these types holds behavior; they only carry values between whatever code reads
 * and writes them.
 */
using System.Collections.Generic;
using Entitas;
using GameLogic;
using Mellenex.Game.Controller;
using UnityEngine;

// --------------- 攻击监控区 -----------
/// <summary>
/// 圆形监控区
/// </summary>
[Game]
public class AttackerCircleComponent : IComponent
{
    public int mCasterId;
    public float mSize;
    public LayerMask mLayerMask;
    public int mTargetCamp;
}

/// <summary>
/// 激光监控区
/// </summary>
[Game]
public class AttackerLaserComponent : IComponent
{
    public int mCasterId;
    public float mSize;
    public float mLength;
    public LayerMask mLayerMask;
    public int mTargetCamp;
    /// <summary>
    /// The effect array and the follow transform are stored as references, so changes made to those
    /// objects elsewhere are seen through this component.
    /// </summary>
    public LineEffectController[] mEffects;
    public Transform followTransform;
    /// <summary>
    /// This initializer runs only when the object is constructed; AddAttackerLaser and
    /// ReplaceAttackerLaser overwrite it with the caller's list reference, which may be null.
    /// </summary>
    public List<GameEntity> mTargetEntities = new List<GameEntity>();
}

[Game]public class ActorComponent : IComponent
{
	
}
[Game]public class CampEnemyComponent : IComponent
{
	
}
[Game]public class CampItemComponent : IComponent
{
	
}
[Game]public class CampNeutralComponent : IComponent
{
	
}
[Game]public class CampPlayerComponent : IComponent
{
	
}

[Game]public class DeathComponent : IComponent
{
	
}

[Game]
public class DeathEffectComponent : IComponent
{
    public List<string> Value;
}
[Game]
public class DelayDeathComponent : IComponent
{
    public float Value;
}
[Game]
public class DirectionComponent : IComponent
{
    public Vector2 Value;
    public Vector2 LastValue;
    public Vector2 StartValue;
    public float Delta;
}
[Game]
public class DisMoveComponent : IComponent
{
}
[Game]
public class EmitIdComponent : IComponent
{
    /// <summary>
    /// The EmitId methods in GameEntity assign this exact field name, so renaming it means changing
    /// them too.
    /// </summary>
    public int Valaue;
}
[Game]
public class FallDownComponent : IComponent
{
	
}

[Game]public class ForceComponent : IComponent
{
    public Vector3 dir;
    public float value;
    public float duration;
    public float startTime;
    public float acc;
}

[Game]
public class HitEffectComponent : IComponent
{
    public List<string> Value;
}
[Game]
public class HitlistComponent : IComponent
{
    /// <summary>
    /// The Add and Replace methods store the caller's set itself, not a copy.
    /// </summary>
    public HashSet<int> Value;
}
[Game]
public class HitlistResetComponent : IComponent
{
    public float ResetInterval;
    public float ResetTime;
}

[Game]
public class IDComponent : IComponent
{
    public int id;
}
[Game]
public class InputSignalComponent : IComponent
{
    public Vector2 Dmove;
}
    
[Game]public class InvincibleStateComponent : IComponent
{
	
}
[Game]public class KilledComponent : IComponent
{
	
}
[Game]public class LocalComponent : IComponent
{
	
}

[Game]
public class LockPositionMoveComponent : IComponent
{
    public Vector3 targetPosition;
}

[Game]
public class LockTargetMoveComponent : IComponent
{
    public int targetId;
}

[Game]public class OptimizeHitPosComponent : IComponent
{
	
}
[Game]
public class PositionComponent : IComponent
{
    /// <summary>
    /// Vector2 is a struct, so each field here holds its own copy of the value assigned.
    /// </summary>
    public Vector2 Value;
    public Vector2 LastValue;
    public Vector2 StartValue;
    public float Delta;
    public float Distance;
}
[Game]public class ProjectileComponent : IComponent
{
	
}
[Game]public class RandomMoveComponent : IComponent
{
	
}
[Game]public class SimpleMoveComponent : IComponent
{
	
}
[Game]
public class StarAgentComponent : IComponent
{
    public string orbitId;
    public int ownerId;
    public int starId;
}

[Game]
public class SuperiorComponent : IComponent
{
	public int id;
}
[Game]
public class ViewComponent : IComponent
{
    public int Id;
    /// <summary>
    /// Only a reference to the controller is kept; nothing in this component creates or releases
    /// it.
    /// </summary>
    public ActorController Value;
}
[Game]
public class ViewPositionComponent : IComponent
{
    public Vector3 Value;
}
