// Stand-in for UnityEngine's renderers (Renderer, SpriteRenderer, TrailRenderer, LineRenderer): nothing is drawn, they hold their state.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting = true;

        /// <summary>
        /// Does nothing, unlike Unity's Clear, which removes every point of the trail.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class LineRenderer : Renderer
    {
        public float widthMultiplier = 1f;
        public int positionCount;
    }
}
