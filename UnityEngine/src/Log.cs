using UnityEngine;

/// <summary>
/// The game's log. The text is formatted only when arguments are given, so a message without them
/// may hold braces.
/// </summary>
public static class Log
{
    static string Format(string fmt, object[] args)
    {
        return args != null && args.Length > 0 ? string.Format(fmt, args) : fmt;
    }

    public static void LogInfo(string fmt, params object[] args)
    {
        Debug.Log(Format(fmt, args));
    }

    public static void LogError(string fmt, params object[] args)
    {
        Debug.LogError(Format(fmt, args));
    }

    /// <summary>
    /// Steps of the launch and of the loading screens.
    /// </summary>
    public static void LogGameState(string fmt, params object[] args)
    {
        Debug.Log("[state] " + Format(fmt, args));
    }

    public static void LogUI(string fmt, params object[] args)
    {
        Debug.Log("[ui] " + Format(fmt, args));
    }
}
