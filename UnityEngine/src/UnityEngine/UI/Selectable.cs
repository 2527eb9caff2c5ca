using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the controls the player presses. A control that is not interactable takes no
    /// clicks; transitions are not drawn here, only kept.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private Transition m_Transition;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Selectable.Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        /// <summary>
        /// Active, enabled and interactable.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && IsActive();
        }

        public enum Transition
        {
            None = 0,
        }
    }
}
