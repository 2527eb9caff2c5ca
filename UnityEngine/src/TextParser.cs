using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads and writes the plain text tables of the game: "key=value" lines (ini) and "k=v&amp;k=v" (url).
/// </summary>
public static class TextParser
{
    /// <summary>
    /// Fills dict (a new one when null) from "k=v&amp;k=v"; an item without '=' is skipped.
    /// </summary>
    public static Dictionary<string, string> ParseUrl(string text, Dictionary<string, string> dict = null)
    {
        if (dict == null)
            dict = new Dictionary<string, string>();

        foreach (var item in text.Split('&'))
        {
            int p = item.IndexOf('=');
            if (p > 0)
                dict[item.Substring(0, p)] = item.Substring(p + 1);
        }
        return dict;
    }

    /// <summary>
    /// Fills dict (a new one when null) from "key=value" lines, later keys win; lines without a key
    /// and separator are skipped. With unescape, "\n" in a value becomes a line break (SaveIni writes
    /// line breaks so); tables of file names and versions pass false and are read as they are.
    /// </summary>
    public static Dictionary<string, string> ParseIni(string text, Dictionary<string, string> dict = null, char sep = '=', bool unescape = true)
    {
        if (dict == null)
            dict = new Dictionary<string, string>();

        foreach (var raw in text.Split('\n'))
        {
            var line = raw.TrimEnd('\r');
            int p = line.IndexOf(sep);
            if (p <= 0)
                continue;

            var value = line.Substring(p + 1);
            if (unescape)
                value = value.Replace("\\n", "\n");
            dict[line.Substring(0, p)] = value;
        }
        return dict;
    }

    public static string SaveIni(Dictionary<string, string> dict)
    {
        var sb = new StringBuilder();
        foreach (var kv in dict)
        {
            sb.Append(kv.Key).Append('=').Append(kv.Value.Replace("\n", "\\n")).Append('\n');
        }
        return sb.ToString();
    }
}
