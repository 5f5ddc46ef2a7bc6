// Stand-in for UnityEngine.GUIStyle, GUIStyleState, GUIContent and GUISkin, written for this project: the
// immediate-mode GUI's look settings and contents. They keep what the game sets; nothing is drawn.
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        [SerializeField] Color _textColor = Color.black;

        public Color textColor { get { return _textColor; } set { _textColor = value; } }
    }

    [Serializable]
    public class GUIStyle
    {
        [SerializeField] string _name = "";
        [SerializeField] int _fontSize;
        [SerializeField] GUIStyleState _normal = new GUIStyleState();

        public GUIStyle() { }

        public string name { get { return _name; } set { _name = value ?? ""; } }
        /// <summary>Font size in points; 0 means the font's default size.</summary>
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
        /// <summary>The look of the style in its normal state.</summary>
        public GUIStyleState normal { get { return _normal; } set { _normal = value ?? new GUIStyleState(); } }

        public override string ToString() { return "GUIStyle '" + _name + "'"; }
    }

    public class GUIContent
    {
        string _text;

        public GUIContent() : this("", "") { }
        public GUIContent(string text, string tooltip) { _text = text ?? ""; }

        public override string ToString() { return _text; }
    }

    /// <summary>A set of styles for the immediate-mode GUI (the engine's is an asset; here a plain object).</summary>
    public sealed class GUISkin : Object
    {
        [SerializeField] GUIStyle _horizontalScrollbar = new GUIStyle { name = "horizontalscrollbar" };
        [SerializeField] GUIStyle _verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };

        public GUIStyle horizontalScrollbar { get { return _horizontalScrollbar; } set { _horizontalScrollbar = value; } }
        public GUIStyle verticalScrollbar { get { return _verticalScrollbar; } set { _verticalScrollbar = value; } }
    }
}
