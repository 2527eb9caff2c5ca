namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A drag in screen pixels: the dragged rect's size, where it started, where it is, the last move.
    /// </summary>
    public class DragEventData
    {
        public Vector2 size;
        public Vector2 start_pos;
        public Vector2 cur_pos;
        public Vector2 delta;
    }
}
