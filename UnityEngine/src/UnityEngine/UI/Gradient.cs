/*
 * Colors every vertex from a two-color pattern that repeats in groups of four. Vertices 0 and 1 of
 * each group take m_StartColor, and vertices 2 and 3 take m_EndColor. The color setters mark the
 * vertices dirty only when SetPropertyUtility.SetColor reports a change.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// Gradient - implement a Gradient component.
    /// </summary>
    [AddComponentMenu("UI/Effects/Gradient", 14)]
    public class Gradient : BaseVertexEffect
    {
        [SerializeField]
        Color m_StartColor = Color.white;

        [SerializeField]
        Color m_EndColor = Color.gray;

        public Color StartColor
        {
            get
            {
                return m_StartColor;
            }
            set
            {
                if (SetPropertyUtility.SetColor(ref m_StartColor, value))
                {
                    SetGraphicVerticesDirty();
                }
            }
        }

        public Color EndColor
        {
            get
            {
                return m_EndColor;
            }
            set
            {
                if (SetPropertyUtility.SetColor(ref m_EndColor, value))
                {
                    SetGraphicVerticesDirty();
                }
            }
        }

        public override void ModifyVertices(VertexBuff verts)
        {
            if (!IsActive())
                return;


            // Indexed by position within each group of four; e.g. vertex 6 gives 6 % 4 = 2 and
            // takes the end color.
            Color[] colors = new Color[]{m_StartColor,m_StartColor,m_EndColor,m_EndColor};
            UIVertex[] buff = verts.Buff;
            for (int i=0,n = verts.Count;i<n;++i){
                buff[i].color = colors[i%4];
            }
        }

        public override int order
        {
            get
            {
                return 1;
            }
        }
    }
}
