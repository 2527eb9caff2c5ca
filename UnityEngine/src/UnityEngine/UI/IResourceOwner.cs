namespace UnityEngine.UI
{
    /// <summary>
    /// A component that takes its resources (texts, pictures, fonts) from a loader.
    /// </summary>
    public interface IResourceOwner
    {
        void LoadResource(IResourceLoader loader);
    }
}
