// Stand-in for the Unity engine's input (Input, KeyCode, Touch, TouchPhase). The host presses keys and
// mouse buttons and sets the touches; a press is down and held for one frame and up the next.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        Mouse0,
        Mouse1,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static Touch[] touches { get; set; } = new Touch[0];

        /// <summary>
        /// The host's side: the key or mouse button is down in the coming frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKey(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        internal static void EndFrame()
        {
            up = down;
            down = new HashSet<KeyCode>();
        }
    }
}
