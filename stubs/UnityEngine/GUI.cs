// Stand-in for Unity's IMGUI: GUI.Label and GUI.Button record what an OnGUI pass drew (Host.Drawn),
// and a Button returns true when the host's click (Host.ClickGUI, given in GUI coordinates like
// the rects: origin top-left) lies in its rect. Leaves out drawing, layout, the event loop, and
// every control and skin style but these.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>One Label or Button drawn in an OnGUI pass.</summary>
        public class Record
        {
            public string kind;
            public Rect rect;
            public string text;
            public GUIStyle style;
        }

        static Vector2? s_click;
        static GUISkin s_skin;

        /// <summary>What the last OnGUI pass drew (Host.Drawn).</summary>
        internal static List<Record> drawn = new List<Record>();

        /// <summary>Called by the frame loop around the OnGUI pass.</summary>
        internal static void BeginFrame(Vector2? click)
        {
            drawn.Clear();
            s_click = click;
        }

        internal static void EndFrame()
        {
            s_click = null;
        }

        public static GUISkin skin
        {
            get
            {
                if (s_skin == null)
                {
                    s_skin = new GUISkin();
                }
                return s_skin;
            }
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new Record { kind = "Label", rect = position, text = text, style = style });
        }

        /// <summary>The first button holding the click takes it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new Record { kind = "Button", rect = position, text = text, style = style });
            if (s_click.HasValue && position.Contains(s_click.Value))
            {
                s_click = null;
                return true;
            }
            return false;
        }
    }

    /// <summary>A blank skin: no font, and only the built-in "label" style.</summary>
    public class GUISkin : UnityEngine.Object
    {
        GUIStyle _label = new GUIStyle();

        public Font font { get; }
        public GUIStyle label { get { return _label; } }

        /// <summary>A style the skin lacks gives a default style and a warning.</summary>
        public GUIStyle GetStyle(string styleName)
        {
            if (styleName == "label")
            {
                return _label;
            }
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return new GUIStyle();
        }
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
            normal = new GUIStyleState();
        }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor };
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            contentOffset = other.contentOffset;
        }

        /// <summary>0 means the default size, 13.</summary>
        public int fontSize { get; set; }
        public GUIStyleState normal { get; private set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public Vector2 contentOffset { get; set; }

        /// <summary>One line: each character half the font size wide, the font size high.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 13;
            int length = content.text != null ? content.text.Length : 0;
            return new Vector2(length * size * 0.5f, size);
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIContent
    {
        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }

    public enum TextAnchor
    {
        MiddleCenter = 4,
    }
}
