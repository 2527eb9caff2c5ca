namespace UnityEngine.EventSystems
{
    /// <summary>
    /// One pointer's state as the input module hands it to the handlers: screen position (origin
    /// bottom-left), the move since the last frame, and whether the press may still end in a click.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public bool eligibleForClick { get; set; }
        public Camera pressEventCamera { get; set; }
    }
}
