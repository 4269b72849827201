// Stand-in for the Unity engine: the legacy Input Manager. The host feeds it the user's pointer
// and keys; a press or release counts as "down" or "up" during the frame that follows it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Tab = 9,
        RightShift = 303,
        LeftShift = 304
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static bool mouseHeld;
        private static bool mouseDown;
        private static bool mouseUp;
        private static Vector3 lastFramePosition;

        /// <summary>Scale of the "Mouse X"/"Mouse Y" axes per pixel moved, as Unity's default sensitivity.</summary>
        private const float mouseSensitivity = 0.1f;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static float GetAxis(string axisName)
        {
            Vector3 delta = mousePosition - lastFramePosition;
            switch (axisName)
            {
                case "Mouse X": return delta.x * mouseSensitivity;
                case "Mouse Y": return delta.y * mouseSensitivity;
                default: throw new System.ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static void MovePointer(Vector3 position)
        {
            mousePosition = position;
        }

        public static void PressPointer()
        {
            mouseHeld = true;
            mouseDown = true;
        }

        public static void ReleasePointer()
        {
            mouseHeld = false;
            mouseUp = true;
        }

        public static void PressKey(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        /// <summary>The key counts as held until the end of the frame in which it goes up.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            up.Add(key);
        }

        internal static void EndFrame()
        {
            foreach (KeyCode key in up)
            {
                held.Remove(key);
            }
            down.Clear();
            up.Clear();
            mouseDown = false;
            mouseUp = false;
            lastFramePosition = mousePosition;
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mousePosition = lastFramePosition = Vector3.zero;
        }
    }
}
