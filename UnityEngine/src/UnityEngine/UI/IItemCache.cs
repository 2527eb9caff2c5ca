namespace UnityEngine.UI
{
    /// <summary>
    /// Where a List gets its items from and gives them back to: Alloc returns an inactive copy of
    /// proto with a UIState; Free takes the item out of the list at once.
    /// </summary>
    public interface IItemCache
    {
        UIState Alloc(List owner, GameObject proto);
        void Free(List owner, GameObject go);
    }
}
