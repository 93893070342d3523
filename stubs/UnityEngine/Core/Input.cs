// Stand-in for UnityEngine (engine): Input, Touch and Screen, fed by the host through EngineHost.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        static bool mouse, mouseDown, mouseUp;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static bool Pressed(out Vector3 at)
        {
            at = mousePosition;
            if (mouseDown) return true;
            foreach (var t in touchList) if (t.phase == TouchPhase.Began) { at = t.position; return true; }
            return false;
        }
        internal static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down && !mouse) mouseDown = true;
            if (!down && mouse) mouseUp = true;
            mouse = down;
        }
        internal static void SetKey(KeyCode k, bool down)
        {
            if (down && keys.Add(k)) keysDown.Add(k);
            if (!down) keys.Remove(k);
        }
        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            keysDown.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
        }
        internal static void Reset()
        {
            EndFrame();
            touchList = new Touch[0];
            mouse = false; keys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }
}
