// Stand-in markers for UnityEngine namespaces that the game only names in `using` directives.
namespace UnityEngine.Experimental.AI
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Profiling
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    internal static class NamespaceMarker
    {
    }
}
