/*
 * Floating joystick window. A press moves the joystick node to the press point. Dragging moves the
 * dot and, once the drag has left a dead radius, sends the normalized direction as EvtInputMove.
 * Release puts the node back at its saved position and sends a zero vector.
 */
using System.Xml.Serialization;
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TEngine;
using Mellenex.Game;

namespace Mellenex.UI
{
    [Window(UILayer.Top)]
    class UiJoystick : UIWindow
    {
        private RectTransform m_rectPressCaster;
        private RectTransform m_rectJoysticNode;
        private RectTransform m_rectJoystickDot;
        private Vector2 mJoysticPos;

        /// <summary>
        /// Measured in screen pixels from the press point.
        /// </summary>
        private float mDeadRadius = 15;
        private Vector2 mStartPos;
        private bool mInputActive = false;

        protected override void ScriptGenerator()
        {
            m_rectPressCaster = FindChildComponent<RectTransform>("m_rectPressCaster");
            m_rectJoysticNode = FindChildComponent<RectTransform>("m_rectJoysticNode");
            m_rectJoystickDot = FindChildComponent<RectTransform>("m_rectJoysticNode/m_rectJoystickDot");
        }

        protected override void OnCreate()
        {
            // Home position restored on release.
            mJoysticPos = m_rectJoysticNode.anchoredPosition;
            EventTriggerListener component = gameObject.AddComponent<EventTriggerListener>();
            component.OnDown = OnPointerDown;
            component.OnUp = OnPointerUp;
            component.OnDragEvent = OnDrag;
        }

        void OnPointerDown(GameObject go, PointerEventData ev)
        {
            // Converts the screen press into the caster rect's local space, which is used as the
            // node's anchored position.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_rectPressCaster, ev.pressPosition, ev.pressEventCamera, out var pos);
            m_rectJoysticNode.anchoredPosition = pos;
            // Kept in screen pixels, because drag distance and direction are measured against it.
            mStartPos = ev.pressPosition;
        }

        void OnPointerUp(GameObject go, PointerEventData ev)
        {
            m_rectJoysticNode.anchoredPosition = mJoysticPos;
            m_rectJoystickDot.anchoredPosition = Vector2.zero;
            mInputActive = false;
            // A zero vector tells move listeners that input has stopped.
            GameEvent.Send(MellenexEvtId.EvtInputMove, Vector2.zero);
        }

        void OnDrag(GameObject go, PointerEventData ev)
        {
            // The drag that first passes the dead radius only activates input; direction is sent
            // from the next drag on. Once active, input stays active until release, even back
            // inside the radius.
            var dis = Vector2.Distance(mStartPos, ev.position);
            var dir = (ev.position - mStartPos).normalized;
            if (!mInputActive)
            {
                if (dis > mDeadRadius)
                {
                    mInputActive = true;
                }
            }
            else
            {
                GameEvent.Send(MellenexEvtId.EvtInputMove, dir);
            }
            // The dot follows even inside the dead radius, and its offset is capped at 50 units,
            // so an 80 pixel drag to the right puts it at (50, 0).
            m_rectJoystickDot.anchoredPosition = dir * Mathf.Min(dis, 50);
        }
    }
}
