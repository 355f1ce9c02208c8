/*
 * Forwards Unity EventSystem pointer down, up and drag callbacks on this GameObject to three
 * public delegates. The GameObject is passed along so one handler can serve several objects. A
 * delegate left null makes that event do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mellenex.UI
{
    /// <summary>
    /// 指针事件监听（按下、抬起、拖拽）
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public Action<GameObject, PointerEventData> OnDown;
        public Action<GameObject, PointerEventData> OnUp;
        public Action<GameObject, PointerEventData> OnDragEvent;

        public void OnPointerDown(PointerEventData eventData)
        {
            OnDown?.Invoke(gameObject, eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnUp?.Invoke(gameObject, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            OnDragEvent?.Invoke(gameObject, eventData);
        }
    }
}
