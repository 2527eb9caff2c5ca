// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class SimpleUtils
{
    public static T CreateFromResource<T>(string path, bool flag) where T : Component => throw null;
    public static IEnumerator PlayAnim(Animation anim, string name, bool flag) => throw null;
}

