// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Color ambientLight { get => default; set { } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => throw null;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get => default; }
        public int cullingMask { get => default; set { } }
        public CameraClearFlags clearFlags { get => default; set { } }
        public float depth { get => default; set { } }
        public bool orthographic { get => default; set { } }
        public float orthographicSize { get => default; set { } }
        public float nearClipPlane { get => default; set { } }
        public float farClipPlane { get => default; set { } }
        public RenderTexture targetTexture { get => default; set { } }
        public Color backgroundColor { get => default; set { } }
        public Vector3 ViewportToWorldPoint(Vector3 position) => throw null;
        public Vector3 WorldToScreenPoint(Vector3 position) => throw null;
        public Vector3 ScreenToWorldPoint(Vector3 position) => throw null;
        public Ray ScreenPointToRay(Vector3 pos) => throw null;
    }

    public class Light : Behaviour
    {
        public LightType type { get => default; set { } }
        public Color color { get => default; set { } }
        public float intensity { get => default; set { } }
    }

    public class Canvas : Behaviour
    {
        /// <summary>Raised by the frame loop after LateUpdate: the UI rebuilds its dirty layouts and meshes here.</summary>
        public static event Action willRenderCanvases;
        internal static void SendWillRenderCanvases() { }
        public RenderMode renderMode { get => default; set { } }
        public Camera worldCamera { get => default; set { } }
        public float planeDistance { get => default; set { } }
        public bool pixelPerfect { get => default; set { } }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get => default; set { } }
        public bool interactable { get => default; set { } }
    }

    public class CanvasRenderer : Component
    {
        public void SetAlpha(float alpha) { }
        public float GetAlpha() => throw null;
    }

    public enum CameraClearFlags
    {
        SolidColor = 2,
        Depth = 3,
    }

    public enum LightType
    {
        Directional = 1,
    }

    public enum RenderMode
    {
        ScreenSpaceCamera = 1,
    }

}

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get => default; set { } }
        public Vector3 size { get => default; set { } }
    }
}
