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
    public class Graphic : UIBehaviour
    {
        public Color color { get => default; set { } }
        public CanvasRenderer canvasRenderer { get => default; }
        public RectTransform rectTransform { get => default; }
        public Material material { get => default; set { } }
        public void SetMaterialDirty() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
        public RaycastType raycastType { get => default; set { } }
        public Vector2 GetScreenSize() => throw null;
        protected virtual void OnFillVBO(VertexBuff vbo) { }
        public virtual void ClearResource(IResourceSaver saver) { }
    }

}
