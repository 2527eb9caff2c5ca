namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Gets the press on this object or below it, from the input module.
    /// </summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
