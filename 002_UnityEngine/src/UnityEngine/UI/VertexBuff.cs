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
    public class VertexBuff
    {
        public int Count { get => default; }
        public UIVertex[] Buff { get => default; }
        public void Clear() { }
        public void ClearPlane(int index) { }
        public void Add(ref UIVertex v) { }
    }

}
