// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class MyExpception
{
    public static void HandleException(Exception e) { }
    public static string GetFramesDesc(int skip, int count) => throw null;
}

