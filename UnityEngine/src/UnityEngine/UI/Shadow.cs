namespace UnityEngine.UI
{
    /// <summary>
    /// Draws the graphic once more, offset by effectDistance in effectColor, beneath it.
    /// </summary>
    public class Shadow : BaseVertexEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color32(0, 0, 0, 128);
        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Color effectColor
        {
            get { return m_EffectColor; }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
        }

        /// <summary>
        /// Appends a copy of the vertices [start, end), then turns the originals into the shadow:
        /// moved by x, y and given color. The shadow so stays before the copy and is drawn under
        /// it, and the copy lands at [Count - (end - start), Count) for a further pass.
        /// </summary>
        protected void ApplyShadow(VertexBuff verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts.Buff[i];
                verts.Add(ref vt);
                vt.position.x += x;
                vt.position.y += y;
                vt.color = color;
                verts.Buff[i] = vt;
            }
        }

        public override int order
        {
            get { return 2; }
        }

        public override void ModifyVertices(VertexBuff verts)
        {
            if (!IsActive())
                return;
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
        }
    }
}
