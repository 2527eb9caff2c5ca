namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The mouse form of the pointer module; with it first on the event system's object, it is
    /// the one that runs.
    /// </summary>
    public class StandaloneInputModule : PointerInputModule
    {
    }
}
