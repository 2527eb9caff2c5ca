using System;

/// <summary>
/// The game's checks: a failed one throws with its message.
/// </summary>
public static class Assert
{
    public static void AssertObj(object obj, string msg)
    {
        AssertTrue(obj != null, msg);
    }

    public static void AssertTrue(bool cond, string msg)
    {
        if (!cond)
            throw new Exception("assert failed: " + msg);
    }
}
