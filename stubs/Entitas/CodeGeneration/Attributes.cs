// Stand-in for Entitas.CodeGeneration.Attributes: the base of the game's generated context attributes
// ([Game], [Input]); the attributes only mark components for the (absent) code generator.
using System;

namespace Entitas.CodeGeneration.Attributes
{
    public class ContextAttribute : Attribute
    {
        public readonly string contextName;

        public ContextAttribute(string contextName)
        {
            this.contextName = contextName;
        }
    }
}
