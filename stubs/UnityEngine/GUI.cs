// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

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
        }
        /// <summary>Called by the frame loop around the OnGUI pass.</summary>
        internal static void BeginFrame(Vector2? click) { }
        internal static void EndFrame() { }
        public static GUISkin skin { get => default; }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text, GUIStyle style) => throw null;
    }

    public class GUISkin : UnityEngine.Object
    {
        public Font font { get => default; }
        public GUIStyle label { get => default; }
        public GUIStyle GetStyle(string styleName) => throw null;
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { }
        public int fontSize { get => default; set { } }
        public GUIStyleState normal { get => default; }
        public TextAnchor alignment { get => default; set { } }
        public bool wordWrap { get => default; set { } }
        public Vector2 contentOffset { get => default; set { } }
        public Vector2 CalcSize(GUIContent content) => throw null;
    }

    public class GUIStyleState
    {
        public Color textColor { get => default; set { } }
    }

    public class GUIContent
    {
        public GUIContent(string text) { }
    }

    public enum TextAnchor
    {
        MiddleCenter = 4,
    }

}
