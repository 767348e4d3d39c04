// Stand-in for the Unity engine: Input and Screen. The host or a test sets the keys and the mouse
// before each frame; the editor has no touches, so the mouse stands in for them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600, unlike Unity, which reports the actual window size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), releaseAfterFrame = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp, mouseReleaseAfterFrame;

        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 can read as pressed here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>
        /// Returns -1, 0 or 1 at once, without Unity's smoothing; an unknown axis name gives 0
        /// here, where Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
            if (axisName == "Vertical") return Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
            return 0;
        }

        static float Axis(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2)
        {
            return (GetKey(pos1) || GetKey(pos2) ? 1 : 0) - (GetKey(neg1) || GetKey(neg2) ? 1 : 0);
        }

        // what the host and the tests feed in; a tap is down for the next frame only
        public static void PressKey(KeyCode key, bool tap = false)
        {
            if (held.Add(key)) down.Add(key);
            if (tap) releaseAfterFrame.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
        }

        // x, y in GUI pixels from the top left
        public static void PressMouse(float x, float y, bool tap = false)
        {
            MoveMouse(x, y);
            if (!mouseHeld) mouseDown = true;
            mouseHeld = true;
            mouseReleaseAfterFrame = tap;
        }

        public static void MoveMouse(float x, float y)
        {
            mousePosition = new Vector3(x, Screen.height - y, 0);
        }

        public static void ReleaseMouse()
        {
            if (mouseHeld) mouseUp = true;
            mouseHeld = false;
        }

        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode k in releaseAfterFrame) held.Remove(k);
            releaseAfterFrame.Clear();
            mouseDown = false;
            mouseUp = false;
            if (mouseReleaseAfterFrame) ReleaseMouse();
            mouseReleaseAfterFrame = false;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            releaseAfterFrame.Clear();
            mouseHeld = mouseDown = mouseUp = mouseReleaseAfterFrame = false;
        }
    }
}
