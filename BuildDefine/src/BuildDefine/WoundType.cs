namespace BuildDefine
{
    /// <summary>
    /// Kind of hit reaction a skill frame plays; the saved value is the only use this part makes
    /// of it, so no kinds are named here.
    /// </summary>
    public enum WoundType
    {
    }
}
