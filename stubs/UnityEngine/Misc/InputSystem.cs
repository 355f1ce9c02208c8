// Stand-in for Unity's Input System as the game's GameInputAction uses it: named actions that enable and raise
// started/performed/canceled. No device: the stand-in-only InputSystem.Perform(name, value) plays every enabled action
// of that name.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            readonly object mValue;

            internal CallbackContext(object value)
            {
                mValue = value;
            }

            public T ReadValue<T>() where T : struct => mValue is T v ? v : default;
        }

        object mValue;

        public InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            if (!InputSystem.sEnabled.Contains(this))
            {
                InputSystem.sEnabled.Add(this);
            }
        }

        public void Disable()
        {
            InputSystem.sEnabled.Remove(this);
        }

        // value null: the action ends (canceled); else started (when it was at rest) and performed.
        internal void Raise(object value)
        {
            object was = mValue;
            mValue = value;
            if (value == null)
            {
                canceled?.Invoke(new CallbackContext(null));
                return;
            }
            if (was == null)
            {
                started?.Invoke(new CallbackContext(value));
            }
            performed?.Invoke(new CallbackContext(value));
        }
    }

    public static class InputSystem
    {
        internal static readonly List<InputAction> sEnabled = new List<InputAction>();

        static InputSystem()
        {
            EngineLoop.OnReset += sEnabled.Clear;
        }

        // Stand-in only: every enabled action of that name (e.g. "Move") gets the value (a Vector2, a float...);
        // null ends it.
        public static void Perform(string actionName, object value)
        {
            foreach (var action in sEnabled.ToArray())
            {
                if (action.name == actionName)
                {
                    action.Raise(value);
                }
            }
        }
    }
}
