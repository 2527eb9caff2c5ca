namespace UnityEngine.UI
{
    /// <summary>
    /// Hands resources to IResourceOwner components; EditModeRootCanvas is the one loader.
    /// </summary>
    public interface IResourceLoader
    {
    }
}
