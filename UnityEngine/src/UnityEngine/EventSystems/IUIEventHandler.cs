namespace UnityEngine.EventSystems
{
    /// <summary>
    /// What a UIEventListener passes on: the events it gets or sends, and a tick each frame.
    /// </summary>
    public interface IUIEventHandler
    {
        void HandleEvent(UIBehaviour sender, string type, UIEventData eventData);
        void HandleUpdate();
    }
}
