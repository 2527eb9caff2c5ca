/*
 * Forwards this component's enable, disable, destroy and rect-resize callbacks to one
 * IUIEventHandler as string-named events, and passes each Update and each HandleEvent call on to
 * it. _has_enable records whether the component is currently enabled, so SetHandler can replay the
 * lifecycle when handlers are swapped. The outgoing handler gets OnDisable (if enabled) and then
 * OnDestroy, and the incoming one gets OnEnable (if enabled). While no handler is set, every
 * forward is skipped.
 */
namespace UnityEngine.EventSystems
{
    public class UIEventListener : UIBehaviour, IUIEventListener
    {
        private IUIEventHandler _handler;
        private bool _has_enable;

        public UIEventListener()
        {
        }

        protected override void OnDestroy()
        {
            if (this._handler != null)
            {
                this._handler.HandleEvent(this, "OnDestroy", null);
                // Dropping the handler after its OnDestroy keeps any later callback from reaching
                // it.
                this._handler = null;
            }
            base.OnDestroy();
        }

        protected override void OnDisable()
        {
            // Cleared before notifying, so a SetHandler call made during the handler's OnDisable
            // sends no OnDisable or OnEnable.
            this._has_enable = false;
            if (this._handler != null)
            {
                this._handler.HandleEvent(this, "OnDisable", null);
            }
            base.OnDisable();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Set after base.OnEnable and before notifying, so SetHandler calls from then on send
            // OnEnable to a new handler.
            this._has_enable = true;
            if (this._handler != null)
            {
                this._handler.HandleEvent(this, "OnEnable", null);
            }
        }

        protected override void OnRectTransformDimensionsChange()
        {
            if (this._handler != null)
            {
                this._handler.HandleEvent(this, "OnRectChange", null);
            }
            base.OnRectTransformDimensionsChange();
        }

        private void Update()
        {
            if (this._handler != null)
            {
                this._handler.HandleUpdate();
            }
        }

        public void HandleEvent(UIBehaviour sender, string type, UIEventData eventData)
        {
            if (this._handler != null)
            {
                this._handler.HandleEvent(sender, type, eventData);
            }
        }

        public IUIEventHandler GetHandler()
        {
            return this._handler;
        }

        public void SetHandler(IUIEventHandler handler)
        {
            // Passing the current handler again does nothing, so it gets no duplicate lifecycle
            // events.
            if (this._handler != handler)
            {
                if (this._handler != null)
                {
                    if (this._has_enable)
                    {
                        this._handler.HandleEvent(this, "OnDisable", null);
                    }
                    this._handler.HandleEvent(this, "OnDestroy", null);
                }
                this._handler = handler;
                // A handler set while disabled gets no OnEnable now; it gets one from OnEnable
                // when the component is next enabled.
                if ((this._handler != null) && this._has_enable)
                {
                    this._handler.HandleEvent(this, "OnEnable", null);
                }
            }
        }
    }
}
