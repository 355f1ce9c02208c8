using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class LockPositionMoveComponent : IComponent
{
    public Vector3 targetPosition;
}
