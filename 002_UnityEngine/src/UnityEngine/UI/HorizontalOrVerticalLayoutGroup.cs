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
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get => default; set { } }
        public float spacing { get => default; }
        public void SetDirty() { }
        public void RebuildSelfLayout(bool immediate) { }
        public virtual bool IsHorz { get => default; }
        protected virtual void OnPrepCalculateLayout(int axis) { }
        protected virtual void PrepLayout() { }
        protected virtual void PostLayout() { }
        protected virtual void SetChildAlongAxis(int index, RectTransform rect, int axis, float pos, float size) { }
        protected virtual void SetChildAlongAxis_SizeOnly(int index, RectTransform rect, int axis, float size) { }
    }

}
