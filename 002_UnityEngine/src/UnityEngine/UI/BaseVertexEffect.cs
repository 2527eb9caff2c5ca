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
    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract int order { get; }
        public abstract void ModifyVertices(VertexBuff verts);
        protected void SetGraphicVerticesDirty() { }
    }

}
