// Stand-in for UnityEngine.UI's Selectable, Button, Toggle, ToggleGroup and Slider: state plus the events they fire.
// A pointer click (PointerInput) presses a Button or flips a Toggle when it is active and interactable.
// Listeners are added at run time, so the events are not copied by Instantiate (a copy starts with none, as in Unity).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        public bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            // Walks up to the root, because the CanvasGroup here has no ignoreParentGroups, which
            // ends Unity's walk.
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled)
                {
                    if (!g.interactable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The event is ignored, so any pointer button clicks here; Unity's Button and Toggle react
        /// only to the left button.
        /// </summary>
        protected bool Accepts(PointerEventData e)
        {
            return IsActive() && IsInteractable();
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [NonSerialized] private ButtonClickedEvent mOnClick;

        public ButtonClickedEvent onClick => mOnClick ??= new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Accepts(eventData))
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool mIsOn;
        [SerializeField] private ToggleGroup mGroup;
        [NonSerialized] private ToggleEvent mOnValueChanged;

        public ToggleEvent onValueChanged => mOnValueChanged ??= new ToggleEvent();

        // Unity needs the group assigned; a layout without references gets the ToggleGroup of the parent.
        public ToggleGroup group
        {
            get
            {
                if (mGroup == null && transform.parent != null)
                {
                    group = transform.parent.GetComponent<ToggleGroup>();
                }
                return mGroup;
            }
            set
            {
                mGroup = value;
                if (value != null)
                {
                    value.Register(this);
                }
            }
        }

        public bool isOn
        {
            get => mIsOn;
            set
            {
                if (mIsOn == value)
                {
                    return;
                }
                mIsOn = value;
                var g = group;
                if (g != null && g.IsActive() && IsActive() && (mIsOn || (!g.AnyTogglesOn() && !g.allowSwitchOff)))
                {
                    mIsOn = true;
                    g.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(mIsOn);
            }
        }

        private void Awake()
        {
            _ = group;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Accepts(eventData))
            {
                isOn = !isOn;
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        private readonly List<Toggle> mToggles = new List<Toggle>();

        internal void Register(Toggle toggle)
        {
            if (!mToggles.Contains(toggle))
            {
                mToggles.Add(toggle);
            }
        }

        private List<Toggle> Members => mToggles.FindAll(t => t != null && t.group == this);

        internal bool AnyTogglesOn()
        {
            return Members.Exists(t => t.isOn);
        }

        /// <summary>
        /// Takes any toggle, while Unity throws an ArgumentException for a toggle that is not in
        /// the group.
        /// </summary>
        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in Members)
            {
                if (t != on)
                {
                    t.isOn = false;
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float mValue;
        [NonSerialized] private SliderEvent mOnValueChanged;

        public SliderEvent onValueChanged => mOnValueChanged ??= new SliderEvent();

        public float value
        {
            get => mValue;
            set
            {
                // Clamped to 0..1 here. Unity clamps to minValue..maxValue (0 and 1 by default)
                // and rounds when wholeNumbers is set.
                float v = Mathf.Clamp01(value);
                if (v == mValue)
                {
                    return;
                }
                mValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
