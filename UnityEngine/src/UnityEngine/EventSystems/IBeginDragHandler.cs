namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Gets the start of a drag, once the pointer moved past the event system's drag threshold.
    /// </summary>
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
