// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Log
{
    public static void LogInfo(string fmt, params object[] args) { }
    public static void LogError(string fmt, params object[] args) { }
    public static void LogGameState(string fmt, params object[] args) { }
    public static void LogUI(string fmt, params object[] args) { }
}

