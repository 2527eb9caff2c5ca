namespace UnityEngine.EventSystems
{
    public class DragEventData
    {
        public Vector2 size;
        public Vector2 start_pos;
        public Vector2 cur_pos;
        public Vector2 delta;
    }

}
