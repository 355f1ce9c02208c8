/*
 * Groups the systems into features run at Update, FixedUpdate and LateUpdate, plus a reactive
 * feature. Within each feature, systems run in the order they are added.
 */
using Entitas;

// 每帧 Update 执行的系统（顺序即执行顺序）
public class UpdateSystems : Feature
{
    public UpdateSystems(Contexts contexts)
    {
        Add(new InputSignalSystem(contexts));
        Add(new LockTargetSystem(contexts));
        Add(new ForceMoveSystem(contexts));
        Add(new MoveProcessActorSystem(contexts));
        Add(new MoveProcessDirSystem(contexts));
        Add(new MoveProcessPosSystem(contexts));
        // Movement runs before the circle attacker, so hits are tested at the position reached
        // this frame.
        Add(new AttackerCircleSystem(contexts));
        Add(new DelayDeathSystem(contexts));
        Add(new HitlistSystem(contexts));
        Add(new MoveClearSystem(contexts));
    }
}

// FixedUpdate 执行的系统
public class FixedUpdateSystems : Feature
{
    public FixedUpdateSystems(Contexts contexts)
    {
        Add(new StarAgentSystem(contexts));
    }
}

// LateUpdate 执行的系统
public class LateUpdateSystems : Feature
{
    public LateUpdateSystems(Contexts contexts)
    {
        Add(new ViewPositionSystem(contexts));
    }
}

// 响应式系统，LateUpdate 之后执行
public class ReactiveSystems : Feature
{
    public ReactiveSystems(Contexts contexts)
    {
        Add(new ForceAddSystem(contexts));
        Add(new FallDownSystem(contexts));
        // DeathSystem runs after the other reactive systems in this feature.
        Add(new DeathSystem(contexts));
    }
}
