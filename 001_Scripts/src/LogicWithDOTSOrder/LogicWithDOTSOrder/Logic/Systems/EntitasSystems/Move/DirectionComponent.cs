using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class DirectionComponent : IComponent
{
    public Vector2 Value;
    public Vector2 LastValue;
    public Vector2 StartValue;
    public float Delta;
}
