namespace UnityEngine.EventSystems
{
    public class UIEventData
    {
        public PointerEventData pointerEventData;
        public DragEventData drag_data;
        public string str1;
        public GameObject go1;
    }

}
