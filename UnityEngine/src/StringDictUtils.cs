using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Typed reads from a string table; a missing key or a value that doesn't parse gives the default.
/// </summary>
public static class StringDictUtils
{
    public static string GetString(Dictionary<string, string> dict, string key, string defValue = null)
    {
        string value;
        return dict.TryGetValue(key, out value) ? value : defValue;
    }

    public static int GetInt(Dictionary<string, string> dict, string key, int defValue)
    {
        int value;
        return int.TryParse(GetString(dict, key), out value) ? value : defValue;
    }

    public static long GetLong(Dictionary<string, string> dict, string key, long defValue)
    {
        long value;
        return long.TryParse(GetString(dict, key), out value) ? value : defValue;
    }

    public static float GetFloat(Dictionary<string, string> dict, string key, float defValue)
    {
        float value;
        return float.TryParse(GetString(dict, key), out value) ? value : defValue;
    }

    /// <summary>
    /// The value as count comma-separated values of T; null when the key is missing, the count
    /// differs or a value doesn't parse.
    /// </summary>
    public static T[] GetValues<T>(this Dictionary<string, string> dict, string key, int count)
    {
        var text = GetString(dict, key);
        if (text == null)
            return null;

        var parts = text.Split(',');
        if (parts.Length != count)
            return null;

        var values = new T[count];
        try
        {
            for (int i = 0; i < count; i++)
                values[i] = (T)Convert.ChangeType(parts[i].Trim(), typeof(T), CultureInfo.InvariantCulture);
        }
        catch (FormatException)
        {
            return null;
        }
        return values;
    }
}
