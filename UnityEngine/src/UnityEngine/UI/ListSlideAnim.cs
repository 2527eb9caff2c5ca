using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Slides a list's items sideways by the list's width over duration: out to the left, or in
    /// from the right after a wait. A list flown out with destroy set is destroyed at the end.
    /// </summary>
    public class ListSlideAnim : MonoBehaviour
    {
        [SerializeField]
        private float m_Duration = 0.3f;

        private float _start;
        private float _from, _to;
        private bool _destroy;
        private bool _running;
        private List<RectTransform> _items;
        private List<Vector2> _base;

        public float duration { get { return m_Duration; } }

        public void StartFlyOut(bool destroy)
        {
            Begin(0, -1, 0);
            _destroy = destroy;
        }

        public void StartFlyIn(float waitTime)
        {
            Begin(1, 0, waitTime);
            _destroy = false;
        }

        void Begin(float from, float to, float wait)
        {
            // An item still moving from an earlier slide goes back to its place first.
            Apply(0);
            _from = from;
            _to = to;
            _start = Time.time + wait;
            _items = null;
            _running = true;
        }

        void Update()
        {
            if (!_running || Time.time < _start)
                return;
            if (_items == null)
            {
                // Places are taken when the slide starts, once the list's layout is done.
                _items = new List<RectTransform>();
                _base = new List<Vector2>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i) as RectTransform;
                    _items.Add(child);
                    _base.Add(child.anchoredPosition);
                }
            }
            float rate = m_Duration > 0 ? Mathf.Clamp01((Time.time - _start) / m_Duration) : 1;
            Apply(Mathf.Lerp(_from, _to, rate));
            if (rate >= 1)
            {
                _running = false;
                _items = null;
                if (_destroy)
                    Destroy(gameObject);
            }
        }

        void Apply(float share)
        {
            if (_items == null)
                return;
            float x = share * ((RectTransform)transform).rect.width;
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i])
                    _items[i].anchoredPosition = _base[i] + new Vector2(x, 0);
            }
        }
    }
}
