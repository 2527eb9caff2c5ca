using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Part of every panel canvas; the canvas keeps the screen's pixel size, so nothing is scaled.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
    }
}
