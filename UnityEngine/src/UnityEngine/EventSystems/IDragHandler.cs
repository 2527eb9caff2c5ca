namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Gets each pointer move of a drag that started on this object or below it.
    /// </summary>
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
