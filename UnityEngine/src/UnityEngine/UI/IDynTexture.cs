namespace UnityEngine.UI
{
    /// <summary>
    /// A texture loaded on demand; res_id names the resource, so two handles of one picture match.
    /// </summary>
    public interface IDynTexture
    {
        string res_id { get; }
    }
}
