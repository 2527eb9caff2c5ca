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
    public class Toggle : Selectable
    {
        public bool isOn { get => default; set { } }
        public ToggleGroup group { get => default; set { } }
        public UnityEvent<bool> onValueChanged { get => default; }
        public void ClearSelection() { }
        public object data { get => default; }
    }

}
