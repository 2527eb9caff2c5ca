// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class WWWLoader
{
    public WWWLoader(string url, object arg2, WWWForm form) { }
    public bool IsDone { get => default; }
    public bool HasError { get => default; }
}

