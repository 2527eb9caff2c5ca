/*
 * Loads a JSON world configuration into static lists of language groups and areas, plus a table
 * from language to area, then answers lookups against them. Load must succeed before any getter is
 * called, because the lists stay null until then. Device language and location codes are matched
 * to a language group id, and a location to an area after following one goto_area redirect.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public static class WorldConfig
{
    public class LangInfo
    {
        public string id;
        public string[] langs;
        public string reserve;
    }

    public class AreaInfo
    {
        public string id;
        public string title;
        public string country;
        public string lang;
        public int timezone;
        public string goto_area;
        public string domain;
        public string ips;
        public string[] locations;
        public string closed_info;
        public string closed_url;
        public string reserve;

        public bool IsClosed { get { return !string.IsNullOrEmpty(closed_info); } }

        /// <summary>
        /// Selectable only when the id starts with "world", the area is not closed and it does not
        /// redirect elsewhere; a null id throws here.
        /// </summary>
        public bool CanSelect
        {
            get
            {
                if (!id.StartsWith("world"))
                    return false;

                if (!string.IsNullOrEmpty(closed_info))
                    return false;

                if (!string.IsNullOrEmpty(goto_area))
                    return false;

                return true;
            }
        }
    }

    private static List<LangInfo> _langs;
    private static List<AreaInfo> _areas;

    private static Hashtable lang2areas;
    /// <summary>
    /// Each section replaces its static field before parsing, so a failure in the areas step
    /// returns false with the new language list already in place and the area list partly filled. A
    /// missing "langs" or "areas" key yields null, and the foreach then throws into the matching
    /// catch.
    /// </summary>
    public static bool Load(bool use_extern)
    {
        string text = LocalDataLoader.Load_WorldConfig(use_extern);
        if (text == null)
        {
            Log.LogError("cant load world-config");
            return false;
        }
        Hashtable all = MiniJSON.JsonDecode(text) as Hashtable;
        if (all == null)
        {
            Log.LogError("cant parse world-config");
            return false;
        }

        try
        {
            lang2areas = all["lang2area"] as Hashtable;
        }
        catch (Exception e) { MyExpception.HandleException(e); Log.LogError("cant parse lang2area"); return false; }

        // langs
        try
        {
            _langs = new List<LangInfo>();
            Hashtable langs = all["langs"] as Hashtable;
            foreach (DictionaryEntry kv in langs)
            {
                string id = (string)kv.Key;
                Hashtable data = (Hashtable)kv.Value;

                _langs.Add(ParseLangInfo(id, data));
            }
        }
        catch (Exception e) { MyExpception.HandleException(e); Log.LogError("cant parse langs"); return false; }

        // areas
        try
        {
            _areas = new List<AreaInfo>();
            Hashtable areas = all["areas"] as Hashtable;
            foreach (DictionaryEntry kv in areas)
            {
                string id = (string)kv.Key;
                Hashtable data = (Hashtable)kv.Value;

                _areas.Add(ParseAreaInfo(id, data));
            }
        }
        catch (Exception e) { MyExpception.HandleException(e); Log.LogError("cant parse areas"); return false; }

        return true;
    }

    /// <summary>
    /// Absent string keys become null, but a missing or non-int "timezone" makes the unboxing cast
    /// throw, which Load catches and reports as an area parse failure.
    /// </summary>
    private static AreaInfo ParseAreaInfo(string id, Hashtable ht)
    {
        return new AreaInfo() {
            id = id,
            title = (string)ht["title"],
            country = (string)ht["country"],
            lang = (string)ht["lang"],
            timezone = (int)ht["timezone"],
            goto_area = (string)ht["goto_area"],

            domain = (string)ht["domain"],
            ips = (string)ht["ips"],
            locations = StringUtils.ParseStringArr((string)ht["locations"], ','),
            closed_info = (string)ht["closed_info"],
            closed_url = (string)ht["closed_url"],
            reserve = (string)ht["reserve"],
        };
    }

    private static LangInfo ParseLangInfo(string id, Hashtable ht)
    {
        return new LangInfo() {
            id = id,
            langs = StringUtils.ParseStringArr((string)ht["langs"], ','),
            reserve = (string)ht["reserve"],
        };
    }

    /// <summary>
    /// Returns the shared list itself, so changes made by callers alter the loaded configuration.
    /// </summary>
    public static List<LangInfo> GetLangList()
    {
        return _langs;
    }

    public static LangInfo GetLang(string lang_id)
    {
        return _langs.Find(x => x.id == lang_id);
    }

    public static List<AreaInfo> GetAreaList()
    {
        return _areas;
    }

    /// <summary>
    /// Example: ("zh", "HK") becomes "zh-tw", and the first group whose langs array holds "zh-tw"
    /// wins. Groups are checked in Hashtable order, which is unspecified, so a code listed under
    /// two groups can match either.
    /// </summary>
    public static string GetLandIdByDevice(string device_lang_id, string device_location_id)
    {
        // zh langs
        if (device_lang_id == "zh")
        {
            if (device_location_id == "TW" || device_location_id == "MO" || device_location_id == "HK") // 台|港|澳 => 中文繁体
                device_lang_id = "zh-tw";
            else
                device_lang_id = "zh-cn";
        }

        foreach (LangInfo info in _langs)
        {
            if (info.langs == null)
                continue;
            if (Array.IndexOf(info.langs, device_lang_id) >= 0)
                return info.id;
        }

        return "en"; // 默认
    }

    /// <summary>
    /// Returns null both before Load has set the table and when the language has no entry; a null
    /// key throws from the Hashtable indexer.
    /// </summary>
    public static string GetAreaIdByLangId(string langid)
    {
        if(lang2areas != null)
        {
            object v = lang2areas[langid];
            if (v == null)
                return null;
            return v.ToString();
        }

        return null;
    }

    /// <summary>
    /// The first area listing the location wins; the result can still be null if its redirect names
    /// an unknown area.
    /// </summary>
    public static AreaInfo GetAreaByDevice(string device_location_id)
    {
        foreach (AreaInfo area in _areas)
        {
            if (area.locations == null)
                continue;

            if (Array.IndexOf(area.locations, device_location_id) >= 0)
                return Translate(area);
        }
        return null;
    }

    /// <summary>
    /// Follows only one hop, so the target's own goto_area is not applied.
    /// </summary>
    private static AreaInfo Translate(AreaInfo info)
    {
        if (!string.IsNullOrEmpty(info.goto_area))
            info = GetAreaInfo(info.goto_area);
        return info;
    }

    /// <summary>
    /// Only "cn" and "tw" are rewritten; any other id passes through unchanged.
    /// </summary>
    public static string GetSdkLangId(string lang_id)
    {
        switch (lang_id)
        {
            case "cn":
                return "zh-cn";
            case "tw":
                return "zh-tw";
            default:
                return lang_id;
        }
    }

    public static AreaInfo GetAreaInfo(string area_id)
    {
        return _areas.Find(x => x.id == area_id);
    }

    /// <summary>
    /// The host part keeps its colon, so "host:9000" becomes "host:8000". Strings without a colon
    /// are left unchanged, and a port that is not numeric makes int.Parse throw.
    /// </summary>
    public static void GetDomainGF(ref string domain)
    {
        int index = domain.IndexOf(":");
        if (index >= 0)
        {
            string host = domain.Substring(0, index+1);
            int port = int.Parse(domain.Substring(index+1));
            port = port - 1000;
            domain = host + port;
        }
    }

    // 内部公测
    public static string test_pl = "pl-selftest.game.example";
    public static string inner_pl = "10.45.11.32";
}
