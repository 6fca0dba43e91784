/*
 * Keeps a rolling buffer of log lines fed through LogInfo and draws them as one full-screen IMGUI
 * label on each OnGUI.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Common
{
    // Draws the last few log entries on screen.
    public class ScreenDebug : MonoSingleton<ScreenDebug>
    {
        private const int MAX_LINES = 8;
        private List<string> _lines = new List<string>();

        public void LogInfo(string message, string stackTrace, LogType type)
        {
            _lines.Add(type + ": " + message);
            if (_lines.Count > MAX_LINES)
            {
                // Drops the oldest entry so that at most MAX_LINES, eight, lines stay; the stack
                // trace is not stored.
                _lines.RemoveAt(0);
            }
        }

        void OnGUI()
        {
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Join("\n", _lines));
        }
    }
}
