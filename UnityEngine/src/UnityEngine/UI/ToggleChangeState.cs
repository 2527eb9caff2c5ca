/*
 * Mirrors a Toggle's state onto the Graphic on this object. In ChangAlpha mode it cross-fades the
 * renderer alpha to m_TargetAlpha when on, and back to the saved alpha when off. In ChangeColor
 * mode it sets the graphic color to the style color of m_TargetColorId when on, and back to the
 * saved color when off. The saved values are taken from the graphic the first time UpdateUI runs.
 * The graphic is refreshed on enable and on each toggle change.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extend/ToggleChangeState")]
    [RequireComponent(typeof(Graphic))]
    public class ToggleChangeState : UIBehaviour
    {
        public enum ChangType
        {
            ChangAlpha,
            ChangeColor,
        }
        [SerializeField]
        private Toggle m_Toggle;
        [SerializeField]
        private ChangType m_ChangType = ChangType.ChangAlpha;

        [SerializeField][Range(0f, 1.0f)]
        private float m_TargetAlpha = 1.0f;


        [SerializeField]
        private TextStyleId m_TargetColorId = TextStyleId.red1;

        private Graphic _graphic = null;
        private Color _save_color;
        private float _save_alpha;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Toggle)
            {
                m_Toggle.onValueChanged.AddListener(OnToggleChange);
                // Applies the current toggle state at once, so the graphic matches it before any
                // change event fires.
                UpdateUI();
            }
        }

        protected override void OnDisable()
        {
            if (m_Toggle)
            {
                m_Toggle.onValueChanged.RemoveListener(OnToggleChange);
            }
            base.OnDisable();
        }

        private void OnToggleChange(bool value)
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            // The baseline is captured only once, so later color or alpha changes made elsewhere
            // are not what gets restored.
            if (_graphic == null)
            {
                _graphic = GetComponent<Graphic>();
                _save_color = _graphic.color;
                _save_alpha = _graphic.canvasRenderer.GetAlpha();
            }

            var on = m_Toggle.isOn;
            if (m_ChangType == ChangType.ChangAlpha)
            {
                var target_alpha = on ? m_TargetAlpha : _save_alpha;
                // Fades over 0.1 seconds and ignores the time scale.
                _graphic.CrossFadeAlpha(target_alpha, 0.1f, true);
            }else if (m_ChangType == ChangType.ChangeColor)
            {
                var target_color = on ? TextStyleUtils.GetColor(m_TargetColorId) : _save_color;
                // The color changes at once, without a fade.
                _graphic.color = target_color;
            }
        }
    }
}
