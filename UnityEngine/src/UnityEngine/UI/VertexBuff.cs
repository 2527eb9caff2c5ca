namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic's vertices, four per quad. Buff is the backing array and may be longer than
    /// Count; Add can replace it, so read Buff again after adding.
    /// </summary>
    public class VertexBuff
    {
        private UIVertex[] m_Buff = new UIVertex[16];
        private int m_Count;

        public int Count
        {
            get { return m_Count; }
        }

        public UIVertex[] Buff
        {
            get { return m_Buff; }
        }

        public void Clear()
        {
            m_Count = 0;
        }

        /// <summary>
        /// Empties quad index in place: its four vertices become blank, and the quads after it
        /// keep their indices.
        /// </summary>
        public void ClearPlane(int index)
        {
            for (int i = index * 4; i < index * 4 + 4 && i < m_Count; ++i)
                m_Buff[i] = default(UIVertex);
        }

        public void Add(ref UIVertex v)
        {
            if (m_Count == m_Buff.Length)
                System.Array.Resize(ref m_Buff, m_Count * 2);
            m_Buff[m_Count++] = v;
        }
    }
}
