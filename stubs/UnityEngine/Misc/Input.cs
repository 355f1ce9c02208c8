// Stand-in for UnityEngine's legacy Input: no device; stand-in-only Input.PressKey(key), called between
// frames, makes the key down (GetKey true) for the next frame, cleared on EngineLoop.FrameEnd.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        static Input()
        {
            EngineLoop.FrameEnd += sDown.Clear;
            EngineLoop.OnReset += sDown.Clear;
        }

        public static void PressKey(KeyCode key)
        {
            sDown.Add(key);
        }

        public static bool GetKey(KeyCode key) => sDown.Contains(key);
    }
}
