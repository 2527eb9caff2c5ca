using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// An on/off control. A click flips it; in a single-select group a click on the toggle that
    /// is on leaves it on, and turning one on turns the others off. It belongs to its group
    /// while enabled.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField]
        private bool m_IsOn;
        [SerializeField]
        private ToggleGroup m_Group;

        private UnityEvent<bool> m_OnValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, false); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group && IsActive())
                    m_Group.UnregisterToggle(this);
                m_Group = value;
                if (m_Group && IsActive())
                    m_Group.RegisterToggle(this);
            }
        }

        public UnityEvent<bool> onValueChanged { get { return m_OnValueChanged; } }

        /// <summary>
        /// The data of the item this toggle belongs to (its UIState data).
        /// </summary>
        public object data
        {
            get { return state.data; }
        }

        /// <summary>
        /// Turns it off quietly: no event, no group change.
        /// </summary>
        public void ClearSelection()
        {
            m_IsOn = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Group)
                m_Group.RegisterToggle(this);
        }

        protected override void OnDisable()
        {
            if (m_Group)
                m_Group.UnregisterToggle(this);
            base.OnDisable();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!IsInteractable())
                return;
            if (m_IsOn && m_Group && !m_Group.allowMultiSelect)
                return;
            Set(!m_IsOn, true);
        }

        private void Set(bool value, bool fromClick)
        {
            if (m_IsOn == value)
                return;
            m_IsOn = value;
            if (value && m_Group && !m_Group.allowMultiSelect)
            {
                foreach (var other in m_Group.GetAllToggles())
                {
                    if (other != this && other.m_IsOn)
                    {
                        other.m_IsOn = false;
                        other.m_OnValueChanged.Invoke(false);
                    }
                }
            }
            m_OnValueChanged.Invoke(value);
            if (m_Group && IsActive())
                m_Group.NotifyChanged(fromClick);
        }
    }
}
