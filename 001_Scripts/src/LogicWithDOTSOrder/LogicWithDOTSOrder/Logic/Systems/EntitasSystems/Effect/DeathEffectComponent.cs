using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;


[Game]
public class DeathEffectComponent : IComponent
{
    public List<string> Value;
}
