namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Each frame the first enabled input module on this object reads the pointer and sends the
    /// events.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        [SerializeField]
        private int m_DragThreshold = 5;

        /// <summary>
        /// Screen pixels the pointer must move from the press before a drag begins.
        /// </summary>
        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        void Update()
        {
            foreach (var module in GetComponents<PointerInputModule>())
            {
                if (module.enabled)
                {
                    module.Process(this);
                    break;
                }
            }
        }
    }
}
