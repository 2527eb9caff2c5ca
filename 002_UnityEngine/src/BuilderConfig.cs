// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class BuilderConfig
{
    public static bool IsWorld { get => default; }
    public static string lang_id { get => default; }
    public static string os_name { get => default; }
    public static string ly_name { get => default; }
    public static int preview_version { get => default; }
    public static string GetVersionAndLianYun() => throw null;
    public static string GetFnameWithLang(string name) => throw null;
}

