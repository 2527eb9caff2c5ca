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
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get => default; set { } }
        public UnityEvent<Vector2> onValueChanged { get => default; }
        public RectTransform viewRect { get => default; }
        public void SetContentDirty() { }
        public void GetBounds(out Bounds viewBounds, out Bounds contentBounds) => throw null;
        public Bounds GetBounds(RectTransform target) => throw null;
        public void MoveToTarget(GameObject target, bool alignCenter, bool playAnim) { }
        public void MoveToTarget(Func<Bounds> getBounds, bool alignCenter, bool playAnim) { }
        public void MoveToTargetNow(GameObject target, bool alignCenter, bool playAnim) { }
        public void StopMoveTo() { }
        public bool IsTargetVisible(GameObject target, float errorRate) => throw null;
        public Rect GetViewRectInContent() => throw null;
        public void CorrectScrollPos(Vector2 offset) { }
        public bool IsCanMove(MoveDirection dir) => throw null;
    }

}
