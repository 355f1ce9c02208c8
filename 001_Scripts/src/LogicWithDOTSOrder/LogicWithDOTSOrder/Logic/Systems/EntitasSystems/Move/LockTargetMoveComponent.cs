using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class LockTargetMoveComponent:IComponent
{
    public int targetId;
}
