// Stand-in for Unity's Input System as the game's GameInputAction uses it: actions that it enables and whose
// started/performed/canceled it listens to. No device: nothing raises them.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            public T ReadValue<T>() where T : struct => default;
        }

        public InputAction(string name)
        {
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
        }

        public void Disable()
        {
        }
    }
}
