// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin): draws nothing; the host clicks buttons by label with GUI.Click.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        static readonly List<string> pendingClicks = new List<string>();
        static readonly List<string> passClicks = new List<string>();
        static bool inPass;

        // Host-facing: the labels drawn in the last OnGUI pass.
        public static readonly List<string> labels = new List<string>();

        /// <summary>
        /// Read-only outside the stub, unlike Unity's GUI.skin, which scripts may assign.
        /// </summary>
        public static GUISkin skin { get; private set; } = new GUISkin();

        // Host-facing: the next OnGUI pass sees a click on the button with this label (surrounding spaces ignored).
        public static void Click(string label)
        {
            pendingClicks.Add(label.Trim());
        }

        internal static bool TakeClick(string text)
        {
            List<string> clicks = inPass ? passClicks : pendingClicks;
            return clicks.Remove(text.Trim());
        }

        internal static void BeginPass()
        {
            passClicks.Clear();
            passClicks.AddRange(pendingClicks);
            pendingClicks.Clear();
            labels.Clear();
            inPass = true;
        }

        internal static void EndPass()
        {
            passClicks.Clear();
            inPass = false;
        }

        internal static void ResetState()
        {
            pendingClicks.Clear();
            passClicks.Clear();
            labels.Clear();
            inPass = false;
            skin = new GUISkin();
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Draws nothing and returns true only once for each label queued with GUI.Click, where
        /// Unity returns true when the user clicks the drawn button.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.labels.Add(text);
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
