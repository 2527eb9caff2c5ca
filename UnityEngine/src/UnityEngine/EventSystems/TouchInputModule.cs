namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The touch form of the pointer module; the stand-in's pointer is the first touch.
    /// </summary>
    public class TouchInputModule : PointerInputModule
    {
    }
}
