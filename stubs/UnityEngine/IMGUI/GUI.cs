// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, GUILayoutOption, Event): nothing is laid out
// or drawn; a button returns true when the host queued a press for its label, a text field returns queued typed text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    // Stand-in only: what the host "does" with the mouse and keyboard in IMGUI, for the current frame.
    public static class GUIInput
    {
        static readonly List<string> sPresses = new List<string>();
        static readonly Queue<string> sTyped = new Queue<string>();

        static GUIInput()
        {
            EngineLoop.FrameEnd += Clear;
            EngineLoop.OnReset += Clear;
        }

        static void Clear()
        {
            sPresses.Clear();
            sTyped.Clear();
        }

        public static void Press(string label)
        {
            sPresses.Add(label);
        }

        public static void Type(string text)
        {
            sTyped.Enqueue(text);
        }

        // Rich-text tags and the padding around a label do not count: "> <color=#fff> GM </color> <" matches "GM".
        static string Plain(string s)
        {
            s = Regex.Replace(s ?? "", "<[^>]*>", "").Trim();
            if (s.Length > 2 && s[0] == '>' && s[s.Length - 1] == '<')
            {
                s = s.Substring(1, s.Length - 2).Trim();
            }
            return s;
        }

        internal static bool Pressed(string label)
        {
            int i = sPresses.FindIndex(p => p == label || Plain(p) == Plain(label));
            if (i < 0)
            {
                return false;
            }
            sPresses.RemoveAt(i);
            return true;
        }

        internal static string Typed(string current)
        {
            return sTyped.Count > 0 ? sTyped.Dequeue() : current;
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedWidth;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fixedWidth = other.fixedWidth;
        }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
        public GUIStyle textArea = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
        internal static readonly GUILayoutOption None = new GUILayoutOption();
    }

    public enum EventType
    {
        KeyDown,
        Layout
    }

    // A key the host pressed for this frame (Input.PressKey) is the KeyDown event OnGUI sees; a Ctrl key with it sets control.
    public class Event
    {
        public static Event current { get; } = new Event();

        public EventType type => keyCode != KeyCode.None ? EventType.KeyDown : EventType.Layout;
        public KeyCode keyCode => Input.sDown.FirstOrDefault(k => k != KeyCode.LeftControl && k != KeyCode.RightControl);
        public bool control => Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        public static bool Button(Rect position, string text)
        {
            return GUIInput.Pressed(text);
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUIInput.Pressed(text);
        }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUIInput.Typed(text);
        }

        // The console shows its log in a TextArea and reads the order from the TextField after it: typed text goes
        // to text fields only.
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return text;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static GUILayoutOption Width(float width)
        {
            return GUILayoutOption.None;
        }

        public static GUILayoutOption Height(float height)
        {
            return GUILayoutOption.None;
        }

        public static GUILayoutOption ExpandWidth(bool expand)
        {
            return GUILayoutOption.None;
        }
    }
}
