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
    public class Slider : Selectable
    {
        public float value { get => default; set { } }
        public float minValue { get => default; }
        public float maxValue { get => default; }
        public UnityEvent<float> onValueChanged { get => default; }
    }

}
