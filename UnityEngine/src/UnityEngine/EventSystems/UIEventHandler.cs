namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Turns the lifecycle events of its UIEventListener into OnInit (once per listener),
    /// OnShow, OnUpdate (each frame while visible) and OnTerm (when the listener is destroyed or
    /// replaced); every other event goes to OnHandleEvent.
    /// </summary>
    public class UIEventHandler : IUIEventHandler
    {
        private UIBehaviour _listener;
        private bool _inited;
        private bool _visible;

        public void HandleEvent(UIBehaviour sender, string type, UIEventData eventData)
        {
            switch (type)
            {
                case "OnEnable":
                    // A new listener (shown again before the old one was destroyed) ends the old
                    // one's life first; the old one's later events are ignored.
                    if (sender != _listener)
                    {
                        Term();
                        _listener = sender;
                    }
                    if (!_inited)
                    {
                        _inited = true;
                        OnInit();
                    }
                    _visible = true;
                    OnShow();
                    break;
                case "OnDisable":
                    if (sender == _listener)
                    {
                        _visible = false;
                    }
                    break;
                case "OnDestroy":
                    if (sender == _listener)
                    {
                        Term();
                        _listener = null;
                    }
                    break;
                default:
                    OnHandleEvent(sender, type, eventData);
                    break;
            }
        }

        void Term()
        {
            _visible = false;
            if (_inited)
            {
                _inited = false;
                OnTerm();
            }
        }

        public void HandleUpdate()
        {
            if (_visible)
            {
                OnUpdate();
            }
        }

        protected virtual void OnHandleEvent(UIBehaviour sender, string type, UIEventData eventData) { }
        protected virtual void OnInit() { }
        protected virtual void OnShow() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnTerm() { }

        public bool Visible
        {
            get { return _visible; }
        }
    }
}
