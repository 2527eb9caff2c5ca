/*
 * Adds increment and decrement Buttons to a Slider. Each click changes slider.value by 1. Each
 * change of the slider value enables the add button only while the value is below maxValue, and
 * the subtract button only while it is above minValue. Listeners are attached in OnEnable and
 * detached in OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extend/NumberSlider")]
    public class NumberSlider : UIBehaviour
    {
        [SerializeField]
        private Slider m_Slider;
        [SerializeField]
        private Button m_BtnAdd;
        [SerializeField]
        private Button m_BtnDec;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_BtnAdd)
            {
                m_BtnAdd.onClick.AddListener(OnAddClick);
            }

            if (m_BtnDec)
            {
                m_BtnDec.onClick.AddListener(OnDecClick);
            }

            if (m_Slider)
            {
                m_Slider.onValueChanged.AddListener(OnValueChange);
            }
        }

        protected override void OnDisable()
        {
            if (m_BtnAdd)
            {
                m_BtnAdd.onClick.RemoveListener(OnAddClick);
            }

            if (m_BtnDec)
            {
                m_BtnDec.onClick.RemoveListener(OnDecClick);
            }


            if (m_Slider)
            {
                m_Slider.onValueChanged.RemoveListener(OnValueChange);
            }

            base.OnDisable();
        }

        void OnAddClick()
        {
            ChangeValue(1);
        }

        void OnDecClick()
        {
            ChangeValue(-1);
        }

        void ChangeValue(int step)
        {
            // The Slider clamps the new value to its range, so a click at a bound leaves the value
            // there.
            m_Slider.value += step;
        }

        /// <summary>
        /// The buttons are refreshed only here, when the slider reports a value change.
        /// </summary>
        void OnValueChange(float value)
        {
            if (m_BtnAdd)
            {
                m_BtnAdd.interactable = m_Slider.value < m_Slider.maxValue;
            }
            if (m_BtnDec)
            {
                m_BtnDec.interactable = m_Slider.value > m_Slider.minValue;
            }
        }
    }
}
