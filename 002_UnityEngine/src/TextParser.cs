// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class TextParser
{
    public static Dictionary<string, string> ParseUrl(string text, Dictionary<string, string> dict = null) => throw null;
    public static Dictionary<string, string> ParseIni(string text, Dictionary<string, string> dict = null, char sep = '=', bool flag = true) => throw null;
    public static string SaveIni(Dictionary<string, string> dict) => throw null;
}

