/*
 * Maps TextStyleId values to colors, both as Color and as "#rrggbb" strings built from the same
 * bytes, and rewrites rich-text tags that name a style id or a size into concrete values. The
 * static constructor fills both tables once, and unknown ids fall back to white.
 * TranslateRichTextSize stores its scale in a static field that the per-match callback reads.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public static class TextStyleUtils
    {
        private static Dictionary<int, Color> _color_values;
        private static Dictionary<int, string> _color_strs;
        static TextStyleUtils()
        {
            _color_values = new Dictionary<int, Color>();
            _color_strs = new Dictionary<int, string>();

            AddColor(TextStyleId.purple1, 242, 39, 255);
            AddColor(TextStyleId.red1, 239, 62, 62);
            AddColor(TextStyleId.white1, 255, 255, 255);
            AddColor(TextStyleId.blue1, 0, 192, 255);
            AddColor(TextStyleId.green1, 116, 250, 26);
            AddColor(TextStyleId.gray1, 165, 165, 165);
            AddColor(TextStyleId.gold1, 255, 240, 0);
            AddColor(TextStyleId.gold2, 255, 222, 164);
            AddColor(TextStyleId.gold8, 255, 198, 0);
            AddColor(TextStyleId.brown, 129, 49, 13);
            AddColor(TextStyleId.gray2, 129, 143, 119);
        }
        public static Color GetColor(TextStyleId id)
        {
            Color value;
            // Ids without a registered color come back as white.
            if (!_color_values.TryGetValue((int)id, out value)) { value = Color.white; }
            return value;
        }
        public static string GetColorStr(TextStyleId id)
        {
            string value;
            if (!_color_strs.TryGetValue((int)id, out value)) { value = "#ffffff"; }
            return value;
        }
        public static int GetSize(TextSizeId id)
        {
            // The enum's numeric value is the point size itself.
            return (int)id;
        }

        private static void AddColor(TextStyleId id, byte r, byte g, byte b)
        {
            _color_values[(int)id] = new Color32(r, g, b, 255);
            // Lowercase two-digit hex per channel, e.g. (0, 192, 255) becomes "#00c0ff".
            _color_strs[(int)id] = String.Format("#{0:x2}{1:x2}{2:x2}", r, g, b);
        }

        public static string TranslateRichTextColorId(string text)
        {
            // Captures a word that ends in at least one digit, such as "red1"; any tag whose
            // capture does not parse as a TextStyleId is left as written.
            var regex = new Regex(@"<color=(\w+\d+)>");
            return regex.Replace(text, TranslateColorId);
        }
        static string TranslateColorId(Match m)
        {
            string id_str = m.Groups[1].Value;
            try
            {
                var id = (TextStyleId)System.Enum.Parse(typeof(TextStyleId), id_str);
                return "<color=" + GetColorStr(id) + ">";
            }
            catch (System.Exception)
            {
                return m.Value;
            }
        }

        public static string TranslateRichTextSize(string text, float pixelsPerUnit)
        {
            var regex = new Regex(@"<size=(\w+\d+)>");
            // Set before Replace because the match callback receives only the Match and reads the
            // scale from this field.
            s_pixelsPerUnit = pixelsPerUnit;
            return regex.Replace(text, TranslateSize); 
        }
        private static float s_pixelsPerUnit;
        static string TranslateSize(Match m)
        {
            string size_str = m.Groups[1].Value;
            try
            {
                // "<size=24>" with pixelsPerUnit 1.5 becomes "<size=36>"; a capture that is not an
                // integer leaves the tag unchanged.
                int size = int.Parse(size_str);
                size = TranslateFontSize(size, s_pixelsPerUnit);
                return "<size=" + size + ">";
            }
            catch (System.Exception)
            {
                return m.Value;
            }
        }
        public static int TranslateFontSize(int fontSize, float pixelsPerUnit)
        {
            // Rounds down, so 25 at 1.5 gives 37.5 and then 37.
            return Mathf.FloorToInt(fontSize * pixelsPerUnit);
        }
    }
}
