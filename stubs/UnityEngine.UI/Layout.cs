// Stand-in for UnityEngine.UI's ScrollRect (holds its scroll position) and the layout components (only the
// horizontal group lays out: its active children side by side, centred in its rect, each frame).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;

        private void LateUpdate()
        {
            var r = ((RectTransform)transform).rect;
            float x = 0f;
            foreach (Transform c in transform)
            {
                x += c.gameObject.activeSelf && c is RectTransform rc ? rc.rect.width + spacing : 0f;
            }
            x = r.center.x - (x - spacing) * 0.5f;
            foreach (Transform c in transform)
            {
                if (c.gameObject.activeSelf && c is RectTransform rc)
                {
                    var cr = rc.rect;
                    rc.localPosition = new Vector3(x - cr.xMin, r.center.y - cr.center.y, 0f);
                    x += cr.width + spacing;
                }
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class ContentSizeFitter : UIBehaviour
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
