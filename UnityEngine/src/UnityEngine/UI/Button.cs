/*
 * OnPointerDown sets _pressed, clears _repeated and schedules the first repeat. Update fires
 * onRepeat each time unscaled time passes _next_repeat, but only while the button is pressed and
 * interactable, and it sets _repeated when it does. OnPointerClick then drops the click if
 * _repeated is set, and only a new press clears it again.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A click calls onClick and broadcasts "Click" to the nearest listener. Held down, it calls
    /// onRepeat after repeat_delay and then every repeat_interval seconds; a press that repeated
    /// ends without a click.
    /// </summary>
    public class Button : Selectable, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public float repeat_delay = 0.5f;
        public float repeat_interval = 0.1f;

        private UnityEvent m_OnClick = new UnityEvent();
        private UnityEvent m_OnRepeat = new UnityEvent();
        private bool _pressed;
        private bool _repeated;
        private float _next_repeat;

        public UnityEvent onClick { get { return m_OnClick; } }
        public UnityEvent onRepeat { get { return m_OnRepeat; } }

        public void OnPointerDown(PointerEventData eventData)
        {
            _pressed = true;
            _repeated = false;
            // Unscaled time, so repeats still run when timeScale is 0. Pressed at 10.0 with the
            // defaults, repeats fall due at 10.5, 10.6, 10.7 and so on.
            _next_repeat = Time.unscaledTime + repeat_delay;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _pressed = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_repeated || !IsInteractable())
                return;
            m_OnClick.Invoke();
            FireBroadcastEvent("Click", GetUIEventData());
        }

        protected override void OnDisable()
        {
            _pressed = false;
            base.OnDisable();
        }

        void Update()
        {
            if (!_pressed || !IsInteractable())
                return;
            if (Time.unscaledTime >= _next_repeat)
            {
                _repeated = true;
                // The next time is added to the schedule, not to the current time, so after a long
                // frame the repeats catch up at one per frame.
                _next_repeat += repeat_interval;
                m_OnRepeat.Invoke();
            }
        }
    }
}
