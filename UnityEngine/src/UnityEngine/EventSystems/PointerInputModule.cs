using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Reads the one pointer (button 0) and sends press, release, click and drag to the handlers
    /// on the object the raycasters hit first, or on its nearest parent that has them. A hit whose
    /// raycaster has can_input off blocks the press without delivering anything.
    /// </summary>
    public class PointerInputModule : UIBehaviour
    {
        /// <summary>
        /// Raised on each delivered press with the pressed object: the press or click handler,
        /// else the object hit.
        /// </summary>
        public static event Action<GameObject> OnPointerDownEvent;

        private PointerEventData _data;
        private GameObject _press;
        private GameObject _drag;
        private Vector2 _press_pos;
        private bool _dragging;

        internal void Process(EventSystem es)
        {
            Vector2 pos = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                Press(pos);
            }
            if (_data != null)
            {
                Move(pos, es.pixelDragThreshold);
            }
            if (Input.GetMouseButtonUp(0) && _data != null)
            {
                Release();
            }
        }

        void Press(Vector2 pos)
        {
            _data = new PointerEventData();
            _data.position = pos;
            _data.delta = Vector2.zero;
            _data.eligibleForClick = true;
            _press_pos = pos;
            _dragging = false;

            var hit = RaycastAll(_data);
            if (!hit.isValid || !hit.module.can_input)
            {
                _data = null;
                return;
            }
            _data.pressEventCamera = hit.module.eventCamera;

            var go = hit.gameObject;
            _press = FindPressHandler(go);
            if (_press != null && Has<IPointerDownHandler>(_press.transform))
            {
                _press.GetComponent<IPointerDownHandler>().OnPointerDown(_data);
            }
            _drag = FindHandler<IDragHandler>(go);

            if (OnPointerDownEvent != null)
            {
                OnPointerDownEvent(_press != null ? _press : go);
            }
        }

        /// <summary>
        /// A drag begins once the pointer is pixelDragThreshold away from the press; if another
        /// object took the press, it is released then and can no longer be clicked.
        /// </summary>
        void Move(Vector2 pos, int threshold)
        {
            _data.delta = pos - _data.position;
            _data.position = pos;
            if (_drag == null)
            {
                return;
            }
            if (!_dragging)
            {
                if ((pos - _press_pos).sqrMagnitude < threshold * threshold)
                {
                    return;
                }
                _dragging = true;
                if (_press != _drag)
                {
                    SendUp();
                    _press = null;
                    _data.eligibleForClick = false;
                }
                var begin = _drag.GetComponent<IBeginDragHandler>();
                if (begin != null)
                {
                    begin.OnBeginDrag(_data);
                }
            }
            if (_data.delta != Vector2.zero)
            {
                _drag.GetComponent<IDragHandler>().OnDrag(_data);
            }
        }

        /// <summary>
        /// The click goes to the pressed object only if the release is over it too.
        /// </summary>
        void Release()
        {
            SendUp();
            if (_press != null && _data.eligibleForClick)
            {
                var hit = RaycastAll(_data);
                if (hit.isValid && hit.module.can_input
                    && FindHandler<IPointerClickHandler>(hit.gameObject) == _press)
                {
                    _press.GetComponent<IPointerClickHandler>().OnPointerClick(_data);
                }
            }
            if (_dragging && _drag != null)
            {
                var end = _drag.GetComponent<IEndDragHandler>();
                if (end != null)
                {
                    end.OnEndDrag(_data);
                }
            }
            _data = null;
            _press = null;
            _drag = null;
        }

        void SendUp()
        {
            if (_press == null)
            {
                return;
            }
            var up = _press.GetComponent<IPointerUpHandler>();
            if (up != null)
            {
                up.OnPointerUp(_data);
            }
        }

        /// <summary>
        /// The object, or its nearest parent, with an enabled component of type T.
        /// </summary>
        static GameObject FindHandler<T>(GameObject go) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                if (Has<T>(t))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// The press goes to the nearest object that handles a press or a click.
        /// </summary>
        static GameObject FindPressHandler(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                if (Has<IPointerDownHandler>(t) || Has<IPointerClickHandler>(t))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static bool Has<T>(Transform t) where T : class
        {
            var h = t.GetComponent<T>() as Behaviour;
            return h != null && h.enabled;
        }

        /// <summary>
        /// The first hit of all raycasters: lowest priority number first (UIChain gives the top
        /// panel 1), then the graphic drawn last.
        /// </summary>
        static RaycastResult RaycastAll(PointerEventData data)
        {
            var results = new List<RaycastResult>();
            foreach (var r in RaycasterManager.GetRaycasters())
            {
                r.Raycast(data, results);
            }
            if (results.Count == 0)
            {
                return new RaycastResult();
            }
            results.Sort((a, b) => a.module.priority != b.module.priority
                ? a.module.priority.CompareTo(b.module.priority)
                : b.depth.CompareTo(a.depth));
            return results[0];
        }
    }
}
