// Stand-in for UnityEngine's CanvasGroup and RectTransformUtility (screen space = world space).

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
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

    }
}
