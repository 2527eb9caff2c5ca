namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the events that UI components below it broadcast (UIBehaviour.FireBroadcastEvent).
    /// </summary>
    public interface IUIEventListener
    {
        void HandleEvent(UIBehaviour sender, string type, UIEventData eventData);
    }
}
