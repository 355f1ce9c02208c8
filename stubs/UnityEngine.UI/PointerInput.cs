// Stand-in-only pointer driver (no Unity counterpart): plays the part of the input module for the host and tests.
// Sends pointer events to the named target's handler interfaces as Unity's event system does; a target whose
// RectTransform has no area on screen (a window scaled to 0) is not hit.
using System;
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        const int DragSteps = 5;

        public static bool Down(GameObject target, Vector2 screenPos)
        {
            var data = NewData(screenPos);
            var go = Hierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            return go != null;
        }

        public static bool Up(GameObject target, Vector2 screenPos)
        {
            var data = NewData(screenPos);
            var go = Hierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(data));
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
            return Hierarchy<IPointerClickHandler>(target, h => h.OnPointerClick(data)) != null;
        }

        /// <summary>
        /// Unlike Unity's input module, which sends begin-drag only after the pointer passes the
        /// drag threshold, one drag per moving frame and a drop on release, this sends begin, five
        /// evenly spaced drags ending at end, then end-drag, all at once to the first object up
        /// from the given one with an enabled drag handler, and no drop.
        /// </summary>
        public static bool Drag(GameObject from, Vector2 start, Vector2 end)
        {
            var target = Handler<IDragHandler>(from);
            if (target == null)
            {
                return false;
            }
            var data = NewData(start);
            Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            for (int i = 1; i <= DragSteps; i++)
            {
                data.position = Vector2.Lerp(start, end, (float)i / DragSteps);
                Execute<IDragHandler>(target, h => h.OnDrag(data));
            }
            Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
            return true;
        }

        static PointerEventData NewData(Vector2 pos)
        {
            return new PointerEventData { position = pos, pressPosition = pos };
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

        static bool HasArea(GameObject go)
        {
            var rt = go.transform as RectTransform;
            if (rt == null)
            {
                return true;
            }
            var c = new Vector3[4];
            rt.GetWorldCorners(c);
            return Vector3.Cross(c[1] - c[0], c[3] - c[0]).sqrMagnitude > 1e-6f;
        }

        static bool Sends(Component c)
        {
            return !(c is Behaviour b) || (b.enabled && b.gameObject.activeInHierarchy);
        }

        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (var t = go == null || !HasArea(go) ? null : go.transform; t != null; t = t.parent)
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

        static GameObject Hierarchy<T>(GameObject start, Action<T> call) where T : class
        {
            var go = Handler<T>(start);
            if (go != null)
            {
                Execute(go, call);
            }
            return go;
        }
    }
}
