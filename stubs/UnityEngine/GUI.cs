// Stand-in for Unity's IMGUI (GUI): Button answers a click the host simulates; Label records what it drew.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static Vector2? click, now;
        static List<string> labels = new List<string>(), last = new List<string>();

        // What GUI.Label drew in the last OnGUI pass.
        public static IReadOnlyList<string> LastLabels { get { return last; } }

        // Host: a click for the next OnGUI pass, in GUI coordinates (y down from the top, like the rects).
        public static void SimulateClick(Vector2 guiPos)
        {
            click = guiPos;
        }

        public static bool Button(Rect position, string text)
        {
            return now.HasValue && position.Contains(now.Value);
        }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }

        internal static void Begin()
        {
            now = click;
            click = null;
            labels = new List<string>();
        }

        internal static void End()
        {
            last = labels;
            now = null;
        }

        internal static void Reset()
        {
            click = now = null;
            last = new List<string>();
        }
    }
}
