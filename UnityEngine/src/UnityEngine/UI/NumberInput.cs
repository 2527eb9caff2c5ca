/*
 * Joins an InputField and add and subtract Buttons into an integer field limited to
 * m_MinValue..m_MaxValue, both inclusive. Clicks step by ClickStep and held-button repeats by
 * RepeatStep. Each step goes through AddValue, which reads the clamped Value, adds the step and
 * writes it back. Reads parse the text and clamp it; writes clamp and then set the text. The
 * buttons are disabled at the matching bound. Listeners are attached in OnEnable and detached in
 * OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extend/NumberInput")]
    public class NumberInput : UIBehaviour
    {
        [SerializeField]
        private int m_ClickStep = 1;
        [SerializeField]
        private int m_RepeatStep = 2;
        [SerializeField]
        private int m_MinValue = 0;
        [SerializeField]
        private int m_MaxValue = 100;
        [SerializeField]
        private InputField m_Input;
        [SerializeField]
        private Button m_BtnAdd;
        [SerializeField]
        private Button m_BtnDec;

        public int ClickStep
        {
            get { return m_ClickStep; }
            set { m_ClickStep = value; }
        }

        public int RepeatStep
        {
            get { return m_RepeatStep; }
            set { m_RepeatStep = value; }
        }

        public int MinValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue != value)
                {
                    m_MinValue = value;
                    // AddValue(0) re-clamps the current text to the new bounds and refreshes the
                    // buttons. When an input is assigned and the new minimum exceeds MaxValue
                    // (e.g. 150 against 100), the Value setter throws, so raise MaxValue first.
                    AddValue(0);
                }
            }
        }

        public int MaxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue != value)
                {
                    m_MaxValue = value;
                    AddValue(0);
                }
            }
        }

        public int Value
        {
            get
            {
                int value = 0;
                if (m_Input != null)
                {
                    // Text that fails to parse leaves value at 0; e.g. "abc" with a range of
                    // 10..100 reads as 10.
                    int.TryParse(m_Input.text, out value);
                }
                value = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                return value;
            }
            set
            {
                if (m_Input != null)
                {
                    // Inverted bounds are rejected before clamping.
                    if (m_MinValue > m_MaxValue)
                    {
                        throw new Exception("min-max error!");
                    }
                    value = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                    // Writing the text fires onValueChange, which refreshes the button states.
                    m_Input.text = value.ToString();
                    // This call also refreshes the buttons while the component is disabled and the
                    // text listener is detached.
                    UpdateButtonState();
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Input)
            {
                m_Input.onValueChange.AddListener(OnValueChange);
                m_Input.onEndEdit.AddListener(OnEndEdit);
            }
            if (m_BtnAdd)
            {
                m_BtnAdd.onClick.AddListener(OnAddClick);
                // Holding a button fires onRepeat, which steps by RepeatStep rather than
                // ClickStep.
                m_BtnAdd.onRepeat.AddListener(OnAddRepeat);
            }

            if (m_BtnDec)
            {
                m_BtnDec.onClick.AddListener(OnDecClick);
                m_BtnDec.onRepeat.AddListener(OnDecRepeat);
            }
        }

        protected override void OnDisable()
        {
            if (m_Input)
            {
                m_Input.onValueChange.RemoveListener(OnValueChange);
                m_Input.onEndEdit.RemoveListener(OnEndEdit);
            }
            if (m_BtnAdd)
            {
                m_BtnAdd.onClick.RemoveListener(OnAddClick);
                m_BtnAdd.onRepeat.RemoveListener(OnAddRepeat);
            }

            if (m_BtnDec)
            {
                m_BtnDec.onClick.RemoveListener(OnDecClick);
                m_BtnDec.onRepeat.RemoveListener(OnDecRepeat);
            }

            base.OnDisable();
        }

        void OnAddClick()
        {
            AddValue(m_ClickStep);
        }

        void OnDecClick()
        {
            AddValue(-m_ClickStep);
        }

        void OnAddRepeat()
        {
            AddValue(m_RepeatStep);
        }

        void OnDecRepeat()
        {
            AddValue(-m_RepeatStep);
        }

        void AddValue(int step)
        {
            // The clamped value is read before the step is added, and the sum is clamped again on
            // write; e.g. text "99" in 0..100 with RepeatStep 2 becomes 100.
            Value += step;
        }

        void OnValueChange(string value)
        {
            // While typing the text is left as it is, so 15 can be typed in a 10..100 range.
            UpdateButtonState();
        }

        void OnEndEdit(string value)
        {
            // Re-parses and clamps what was typed once editing ends; e.g. "5" in a 10..100 range
            // becomes "10".
            Value = Value;
        }

        void UpdateButtonState()
        {
            // Reads the clamped value, so out-of-range text still disables the button for the
            // bound it passes.
            int value = Value;
            if (m_BtnAdd)
            {
                m_BtnAdd.interactable = value < MaxValue;
            }
            if (m_BtnDec)
            {
                m_BtnDec.interactable = value > MinValue;
            }
        }
    }
}
