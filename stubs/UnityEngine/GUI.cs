// A stand-in for the Unity engine's immediate-mode GUI: each frame's calls are kept as lines of the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // What this frame drew: labels, window titles, numbered text fields with their text, and buttons.
        public static readonly List<string> screen = new List<string>();
        private static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        private static readonly HashSet<string> clicked = new HashSet<string>();
        private static int fields;

        // For the host: text typed into field number `field` (counted from 1 in drawing order) for the next frame.
        public static void Type(int field, string text)
        {
            typed[field] = text;
        }

        // For the host: a click on the button of this text in the next frame.
        public static void Click(string text)
        {
            clicked.Add(text);
        }

        internal static void BeginFrame()
        {
            screen.Clear();
            fields = 0;
        }

        internal static void EndFrame()
        {
            typed.Clear();
            clicked.Clear();
        }

        public static void Label(Rect position, string text)
        {
            screen.Add("label " + text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        public static string TextField(Rect position, string text)
        {
            fields++;
            string typedText;
            if (typed.TryGetValue(fields, out typedText))
            {
                text = typedText;
            }
            screen.Add("field " + fields + " " + text);
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            screen.Add("button " + text);
            return clicked.Contains(text);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            screen.Add("window " + text);
            func(id);
            return clientRect;
        }
    }
}
