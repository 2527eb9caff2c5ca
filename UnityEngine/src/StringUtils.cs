using System;

public static class StringUtils
{
    /// <summary>
    /// Splits a list such as "en, fr" into its trimmed, non-empty items; null or empty text gives null.
    /// </summary>
    public static string[] ParseStringArr(string text, char sep)
    {
        if (string.IsNullOrEmpty(text))
            return null;
        return text.Split(sep, StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// "[a, b, c]", for logs.
    /// </summary>
    public static string FormatArray(object[] arr)
    {
        return "[" + string.Join(", ", arr) + "]";
    }
}
