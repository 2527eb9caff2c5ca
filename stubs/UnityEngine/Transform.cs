// Stand-in for Unity's Transform and RectTransform, the spatial half: local and world position,
// rotation and scale, world matrices through the hierarchy, anchors, pivot, sizeDelta and the
// rect they give (a screen-space root canvas is the size of the screen, placed in front of its
// camera). The hierarchy half (parent, children, sibling order) is in its own file. Leaves out
// lossyScale, hasChanged, driven-property tracking and the editor's pivot compensation.
using System;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Vector3 position
        {
            get { var m = localToWorldMatrix; return new Vector3(m.m03, m.m13, m.m23); }
            set { var p = parent; localPosition = p != null ? p.worldToLocalMatrix.MultiplyPoint3x4(value) : value; }
        }
        public virtual Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion rotation
        {
            get => WorldRotation();
            set { var p = parent; m_LocalRotation = p != null ? Quaternion.Inverse(p.rotation) * value : value; }
        }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Matrix4x4 localToWorldMatrix { get => LocalToWorld(); }
        public Matrix4x4 worldToLocalMatrix { get => LocalToWorld().inverse; }

        internal virtual Matrix4x4 LocalToWorld()
        {
            var local = Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);
            var p = parent;
            return p != null ? p.LocalToWorld() * local : local;
        }
        internal virtual Quaternion WorldRotation()
        {
            var p = parent;
            return p != null ? p.WorldRotation() * m_LocalRotation : m_LocalRotation;
        }

        /// <summary>Turns the forward axis to the target, keeping up towards world up.</summary>
        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            var q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                m_LocalRotation = m_LocalRotation * q;
            else
                rotation = q * rotation;
        }
        /// <summary>Moves by (x, y, z); in Space.Self along the own axes (scale ignored).</summary>
        public void Translate(float x, float y, float z, Space relativeTo)
        {
            var v = new Vector3(x, y, z);
            position = position + (relativeTo == Space.Self ? rotation * v : v);
        }
    }

    /// <summary>
    /// The rect is (parent size * (anchorMax - anchorMin) + sizeDelta), placed so the pivot sits at
    /// anchoredPosition from the anchor reference point (the anchors' span at the pivot's fraction).
    /// </summary>
    public class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition;
        Vector2 m_SizeDelta = new Vector2(100, 100);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            get
            {
                Vector2 size;
                Vector2 pivot = m_Pivot;
                var canvas = ScreenCanvas();
                if (canvas != null)
                {
                    size = CanvasSize(canvas);
                    pivot = new Vector2(0.5f, 0.5f);
                }
                else
                {
                    size = Vector2.Scale(ParentRect().size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set { var before = rect.size; m_SizeDelta = value; SizeChanged(rect.size - before); }
        }
        public Vector2 anchorMin
        {
            get => m_AnchorMin;
            set { var before = rect.size; m_AnchorMin = value; SizeChanged(rect.size - before); }
        }
        public Vector2 anchorMax
        {
            get => m_AnchorMax;
            set { var before = rect.size; m_AnchorMax = value; SizeChanged(rect.size - before); }
        }
        /// <summary>The lower left corner's offset from the lower left anchor.</summary>
        public Vector2 offsetMin
        {
            get => m_AnchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                var before = rect.size;
                var shift = value - offsetMin;
                m_SizeDelta = m_SizeDelta - shift;
                m_AnchoredPosition = m_AnchoredPosition + Vector2.Scale(shift, Vector2.one - m_Pivot);
                SizeChanged(rect.size - before);
            }
        }
        /// <summary>The upper right corner's offset from the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => m_AnchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                var before = rect.size;
                var shift = value - offsetMax;
                m_SizeDelta = m_SizeDelta + shift;
                m_AnchoredPosition = m_AnchoredPosition + Vector2.Scale(shift, m_Pivot);
                SizeChanged(rect.size - before);
            }
        }
        /// <summary>Moves the rect around the pivot point, which stays at anchoredPosition.</summary>
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        /// <summary>Sizes the rect along axis to size, keeping anchors and pivot.</summary>
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            int i = (int)axis;
            var d = m_SizeDelta;
            d[i] = size - ParentRect().size[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            sizeDelta = d;
        }
        /// <summary>Corners in world space: lower left, upper left, upper right, lower right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            var m = LocalToWorld();
            fourCornersArray[0] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = m.MultiplyPoint3x4(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = m.MultiplyPoint3x4(new Vector3(r.xMax, r.yMin, 0));
        }
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1,
        }

        /// <summary>anchoredPosition placed at the anchor reference point of the parent rect; z is kept as set.</summary>
        public override Vector3 localPosition
        {
            get { var a = AnchorReference(); return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, base.localPosition.z); }
            set { var a = AnchorReference(); m_AnchoredPosition = new Vector2(value.x - a.x, value.y - a.y); base.localPosition = new Vector3(0, 0, value.z); }
        }
        Vector2 AnchorReference()
        {
            var pr = ParentRect();
            var span = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return pr.position + Vector2.Scale(pr.size, span);
        }
        Rect ParentRect() => parent is RectTransform p ? p.rect : default;

        /// <summary>A screen-space canvas at the root of the canvases: its size is the screen's (or its camera's target).</summary>
        internal Canvas ScreenCanvas()
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null || canvas.renderMode == RenderMode.WorldSpace)
                return null;
            for (var p = parent; p != null; p = p.parent)
                if (p.GetComponent<Canvas>() != null)
                    return null;
            return canvas;
        }
        internal static Camera CanvasCamera(Canvas canvas) => canvas.renderMode == RenderMode.ScreenSpaceCamera ? canvas.worldCamera : null;
        static Vector2 CanvasSize(Canvas canvas)
        {
            var cam = CanvasCamera(canvas);
            return cam != null ? new Vector2(cam.pixelWidth, cam.pixelHeight) : new Vector2(Screen.width, Screen.height);
        }

        /// <summary>
        /// A screen-space canvas faces its camera at planeDistance, scaled so the screen fills the
        /// view (one unit per pixel without a camera, centred on the screen).
        /// </summary>
        internal override Matrix4x4 LocalToWorld()
        {
            var canvas = ScreenCanvas();
            if (canvas == null)
                return base.LocalToWorld();
            var size = CanvasSize(canvas);
            var cam = CanvasCamera(canvas);
            if (cam == null)
                return Matrix4x4.TRS(new Vector3(size.x / 2, size.y / 2, 0), Quaternion.identity, Vector3.one);
            var ct = cam.transform;
            float d = canvas.planeDistance;
            float s = cam.ViewHeightAt(d) / size.y;
            var rot = ct.rotation;
            return Matrix4x4.TRS(ct.position + rot * new Vector3(0, 0, d), rot, new Vector3(s, s, s));
        }
        internal override Quaternion WorldRotation()
        {
            var canvas = ScreenCanvas();
            if (canvas == null)
                return base.WorldRotation();
            var cam = CanvasCamera(canvas);
            return cam != null ? cam.transform.rotation : Quaternion.identity;
        }

        /// <summary>
        /// Sends OnRectTransformDimensionsChange when the size changed by delta, then to the
        /// children whose anchors spread it to them.
        /// </summary>
        internal void SizeChanged(Vector2 delta)
        {
            if (delta == Vector2.zero)
                return;
            SendMessage("OnRectTransformDimensionsChange", SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < childCount; i++)
            {
                if (GetChild(i) is RectTransform c && c.GetComponent<Canvas>() == null)
                    c.SizeChanged(Vector2.Scale(delta, c.m_AnchorMax - c.m_AnchorMin));
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Casts the screen point from cam (straight into the screen without one) onto the rect's
        /// plane; false when the ray runs parallel to it or away from it.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            var ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            var normal = rect.rotation * Vector3.back;
            float den = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(den) < 1E-06f)
                return false;
            float t = Vector3.Dot(rect.position - ray.origin, normal) / den;
            if (t < 0)
                return false;
            localPoint = rect.worldToLocalMatrix.MultiplyPoint3x4(ray.GetPoint(t));
            return true;
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1,
    }

}
