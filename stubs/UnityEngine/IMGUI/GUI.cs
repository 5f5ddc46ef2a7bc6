// Stand-in for UnityEngine.GUI, GUILayout and GUILayoutOption, written for this project: the immediate-mode
// GUI calls the game makes from OnGUI. The host's loop never calls OnGUI and nothing is drawn or clicked, so
// buttons report no press and scroll views keep their position; layout groups are still checked for balance.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>Tint applied to text and icons drawn after it is set.</summary>
        public static Color contentColor { get; set; } = Color.white;

        /// <summary>Makes the window draggable by the given area; no pointer reaches an immediate-mode window here.</summary>
        public static void DragWindow(Rect position) { }
    }

    public sealed class GUILayoutOption
    {
        internal enum Type { MinHeight }

        internal readonly Type OptionType;
        internal readonly float Value;

        internal GUILayoutOption(Type type, float value) { OptionType = type; Value = value; }
    }

    public static class GUILayout
    {
        static readonly Stack<string> _groups = new Stack<string>();

        static void Begin(string kind) { _groups.Push(kind); }
        static void End(string kind)
        {
            if (_groups.Count == 0 || _groups.Peek() != kind)
            {
                Debug.LogError("GUILayout: End" + kind + " called without a matching Begin" + kind + ".");
                return;
            }
            _groups.Pop();
        }

        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(GUILayoutOption.Type.MinHeight, minHeight); }

        /// <summary>Starts a scroll view and returns its scroll position (unchanged: no one scrolls it here).</summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options)
        {
            Begin("ScrollView");
            return scrollPosition;
        }
        public static void EndScrollView() { End("ScrollView"); }

        public static void BeginHorizontal(params GUILayoutOption[] options) { Begin("Horizontal"); }
        public static void EndHorizontal() { End("Horizontal"); }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }

        /// <summary>A button; false, since no one presses an immediate-mode button here.</summary>
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return false; }
    }
}
