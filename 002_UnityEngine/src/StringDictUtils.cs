// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class StringDictUtils
{
    public static string GetString(Dictionary<string, string> dict, string key, string defValue = null) => throw null;
    public static int GetInt(Dictionary<string, string> dict, string key, int defValue) => throw null;
    public static long GetLong(Dictionary<string, string> dict, string key, long defValue) => throw null;
    public static float GetFloat(Dictionary<string, string> dict, string key, float defValue) => throw null;
    public static T[] GetValues<T>(this Dictionary<string, string> dict, string key, int count) => throw null;
}

