namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Gets the click: press and release both on this object or below it, with no drag between.
    /// </summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
