using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Small helpers shared by the UI code.
/// </summary>
public static class Misc
{
    /// <summary>
    /// The curve at time; outside its keys the value is held at the end key, or with extend it
    /// carries on along the end key's tangent.
    /// </summary>
    public static float EvaluateEx(this AnimationCurve curve, float time, bool extend = false)
    {
        var keys = curve.keys;
        if (extend && keys.Length > 0)
        {
            var first = keys[0];
            var last = keys[keys.Length - 1];
            if (time < first.time)
                return first.value + (time - first.time) * first.inTangent;
            if (time > last.time)
                return last.value + (time - last.time) * last.outTangent;
        }
        return curve.Evaluate(time);
    }

    public static void Destroy(Object obj)
    {
        if (obj)
            Object.Destroy(obj);
    }

    /// <summary>
    /// The first element, or the default when the list is empty.
    /// </summary>
    public static T GetFirst<T>(this List<T> list)
    {
        return list.Count > 0 ? list[0] : default(T);
    }

    public static T GetLast<T>(this List<T> list)
    {
        return list.Count > 0 ? list[list.Count - 1] : default(T);
    }
}
