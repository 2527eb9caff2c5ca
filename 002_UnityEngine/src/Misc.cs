// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Misc
{
    public static float EvaluateEx(this AnimationCurve curve, float time, bool flag = false) => throw null;
    public static void Destroy(Object obj) { }
    public static T GetFirst<T>(this List<T> list) => throw null;
    public static T GetLast<T>(this List<T> list) => throw null;
}

