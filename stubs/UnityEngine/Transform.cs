// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        public Vector3 position { get => default; set { } }
        public Vector3 localPosition { get => default; set { } }
        public Quaternion rotation { get => default; set { } }
        public Quaternion localRotation { get => default; set { } }
        public Vector3 eulerAngles { get => default; set { } }
        public Vector3 localEulerAngles { get => default; set { } }
        public Vector3 localScale { get => default; set { } }
        public Matrix4x4 worldToLocalMatrix { get => default; }
        public void LookAt(Transform target) { }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { }
        public void Translate(float x, float y, float z, Space relativeTo) { }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get => default; }
        public Vector2 anchoredPosition { get => default; set { } }
        public Vector2 sizeDelta { get => default; set { } }
        public Vector2 anchorMin { get => default; set { } }
        public Vector2 anchorMax { get => default; set { } }
        public Vector2 offsetMin { get => default; set { } }
        public Vector2 offsetMax { get => default; set { } }
        public Vector2 pivot { get => default; set { } }
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size) { }
        public void GetWorldCorners(Vector3[] fourCornersArray) { }
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1,
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) => throw null;
    }

    public enum Space
    {
        Self = 1,
    }

}
