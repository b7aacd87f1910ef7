// Stand-in for Unity's Input: the host presses keys with PressKey; GetKeyDown is true during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // Host-facing: the key counts as pressed down during the next frame.
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void ResetState()
        {
            pressed.Clear();
            down.Clear();
        }
    }
}
