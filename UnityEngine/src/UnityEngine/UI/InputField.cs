using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds the entered text; onValueChange is raised when it changes, onEndEdit by whoever ends
    /// the edit. Keyboard entry is left out.
    /// </summary>
    public class InputField : Selectable
    {
        [SerializeField]
        private string m_Text = string.Empty;

        private UnityEvent<string> m_OnValueChange = new UnityEvent<string>();
        private UnityEvent<string> m_OnEndEdit = new UnityEvent<string>();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                    return;
                m_Text = value;
                m_OnValueChange.Invoke(value);
            }
        }

        public UnityEvent<string> onValueChange { get { return m_OnValueChange; } }
        public UnityEvent<string> onEndEdit { get { return m_OnEndEdit; } }
    }
}
