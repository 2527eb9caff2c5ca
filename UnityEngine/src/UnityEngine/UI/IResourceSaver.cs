namespace UnityEngine.UI
{
    /// <summary>
    /// Passed to Graphic.ClearResource; IsDoClear asks the graphic to let go of loaded resources.
    /// </summary>
    public interface IResourceSaver
    {
        bool IsDoClear { get; }
    }
}
