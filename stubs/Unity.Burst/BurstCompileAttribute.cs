// Stand-in for Unity.Burst's [BurstCompile]: a plain marker; the code runs as ordinary .NET.
using System;

namespace Unity.Burst
{
    /// <summary>
    /// Carries no options, unlike Unity.Burst's attribute, which has settings such as
    /// CompileSynchronously.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public sealed class BurstCompileAttribute : Attribute
    {
    }
}
