using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Game]
public class HitEffectComponent : IComponent
{
    public List<string> Value;
}
