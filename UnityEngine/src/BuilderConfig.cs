/// <summary>
/// The settings of this build; another build (channel, language, platform) writes other values here.
/// </summary>
public static class BuilderConfig
{
    public static bool IsWorld = false;
    public static string lang_id = "cn";
    public static string os_name = "android";
    public static string ly_name = "kl";
    public static int preview_version = 0;
    static string version = "1.0.0.0";

    /// <summary>
    /// Version and channel, e.g. "1.0.0.0_kl", as the channel report sends it.
    /// </summary>
    public static string GetVersionAndLianYun()
    {
        return version + "_" + ly_name;
    }

    /// <summary>
    /// name for cn, otherwise name + "--l" + lang_id ("local_lang--len").
    /// </summary>
    public static string GetFnameWithLang(string name)
    {
        return lang_id == "cn" ? name : name + "--l" + lang_id;
    }
}
