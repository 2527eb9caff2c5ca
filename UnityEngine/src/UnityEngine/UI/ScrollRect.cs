using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Moves its content inside the view by drag or by code. Content larger than the view is kept
    /// covering it, smaller content is kept inside it. onValueChanged (the normalized position)
    /// is raised in LateUpdate of each frame in which the content moved or changed size.
    /// Bounds are in the view's local space; GetViewRectInContent and CorrectScrollPos measure from
    /// the content's top-left corner.
    /// </summary>
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private const float move_rate = 10; // share of the remaining distance moved per second when animating

        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private RectTransform m_Viewport;

        private UnityEvent<Vector2> m_OnValueChanged = new UnityEvent<Vector2>();
        private Vector2 _prev_pos;
        private Vector2 _prev_size;
        private bool _content_dirty = true;
        private bool _dragging;
        private Vector2 _drag_start;
        private Vector2 _drag_content_start;
        private Func<Bounds> _move_to;
        private bool _move_center;
        private bool _move_anim;

        public RectTransform content
        {
            get { return m_Content; }
            set
            {
                m_Content = value;
                _content_dirty = true;
            }
        }

        public UnityEvent<Vector2> onValueChanged { get { return m_OnValueChanged; } }

        /// <summary>
        /// The viewport, or this object when none is set.
        /// </summary>
        public RectTransform viewRect
        {
            get { return m_Viewport ? m_Viewport : transform as RectTransform; }
        }

        public void SetContentDirty()
        {
            _content_dirty = true;
        }

        /// <summary>
        /// Both in the view's local space.
        /// </summary>
        public void GetBounds(out Bounds viewBounds, out Bounds contentBounds)
        {
            var rc = viewRect.rect;
            viewBounds = new Bounds(rc.center, rc.size);
            contentBounds = GetBounds(m_Content);
        }

        public Bounds GetBounds(RectTransform target)
        {
            return ugui_ext.CalculateRelativeRectTransformBounds(viewRect, target);
        }

        /// <summary>
        /// Starts moving the content so the target comes into view (centred if asked), from the
        /// next LateUpdate; with playAnim it glides there over several frames.
        /// </summary>
        public void MoveToTarget(GameObject target, bool alignCenter, bool playAnim)
        {
            var rt = target.transform as RectTransform;
            MoveToTarget(() => GetBounds(rt), alignCenter, playAnim);
        }

        /// <summary>
        /// getBounds is asked again each frame, so a target that is only estimated at first is
        /// followed until it is reached.
        /// </summary>
        public void MoveToTarget(Func<Bounds> getBounds, bool alignCenter, bool playAnim)
        {
            _move_to = getBounds;
            _move_center = alignCenter;
            _move_anim = playAnim;
        }

        /// <summary>
        /// Jumps at once; a move under way carries on.
        /// </summary>
        public void MoveToTargetNow(GameObject target, bool alignCenter, bool playAnim)
        {
            m_Content.anchoredPosition += GetMoveOffset(GetBounds(target.transform as RectTransform), alignCenter);
        }

        public void StopMoveTo()
        {
            _move_to = null;
        }

        public bool IsTargetVisible(GameObject target, float errorRate)
        {
            return ugui_ext.Contains(viewRect, target.transform as RectTransform, errorRate);
        }

        /// <summary>
        /// The view's rect in the content, measured from the content's top-left corner (y grows
        /// upward, so it is negative below that corner).
        /// </summary>
        public Rect GetViewRectInContent()
        {
            var b = ugui_ext.CalculateRelativeRectTransformBounds(m_Content, viewRect);
            var rc = m_Content.rect;
            return new Rect(b.min.x - rc.xMin, b.min.y - rc.yMax, b.size.x, b.size.y);
        }

        /// <summary>
        /// Moves the content back by offset, an x to the right or a y downward, so what moved by it
        /// inside the content stays where it was on screen.
        /// </summary>
        public void CorrectScrollPos(Vector2 offset)
        {
            m_Content.anchoredPosition += new Vector2(-offset.x, offset.y);
        }

        /// <summary>
        /// Whether there is hidden content on that side to scroll to.
        /// </summary>
        public bool IsCanMove(MoveDirection dir)
        {
            Bounds view, cont;
            GetBounds(out view, out cont);
            switch (dir)
            {
                case MoveDirection.Left: return cont.min.x < view.min.x - 1;
                case MoveDirection.Right: return cont.max.x > view.max.x + 1;
                case MoveDirection.Up: return cont.max.y > view.max.y + 1;
                case MoveDirection.Down: return cont.min.y < view.min.y - 1;
            }
            return false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            StopMoveTo();
            _dragging = RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out _drag_start);
            _drag_content_start = m_Content.anchoredPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 pos;
            if (!_dragging || !RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pos))
                return;
            m_Content.anchoredPosition = _drag_content_start + (pos - _drag_start);
            m_Content.anchoredPosition += GetClampOffset(Vector2.zero);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (!m_Content)
                return;

            if (_move_to != null)
            {
                var bounds = _move_to();
                // getBounds may give up and stop the move itself.
                if (_move_to != null)
                {
                    var offset = GetMoveOffset(bounds, _move_center);
                    if (Mathf.Abs(offset.x) < 0.5f && Mathf.Abs(offset.y) < 0.5f)
                        StopMoveTo();
                    else if (_move_anim && (offset.sqrMagnitude > 4))
                        offset = offset * Mathf.Clamp01(Time.unscaledDeltaTime * move_rate);
                    m_Content.anchoredPosition += offset;
                }
            }
            m_Content.anchoredPosition += GetClampOffset(Vector2.zero);

            Bounds view, cont;
            GetBounds(out view, out cont);
            var pos = m_Content.anchoredPosition;
            Vector2 size = cont.size;
            if (_content_dirty || pos != _prev_pos || size != _prev_size)
            {
                _content_dirty = false;
                _prev_pos = pos;
                _prev_size = size;
                var hidden = size - (Vector2)view.size;
                var normalized = new Vector2(
                    hidden.x > 0 ? (view.min.x - cont.min.x) / hidden.x : 0,
                    hidden.y > 0 ? (view.min.y - cont.min.y) / hidden.y : 0);
                m_OnValueChanged.Invoke(normalized);
            }
        }

        /// <summary>
        /// The content move that brings the target bounds into view: centred, or by the least
        /// distance, the left or top edge first when the target is larger than the view; then
        /// limited so the content still fits the view.
        /// </summary>
        private Vector2 GetMoveOffset(Bounds target, bool alignCenter)
        {
            var rc = viewRect.rect;
            Vector2 min = target.min, max = target.max;
            Vector2 d;
            if (alignCenter)
            {
                d = rc.center - (Vector2)target.center;
            }
            else
            {
                bool wide = max.x - min.x > rc.width, tall = max.y - min.y > rc.height;
                d.x = min.x < rc.xMin || wide ? rc.xMin - min.x : max.x > rc.xMax ? rc.xMax - max.x : 0;
                d.y = max.y > rc.yMax || tall ? rc.yMax - max.y : min.y < rc.yMin ? rc.yMin - min.y : 0;
            }
            return d + GetClampOffset(d);
        }

        /// <summary>
        /// The correction that keeps the content, moved by delta, covering the view (or inside it,
        /// when smaller).
        /// </summary>
        private Vector2 GetClampOffset(Vector2 delta)
        {
            Bounds view, cont;
            GetBounds(out view, out cont);
            var offset = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float vmin = view.min[axis], vmax = view.max[axis];
                float cmin = cont.min[axis] + delta[axis], cmax = cont.max[axis] + delta[axis];
                bool larger = cmax - cmin >= vmax - vmin;
                if (larger ? cmin > vmin : cmin < vmin)
                    offset[axis] = vmin - cmin;
                else if (larger ? cmax < vmax : cmax > vmax)
                    offset[axis] = vmax - cmax;
            }
            return offset;
        }
    }
}
