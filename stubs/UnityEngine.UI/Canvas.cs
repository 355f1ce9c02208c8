// Stand-in for UnityEngine's Canvas, CanvasGroup, RectTransformUtility and UnityEngine.UI's CanvasScaler, GraphicRaycaster.
// A root overlay canvas sizes its RectTransform to the screen (scaled by its CanvasScaler), so screen space = world space.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public bool overrideSorting;
        public int sortingOrder;

        public float scaleFactor { get; private set; } = 1f;

        public bool isRootCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Canvas>() != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private void Awake()
        {
            var rt = transform as RectTransform;
            if (rt == null || renderMode != RenderMode.ScreenSpaceOverlay || !isRootCanvas)
            {
                return;
            }
            var scaler = GetComponent<CanvasScaler>();
            float w = Screen.width, h = Screen.height;
            scaleFactor = scaler == null ? 1f : scaler.ScaleFor(w, h);
            rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(w / scaleFactor, h / scaleFactor);
            rt.localScale = Vector3.one * scaleFactor;
            rt.position = new Vector3(w * 0.5f, h * 0.5f, 0f);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public static class RectTransformUtility
    {
        // The point where the screen ray (along +z, camera ignored) meets the rectangle's plane, and that point's
        // position in the rectangle's own local space (from the world corners); false when the plane is edge-on.
        static bool Hit(RectTransform rect, Vector2 screenPoint, out Vector3 world, out Vector2 local)
        {
            world = Vector3.zero;
            local = Vector2.zero;
            var c = new Vector3[4];
            rect.GetWorldCorners(c);
            Vector3 up = c[1] - c[0], right = c[3] - c[0];
            var n = Vector3.Cross(up, right);
            if (Mathf.Abs(n.z) < 1e-6f || up.sqrMagnitude < 1e-12f || right.sqrMagnitude < 1e-12f)
            {
                return false;
            }
            var origin = new Vector3(screenPoint.x, screenPoint.y, 0f);
            world = origin + Vector3.forward * (Vector3.Dot(n, c[0] - origin) / n.z);
            var d = world - c[0];
            var r = rect.rect;
            local = new Vector2(r.xMin + Vector3.Dot(d, right) / right.sqrMagnitude * r.width,
                r.yMin + Vector3.Dot(d, up) / up.sqrMagnitude * r.height);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            return Hit(rect, screenPoint, out _, out localPoint);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            return Hit(rect, screenPoint, out worldPoint, out _);
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return Hit(rect, screenPoint, out _, out var local) && rect.rect.Contains(local);
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public ScaleMode uiScaleMode;
        public float scaleFactor = 1f;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float matchWidthOrHeight;

        internal float ScaleFor(float w, float h)
        {
            if (uiScaleMode != ScaleMode.ScaleWithScreenSize)
            {
                return scaleFactor;
            }
            float lw = Mathf.Log(w / referenceResolution.x, 2f), lh = Mathf.Log(h / referenceResolution.y, 2f);
            return Mathf.Pow(2f, Mathf.Lerp(lw, lh, matchWidthOrHeight));
        }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
