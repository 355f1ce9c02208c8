// Stand-in for Odin Inspector: the game imports Sirenix.OdinInspector (no attribute used) and calls
// Sirenix.Utilities' string extension IsNullOrWhitespace.
namespace Sirenix.OdinInspector
{
    internal static class NamespaceMarker
    {
    }
}

namespace Sirenix.Utilities
{
    public static class StringExtensions
    {
        public static bool IsNullOrWhitespace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }
    }
}
