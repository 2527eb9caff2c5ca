// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityEngine.UI
{
    public class UIState : MonoBehaviour
    {
        public object data { get => default; set { } }
        public bool ignoreLayout { get => default; set { } }
        public KeepSide keepSide { get => default; set { } }
        public RectTransform rectTransform { get => default; }
        public bool IsLayoutDirty { get => default; }
        public void RebuildSelfLayout(bool immediate) { }
        public List<UIState> GetChildrenLayout() => throw null;
    }

}
