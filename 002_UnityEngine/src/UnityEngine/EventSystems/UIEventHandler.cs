namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Turns the lifecycle events of a UIEventListener into OnInit (once per listener life),
    /// OnShow, OnUpdate (each frame while visible) and OnTerm (when the listener is destroyed);
    /// every other event goes to OnHandleEvent.
    /// </summary>
    public class UIEventHandler : IUIEventHandler
    {
        private bool _inited;
        private bool _visible;

        public void HandleEvent(UIBehaviour sender, string type, UIEventData eventData)
        {
            switch (type)
            {
                case "OnEnable":
                    if (!_inited)
                    {
                        _inited = true;
                        OnInit();
                    }
                    _visible = true;
                    OnShow();
                    break;
                case "OnDisable":
                    _visible = false;
                    break;
                case "OnDestroy":
                    _visible = false;
                    // A later listener starts over with OnInit: its objects are new.
                    if (_inited)
                    {
                        _inited = false;
                        OnTerm();
                    }
                    break;
                default:
                    OnHandleEvent(sender, type, eventData);
                    break;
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
