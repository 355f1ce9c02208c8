using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;


[Game]
public class ForceComponent: IComponent
{
    public Vector3 dir;
    public float value;
    public float duration;
    public float startTime;
    public float acc;
}
