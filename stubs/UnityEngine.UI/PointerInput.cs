// Stand-in-only pointer driver (no Unity counterpart): plays the part of the input module for the host and tests.
// Sends pointer events to the handler interfaces as Unity's event system does, and ray-casts UI graphics by their
// RectTransform world rectangles (overlay canvases: screen space = world space).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        const int DragSteps = 5;

        public static bool Down(GameObject target, Vector2 screenPos)
        {
            var data = NewData(screenPos);
            var go = Hierarchy<IPointerDownHandler>(target ?? Raycast(screenPos), data, h => h.OnPointerDown(data));
            return go != null;
        }

        public static bool Up(GameObject target, Vector2 screenPos)
        {
            var data = NewData(screenPos);
            var go = Hierarchy<IPointerUpHandler>(target ?? Raycast(screenPos), data, h => h.OnPointerUp(data));
            return go != null;
        }

        public static bool Click(GameObject target)
        {
            if (target == null)
            {
                return false;
            }
            var pos = Centre(target);
            Down(target, pos);
            Up(target, pos);
            var data = NewData(pos);
            data.clickCount = 1;
            return Hierarchy<IPointerClickHandler>(target, data, h => h.OnPointerClick(data)) != null;
        }

        public static bool Drag(GameObject from, Vector2 start, Vector2 end)
        {
            var target = Handler<IDragHandler>(from ?? Raycast(start));
            if (target == null)
            {
                return false;
            }
            var data = NewData(start);
            data.pointerDrag = target;
            Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            data.dragging = true;
            var last = start;
            for (int i = 1; i <= DragSteps; i++)
            {
                var p = Vector2.Lerp(start, end, (float)i / DragSteps);
                data.position = p;
                data.delta = p - last;
                last = p;
                Execute<IDragHandler>(target, h => h.OnDrag(data));
            }
            data.dragging = false;
            Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
            return true;
        }

        public static GameObject Raycast(Vector2 screenPos)
        {
            Graphic best = null;
            List<int> bestKey = null;
            foreach (var g in Graphic.All)
            {
                if (!g.raycastTarget || !g.IsActive() || g is TMPro.TextMeshPro)
                {
                    continue;
                }
                var key = SortKey(g);
                if (key == null || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, screenPos, null))
                {
                    continue;
                }
                if (best == null || Compare(key, bestKey) >= 0)
                {
                    best = g;
                    bestKey = key;
                }
            }
            return best == null ? null : best.gameObject;
        }

        static PointerEventData NewData(Vector2 pos)
        {
            return new PointerEventData(EventSystem.current) { position = pos, pressPosition = pos };
        }

        static Vector2 Centre(GameObject go)
        {
            var rt = go.transform as RectTransform;
            if (rt == null)
            {
                return Vector2.zero;
            }
            var c = new Vector3[4];
            rt.GetWorldCorners(c);
            return (c[0] + c[2]) * 0.5f;
        }

        // Sorting order of the governing canvas, then the sibling-index path from the root (later = drawn on top);
        // null when the graphic is not ray-cast (world-space canvas, or a CanvasGroup that does not block rays).
        static List<int> SortKey(Graphic g)
        {
            var path = new List<int>();
            Canvas sorting = null, root = null;
            bool groupsDone = false;
            for (var t = g.transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    root = canvas;
                    if (sorting == null || !sorting.overrideSorting)
                    {
                        sorting = canvas;
                    }
                }
                var group = t.GetComponent<CanvasGroup>();
                if (!groupsDone && group != null && group.enabled)
                {
                    if (!group.blocksRaycasts)
                    {
                        return null;
                    }
                    groupsDone = group.ignoreParentGroups;
                }
                path.Insert(0, SiblingIndex(t));
            }
            if (root != null && root.renderMode != RenderMode.ScreenSpaceOverlay)
            {
                return null;
            }
            path.Insert(0, sorting == null ? 0 : sorting.sortingOrder);
            return path;
        }

        static int SiblingIndex(Transform t)
        {
            var p = t.parent;
            if (p == null)
            {
                return 0;
            }
            for (int i = 0; i < p.childCount; i++)
            {
                if (p.GetChild(i) == t)
                {
                    return i;
                }
            }
            return 0;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Count.CompareTo(b.Count);
        }

        static bool Sends(Component c)
        {
            return !(c is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy);
        }

        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (var t = go == null ? null : go.transform; t != null; t = t.parent)
            {
                foreach (var c in t.gameObject.GetComponents<Component>())
                {
                    if (c is T && Sends(c))
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is T h && Sends(c))
                {
                    call(h);
                }
            }
        }

        static GameObject Hierarchy<T>(GameObject start, PointerEventData data, Action<T> call) where T : class
        {
            var go = Handler<T>(start);
            if (go != null)
            {
                data.pointerPress = go;
                Execute(go, call);
            }
            return go;
        }
    }
}
