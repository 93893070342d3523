// Stand-in for UnityEngine (engine): Input, Touch and Screen, fed by the host through EngineHost.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    /// <summary>
    /// Only Escape is defined, with the same value as Unity's KeyCode.Escape.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // As on the device (Input.simulateMouseWithTouches), the first finger also acts as mouse button 0.
    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return touchList.Length > 0 ? touchList[0].position : Vector2.zero; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static bool GetMouseButton(int button) { return MouseIn(button, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary); }
        public static bool GetMouseButtonDown(int button) { return MouseIn(button, TouchPhase.Began); }
        public static bool GetMouseButtonUp(int button) { return MouseIn(button, TouchPhase.Ended, TouchPhase.Canceled); }
        static bool MouseIn(int button, params TouchPhase[] phases) { return button == 0 && touchList.Length > 0 && phases.Contains(touchList[0].phase); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void SetKey(KeyCode k, bool down)
        {
            if (down && keys.Add(k)) keysDown.Add(k);
            if (!down) keys.Remove(k);
        }
        internal static void EndFrame()
        {
            keysDown.Clear();
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
        }
        internal static void Reset()
        {
            touchList = new Touch[0];
            keys.Clear(); keysDown.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here, unlike Unity, which reports the actual
        /// window or display size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }
}
