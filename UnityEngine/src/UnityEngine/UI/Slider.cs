/*
 * The getter and the setter both clamp to the serialized range, so a stored m_Value outside it
 * reads as clamped. The setter compares against that clamped reading and raises onValueChanged
 * only on a real change. For example, with a range of 0..1 and a value of 1, setting 5 clamps to 1
 * and raises nothing.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A value kept within minValue..maxValue; onValueChanged is raised when it changes.
    /// </summary>
    public class Slider : Selectable
    {
        [SerializeField]
        private float m_MinValue = 0;
        [SerializeField]
        private float m_MaxValue = 1;
        [SerializeField]
        private float m_Value;

        private UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return Mathf.Clamp(m_Value, m_MinValue, m_MaxValue); }
            set
            {
                var v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == this.value)
                    return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public float minValue { get { return m_MinValue; } }
        public float maxValue { get { return m_MaxValue; } }
        public UnityEvent<float> onValueChanged { get { return m_OnValueChanged; } }
    }
}
