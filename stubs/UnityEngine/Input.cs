// Stand-in of the Unity engine, written from the calls in src/: input, time and the screen. Input is what
// the host part holds before a frame (see Host); down and up are derived from the previous frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27, P = 112, U = 117, RightControl = 305, Mouse0 = 323 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Input
    {
        internal static readonly HashSet<string> lastButtons = new HashSet<string>();
        internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

        public static int touchCount { get { return Host.touches.Length; } }
        public static Touch[] touches { get { return (Touch[])Host.touches.Clone(); } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
        public static float GetAxis(string axisName) { float v; return Host.axes.TryGetValue(axisName, out v) ? v : 0; }
        /// <summary>
        /// This returns the same value as GetAxis, whereas in Unity GetAxis applies smoothing and
        /// GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static bool GetButton(string buttonName) { return Host.buttons.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return GetButton(buttonName) && !lastButtons.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !GetKey(key) && lastKeys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
    }

    public class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public sealed class Screen
    {
        /// <summary>
        /// The screen size here is fixed at 1280 by 720, whereas Unity reports the real size of the
        /// screen or window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
