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
    public class Shadow : BaseVertexEffect
    {
        public Color effectColor { get => default; }
        public Vector2 effectDistance { get => default; }
        protected void ApplyShadow(VertexBuff verts, Color32 color, int start, int end, float x, float y) { }
        public override int order { get => default; }
        public override void ModifyVertices(VertexBuff verts) { }
    }

}
