using System;
using System.Diagnostics;
using System.Text;

public static class MyExpception
{
    /// <summary>
    /// Logs a caught exception with its stack, so a failed step shows why.
    /// </summary>
    public static void HandleException(Exception e)
    {
        Log.LogError("exception: {0}", e);
    }

    /// <summary>
    /// The caller's stack, one "type.method (file:line)" per line: skip frames above the caller are
    /// left out, at most count are listed.
    /// </summary>
    public static string GetFramesDesc(int skip, int count)
    {
        var frames = new StackTrace(skip + 1, true).GetFrames();
        var sb = new StringBuilder();
        for (int i = 0; i < frames.Length && i < count; i++)
        {
            var f = frames[i];
            var m = f.GetMethod();
            sb.AppendFormat("{0}.{1} ({2}:{3})\n", m?.DeclaringType?.Name, m?.Name, f.GetFileName(), f.GetFileLineNumber());
        }
        return sb.ToString();
    }
}
