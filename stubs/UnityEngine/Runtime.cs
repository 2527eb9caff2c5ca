// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get => default; }
        public static float deltaTime { get => default; }
        public static float realtimeSinceStartup { get => default; }
        public static float unscaledTime { get => default; }
        public static float unscaledDeltaTime { get => default; }
    }

    public static class Screen
    {
        public static int width { get => default; }
        public static int height { get => default; }
    }

    public static class Application
    {
        public static bool isEditor { get => default; }
        public static bool isPlaying { get => default; }
        public static string persistentDataPath { get => default; }
        public static void OpenURL(string url) { }
        public static void Quit() { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get => default; }
        public static bool supportsRenderTextures { get => default; }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => throw null;
    }

    public class Debug
    {
        public static void LogWarning(object message) { }
    }

}

namespace UnityEngine
{
    /// <summary>
    /// The one class a host (the example, the tests) drives the stand-in with.
    /// </summary>
    public static class Host
    {
        /// <summary>One frame: time advances by deltaTime, then Start, Update, coroutines, Invoke, LateUpdate, Canvas.willRenderCanvases, OnGUI, end-of-frame destroys.</summary>
        public static void Step(float deltaTime = 1f / 60f) { }
        public static void Steps(int frames, float deltaTime = 1f / 60f) { }
        public static void SetScreenSize(int width, int height) { }
        /// <summary>Pointer edges take effect in the next frame's Update (Input.GetMouseButtonDown/Up).</summary>
        public static void PointerDown(Vector2 position) { }
        public static void PointerMove(Vector2 position) { }
        public static void PointerUp(Vector2 position) { }
        /// <summary>The next OnGUI pass: a GUI.Button whose rect holds the position returns true.</summary>
        public static void ClickGUI(Vector2 position) { }
        /// <summary>What the last OnGUI pass drew.</summary>
        public static List<GUI.Record> Drawn { get => default; }
        /// <summary>Every Debug.Log* line since the last Reset.</summary>
        public static List<string> Logs { get => default; }
        public static bool QuitRequested { get => default; }
        public static string persistentDataPath { get => default; set { } }
        /// <summary>Destroys every object at once and clears time, input, logs and records: a fresh world for a test.</summary>
        public static void Reset() { }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get => default; }
        public static bool GetMouseButtonDown(int button) => throw null;
        public static bool GetMouseButton(int button) => throw null;
        public static bool GetMouseButtonUp(int button) => throw null;
    }
}
