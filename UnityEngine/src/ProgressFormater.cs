/// <summary>
/// Text for a progress, e.g. "3/10"; the loading screen puts it after its tip.
/// </summary>
public delegate string ProgressFormater(long loaded, long total);
