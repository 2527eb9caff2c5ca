/*
 * Keeps a local key-value file of version strings: the dll version under key "dll" and one entry
 * per file-list name. Load must run first, since every getter and setter uses the dictionary it
 * creates.
 */
using System.Collections.Generic;
using System.IO;

public class LocalIniFile
{
    private string _pathname;
    private Dictionary<string, string> _dict;

    public LocalIniFile()
    {
    }

    public string Pathname { get { return _pathname; } }

    public void Load(string pathname)
    {
        _pathname = pathname;
        if (File.Exists(pathname))
        {
            string text = File.ReadAllText(pathname);
            _dict = TextParser.ParseIni(text, null, '=', false);
        }
        else
        {
            // A missing file gives an empty set, and the first setter call creates the file.
            _dict = new Dictionary<string, string>();
        }
    }

    public string GetDllVer()
    {
        return StringDictUtils.GetString(_dict, "dll", null);
    }

    public void SetDllVer(string value)
    {
        SetValue("dll", value, true);
    }

    public string GetFlistVer(string name)
    {
        return StringDictUtils.GetString(_dict, name, null);
    }

    public void SetFlistVer(string name, string value)
    {
        SetValue(name, value, true);
    }

    private void SetValue(string key, string value, bool bSave)
    {
        _dict[key] = value;
        if (bSave)
        {
            // Each set rewrites the whole file from the dictionary.
            string text = TextParser.SaveIni(_dict);
            File.WriteAllText(_pathname, text);
        }
    }
}
