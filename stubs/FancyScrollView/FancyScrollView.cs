// Stand-in for FancyScrollView: the game only imports the namespace.
namespace FancyScrollView
{
    /// <summary>
    /// Empty here; the real Scroller is a UI component.
    /// </summary>
    public class Scroller
    {
    }
}
