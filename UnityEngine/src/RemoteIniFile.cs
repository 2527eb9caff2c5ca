/*
 * Reads remote version values whose location comes from a config dictionary; Load must succeed
 * before the getters can find values.
 */
using System.Collections.Generic;

public class RemoteIniFile
{
    private Dictionary<string, string> _dict = new Dictionary<string, string>();

    public RemoteIniFile()
    {
    }

    public void Load(string path, Dictionary<string, string> config)
    {
        // The key is "[version]" followed by the path, a slash and the platform name.
        string key = string.Format("[version]{0}/{1}", path, BuilderConfig.os_name);
        string url = StringDictUtils.GetString(config, key, null);
        if (url != null)
        {
            TextParser.ParseUrl(url, _dict);
        }
        else
        {
            // On failure the dictionary is left unchanged, so it stays empty unless loaded before.
            Log.LogError("RemoteIniFile.Load failed! path:{0}, key:{1}", path, key);
        }
    }

    public string GetValue(string key)
    {
        string value;
        _dict.TryGetValue(key, out value);
        return value;
    }

    public string GetDllVer()
    {
        return StringDictUtils.GetString(_dict, "dll", null);
    }

    public string GetFlistVer()
    {
        return StringDictUtils.GetString(_dict, "flist", null);
    }
}
