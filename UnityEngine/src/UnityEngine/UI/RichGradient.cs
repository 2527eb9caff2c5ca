/*
 * Recolors each quad whose first-vertex color matches a style color from color_list. Vertices 0
 * and 1 of the quad take that entry's StartColor, and vertices 2 and 3 take its EndColor. Colors
 * are compared through keys from ugui_ext.GetColorKey. On every pass, each entry's key is
 * recomputed from TextStyleUtils.GetColor of its ColorId.
 */
namespace UnityEngine.UI
{
    public class RichGradient : BaseVertexEffect
    {
        [System.Serializable]
        public class ColorInfo
        {
            public TextStyleId ColorId;
            public Color StartColor;
            public Color EndColor;
            [System.NonSerialized]
            public uint key;
        }

        public ColorInfo[] color_list;

        void InitColorInfo()
        {
            foreach (var ci in color_list)
            {
                Color32 color = TextStyleUtils.GetColor(ci.ColorId);
                ci.key = ugui_ext.GetColorKey(color);
            }
        }

        ColorInfo FindColorInfo(Color32 color)
        {
            var key = ugui_ext.GetColorKey(color);
            for (int i = 0; i < color_list.Length; ++i)
            {
                var ci = color_list[i];
                // The first entry with an equal key wins, so a later entry with the same style
                // color is never used.
                if (ci.key == key)
                    return ci;
            }
            return null;
        }

        public override void ModifyVertices(VertexBuff verts)
        {
            if (!IsActive())
                return;
            // With fewer than two entries the vertices are left unchanged.
            if (color_list == null || color_list.Length < 2) return;

            InitColorInfo();

            UIVertex[] buff = verts.Buff;
            for (int i = 0, n = verts.Count; i < n; i += 4)
            {
                // Only vertex 0's color is matched; its quad is then recolored as a whole.
                var ci = FindColorInfo(buff[i].color);
                if (ci != null)
                {
                    buff[i+0].color = ci.StartColor;
                    buff[i+1].color = ci.StartColor;
                    buff[i+2].color = ci.EndColor;
                    buff[i+3].color = ci.EndColor;
                }
            }
        }
        public override int order
        {
            get { return 1; }
        }
    }
}
