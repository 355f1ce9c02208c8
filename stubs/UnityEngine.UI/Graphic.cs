// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic and Image: they hold their state; nothing is drawn.
// Every Graphic made is listed so that PointerInput can ray-cast them.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static readonly List<Graphic> sAll = new List<Graphic>();

        public Color color = Color.white;
        public bool raycastTarget = true;

        static Graphic()
        {
            EngineLoop.OnReset += sAll.Clear;
        }

        protected Graphic()
        {
            sAll.Add(this);
        }

        internal static Graphic[] All
        {
            get
            {
                sAll.RemoveAll(g => g == null);
                return sAll.ToArray();
            }
        }

        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
        public float pixelsPerUnitMultiplier = 1f;
        [SerializeField] private float mFillAmount = 1f;

        public float fillAmount
        {
            get => mFillAmount;
            set => mFillAmount = Mathf.Clamp01(value);
        }

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }
}
