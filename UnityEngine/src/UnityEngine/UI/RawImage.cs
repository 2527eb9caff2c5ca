namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a texture, or the part of it that uvRect selects, over its rect.
    /// </summary>
    public class RawImage : Graphic
    {
        [SerializeField]
        private Texture m_Texture;
        [SerializeField]
        private Rect m_UVRect = new Rect(0, 0, 1, 1);

        private IDynTexture m_DynTexture;

        public virtual Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                    return;
                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set
            {
                if (m_UVRect.Equals(value))
                    return;
                m_UVRect = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// A texture loaded on demand, known by its resource id; the image only holds it.
        /// </summary>
        public IDynTexture DynTexture
        {
            get { return m_DynTexture; }
            set { m_DynTexture = value; }
        }

        protected override void OnFillVBO(VertexBuff vbo)
        {
            AddQuad(vbo, rectTransform.rect, m_UVRect);
        }
    }
}
