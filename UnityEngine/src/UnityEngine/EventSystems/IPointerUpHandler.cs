namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Gets the release of a press that went to this object's OnPointerDown.
    /// </summary>
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
