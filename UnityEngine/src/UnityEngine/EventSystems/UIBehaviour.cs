using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of every UI component: the lifecycle messages as overridable methods, the object's
    /// UIState, and events broadcast to the nearest listener up the hierarchy.
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
        private UIState _state;

        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRectTransformDimensionsChange() { }

        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }

        /// <summary>
        /// The UIState of this object, added on first use.
        /// </summary>
        protected UIState state
        {
            get
            {
                if (!_state)
                    _state = gameObject.GetOrCreateComponent<UIState>();
                return _state;
            }
        }

        protected UIEventData GetUIEventData()
        {
            return new UIEventData();
        }

        /// <summary>
        /// The nearest IUIEventListener on this object or a parent gets the event; without one it
        /// is dropped.
        /// </summary>
        protected void FireBroadcastEvent(string type, UIEventData data)
        {
            var listener = GetComponentInParent<IUIEventListener>();
            if (listener != null)
                listener.HandleEvent(this, type, data);
        }
    }
}
