// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class StringUtils
{
    public static string[] ParseStringArr(string text, char sep) => throw null;
    public static string FormatArray(object[] arr) => throw null;
}

