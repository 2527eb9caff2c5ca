using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps the width-to-height ratio a layout asks for; nothing here resizes by it.
    /// </summary>
    public class AspectRatioFitter : UIBehaviour
    {
        [SerializeField]
        private float m_AspectRatio = 1f;

        public float aspectRatio
        {
            get { return m_AspectRatio; }
            set { m_AspectRatio = value; }
        }
    }
}
