// Stand-in for Unity's Input (fed by the host: keys, one finger) and Camera (a fixed orthographic view).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool held, began, ended;
        static Vector2 pos, last;

        // Host: a key pressed and released; GetKeyUp sees it during the next frame.
        public static void SimulateKey(KeyCode k)
        {
            keys.Add(k);
        }

        // Host: a finger at a screen point (y up), held until SimulateRelease.
        public static void SimulateTouch(Vector2 screenPos)
        {
            began |= !held;
            held = true;
            pos = screenPos;
        }

        public static void SimulateRelease()
        {
            ended |= held;
            held = false;
        }

        public static bool GetKeyUp(KeyCode k) { return keys.Contains(k); }
        public static Vector3 mousePosition { get { return pos; } }
        public static int touchCount { get { return held || ended ? 1 : 0; } }
        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        public static Touch GetTouch(int index)
        {
            TouchPhase p = ended ? TouchPhase.Ended : began ? TouchPhase.Began : pos != last ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = pos, deltaPosition = pos - last, phase = p };
        }

        internal static void EndFrame()
        {
            keys.Clear();
            began = ended = false;
            last = pos;
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            pos = last = Vector2.zero;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The enabled Camera on the active object named "Main Camera".
        public static Camera main
        {
            get
            {
                Camera c = GameObject.Find("Main Camera")?.GetComponent<Camera>();
                return c != null && c.enabled ? c : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) * k + c.x, (p.y - Screen.height / 2f) * k + c.y, 0f);
        }
    }
}
