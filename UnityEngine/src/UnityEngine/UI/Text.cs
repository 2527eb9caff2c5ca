/*
 * Stores a label's string and font, and marks the vertices dirty only when either actually
 * changes; its vertex fill adds no quads.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// A label. The stand-in has no glyph metrics, so no glyph quads are built.
    /// </summary>
    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private Font m_Font;

        public string text
        {
            get { return m_Text; }
            set
            {
                // Setting the same string returns early, so no rebuild is queued. Null is stored
                // as given, unlike in InputField.
                if (m_Text == value)
                    return;
                m_Text = value;
                SetVerticesDirty();
            }
        }

        public Font font
        {
            get { return m_Font; }
            set
            {
                if (m_Font == value)
                    return;
                m_Font = value;
                SetVerticesDirty();
            }
        }

        protected override void OnFillVBO(VertexBuff vbo)
        {
        }
    }
}
