namespace UnityEngine.EventSystems
{
    /// <summary>
    /// What a broadcast event carries; each sender fills the fields it has.
    /// </summary>
    public class UIEventData
    {
        public PointerEventData pointerEventData;
        public DragEventData drag_data;
        public string str1;
        public GameObject go1;
    }
}
