// Stand-in for UnityEngine.Input: the host sets the mouse (one finger), buttons and keys for each
// frame; a key or button pressed for a frame is down in that frame and up in the next.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<KeyCode> releaseNext = new List<KeyCode>();
        static Vector3 lastMouse;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

        public static int touchCount { get { return held.Contains(KeyCode.Mouse0) || up.Contains(KeyCode.Mouse0) ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            TouchPhase phase = down.Contains(KeyCode.Mouse0) ? TouchPhase.Began
                : up.Contains(KeyCode.Mouse0) ? TouchPhase.Ended
                : mousePosition != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = mousePosition, deltaPosition = mousePosition - lastMouse, phase = phase, tapCount = 1 };
        }

        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        /// <summary>Host: the key goes down in the coming frame and up in the one after.</summary>
        public static void PressKey(KeyCode key)
        {
            KeyDown(key);
            releaseNext.Add(key);
        }

        /// <summary>Host: the key (or Mouse0..2) goes down in the coming frame and stays held.</summary>
        public static void KeyDown(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        /// <summary>Host: the key goes up in the coming frame.</summary>
        public static void KeyUp(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            lastMouse = mousePosition;
            foreach (KeyCode k in releaseNext) KeyUp(k);
            releaseNext.Clear();
        }

        internal static void ResetAll()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            releaseNext.Clear();
        }
    }
}
