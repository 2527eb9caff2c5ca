// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityEngine.EventSystems
{
    public class DragEventData
    {
        public Vector2 size;
        public Vector2 start_pos;
        public Vector2 cur_pos;
        public Vector2 delta;
    }

}
