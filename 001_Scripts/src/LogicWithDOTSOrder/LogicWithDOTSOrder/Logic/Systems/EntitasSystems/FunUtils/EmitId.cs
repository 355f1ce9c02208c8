using Entitas;
using Entitas.CodeGeneration.Attributes;


[Game]
public class EmitIdComponent : IComponent
{
    public int Valaue;
}
