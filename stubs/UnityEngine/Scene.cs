// Stand-in for Unity's scene components: Camera (perspective and orthographic projection between
// world, viewport and screen), Light, box-collider raycasts, RenderSettings, Canvas, CanvasGroup and
// CanvasRenderer. Nothing is drawn: clear flags, colours, culling and the lights are plain values.
// Leaves out the camera's viewport rect and oblique or custom projections, other collider shapes,
// triggers, and canvas sorting and scaling.
using System;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class Physics
    {
        /// <summary>The nearest box collider on an active object in layerMask that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0)
                    continue;
                float t;
                if (box.Intersect(ray, out t) && t <= maxDistance && (!hit || t < hitInfo.m_Distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { m_Collider = box, m_Distance = t };
                }
            }
            return hit;
        }
    }

    /// <summary>
    /// Looks along its forward axis from its position (scale ignored). Screen points are pixels
    /// of the target texture, or of the screen without one, origin bottom left, z the distance
    /// along the view axis.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var cam in Object.FindObjectsOfType<Camera>())
                    if (cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera")
                        return cam;
                return null;
            }
        }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int pixelWidth { get => targetTexture != null ? targetTexture.width : Screen.width; }
        public int pixelHeight { get => targetTexture != null ? targetTexture.height : Screen.height; }
        /// <summary>Width over height of what it renders to.</summary>
        public float aspect { get => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }

        /// <summary>The height in world units that the view spans at distance d.</summary>
        internal float ViewHeightAt(float d) => orthographic ? 2f * orthographicSize : 2f * d * MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float h = ViewHeightAt(local.z) / 2f;
            float w = h * aspect;
            return new Vector3((local.x / w + 1f) / 2f * pixelWidth, (local.y / h + 1f) / 2f * pixelHeight, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = ViewHeightAt(position.z) / 2f;
            float w = h * aspect;
            var local = new Vector3((position.x / pixelWidth * 2f - 1f) * w, (position.y / pixelHeight * 2f - 1f) * h, position.z);
            var t = transform;
            return t.position + t.rotation * local;
        }
        /// <summary>From the near plane through the screen point (along forward when orthographic).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var t = transform;
            var origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(origin, orthographic ? t.rotation * Vector3.forward : origin - t.position);
        }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public class Canvas : Behaviour
    {
        /// <summary>Raised by the frame loop after LateUpdate: the UI rebuilds its dirty layouts and meshes here.</summary>
        public static event Action willRenderCanvases;
        internal static void SendWillRenderCanvases() => willRenderCanvases?.Invoke();
        /// <summary>The host changed the screen size: screen-space canvases took the new size.</summary>
        internal static void ScreenResized(Vector2 delta)
        {
            foreach (var canvas in Object.FindObjectsOfType<Canvas>())
                if (canvas.transform is RectTransform rt && rt.ScreenCanvas() == canvas && RectTransform.CanvasCamera(canvas)?.targetTexture == null)
                    rt.SizeChanged(delta);
        }
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class CanvasRenderer : Component
    {
        float m_Alpha = 1f;
        public void SetAlpha(float alpha) { m_Alpha = alpha; }
        public float GetAlpha() => m_Alpha;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
    }

    public enum LightType
    {
        Directional = 1,
        Point = 2,
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

}

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box of size around center, in the object's own space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>Where the ray enters the box (slab test in local space, so the distance stays the world one).</summary>
        internal bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            var m = transform.worldToLocalMatrix;
            var o = m.MultiplyPoint3x4(ray.origin);
            var d = m.MultiplyVector(ray.direction);
            float tMin = 0, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] / 2, hi = center[i] + size[i] / 2;
                if (Mathf.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo || o[i] > hi)
                        return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                tMin = MathF.Max(tMin, MathF.Min(t1, t2));
                tMax = MathF.Min(tMax, MathF.Max(t1, t2));
                if (tMin > tMax)
                    return false;
            }
            distance = tMin;
            return true;
        }
    }
}
