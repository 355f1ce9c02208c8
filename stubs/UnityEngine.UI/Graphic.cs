// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic and Image: they hold their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float pixelsPerUnitMultiplier = 1f;

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                // Unity divides by the sprite's pixels per unit over the canvas's and collapses
                // the anchors.
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }
}
