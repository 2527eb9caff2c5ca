/*
 * Keeps the id-to-text table parsed from the localized language file. Load must succeed before
 * GetLang is called, because a failed Load leaves the table null.
 */
using System.Collections.Generic;

public static class LocalLang
{
    private static Dictionary<string, string> _langs;

    // 用于解析语言包
    public static bool Load()
    {
        _langs = null;

        string ss = LocalDataLoader.Load_LocalLang(true);
        if (ss == null)
        {
            Log.LogError("cant load local-lang");
            return false;
        }

        _langs = TextParser.ParseIni(ss, null, '=');
        return true;
    }


    // 取单个本地语言
    public static string GetLang(string id)
    {
        string text = null;
        if (_langs.TryGetValue(id, out text))
        {
            return text;
        }
        Log.LogError("GetLang, lost id:{0}", id);
        // A missing id is logged and shown as the id in braces, for example "{title}", so gaps
        // stay visible on screen.
        return "{" + id + "}";
    }


    // 带格式串的输出语言串
    public static string GetLang(string id, params object[] args)
    {
        string text = null;
        if (_langs.TryGetValue(id, out text))
        {
            return string.Format(text, args);
        }
        Log.LogError("GetLang, lost id:{0}", id);
        return "{" + id + "}";
    }
}
