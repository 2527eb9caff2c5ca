// Stand-in for Unity's player runtime (Time, Screen, Application, Debug, SystemInfo, Input) and the
// frame loop, driven by Host; leaves out time scale, fixed updates, touches, keys and real clocks
// (all times advance by the stepped frame time).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime;
        public static float time { get => s_Time; }
        public static float deltaTime { get => s_DeltaTime; }
        public static float realtimeSinceStartup { get => s_Time; }
        public static float unscaledTime { get => s_Time; }
        public static float unscaledDeltaTime { get => s_DeltaTime; }
    }

    public static class Screen
    {
        internal static int s_Width = 1280, s_Height = 720;
        public static int width { get => s_Width; }
        public static int height { get => s_Height; }
    }

    public static class Application
    {
        public static bool isEditor { get => false; }
        public static bool isPlaying { get => true; }
        /// <summary>Host.persistentDataPath, made when missing.</summary>
        public static string persistentDataPath { get => Directory.CreateDirectory(Host.persistentDataPath).FullName; }
        /// <summary>Recorded in Host.OpenedURLs.</summary>
        public static void OpenURL(string url) => Host.OpenedURLs.Add(url);
        /// <summary>Sets Host.QuitRequested; the host ends the frame loop.</summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class SystemInfo
    {
        /// <summary>The same on every run on this machine.</summary>
        public static string deviceUniqueIdentifier { get => Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        public static bool supportsRenderTextures { get => true; }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
    }

    /// <summary>Prints to stdout and appends to Host.Logs; warnings and errors carry a "Warning: " / "Error: " prefix.</summary>
    public class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);

        static void Write(string prefix, object message)
        {
            var line = prefix + message;
            Console.WriteLine(line);
            Host.Logs.Add(line);
        }
    }

}

namespace UnityEngine
{
    /// <summary>
    /// The one class a host (the example, the tests) drives the stand-in with.
    /// </summary>
    public static class Host
    {
        /// <summary>The scene's objects and behaviours in the order they came in (destroyed ones are dropped at the end of each frame).</summary>
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Object> s_Destroy = new List<Object>();
        internal static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        internal static int s_Frame;
        static Vector2? s_Click;
        static readonly string s_DefaultDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

        /// <summary>One frame: time advances by deltaTime, then Start, Update, coroutines, Invoke, LateUpdate, Canvas.willRenderCanvases, OnGUI, end-of-frame destroys.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            s_Frame++;
            Time.s_DeltaTime = deltaTime;
            Time.s_Time += deltaTime;
            Input.BeginFrame();
            var behaviours = s_Behaviours.ToArray();
            foreach (var b in behaviours)
            {
                if (b.m_EnabledSent && !b.m_Started)
                {
                    b.m_Started = true;
                    Messages.Call(b, "Start");
                }
            }
            Send(behaviours, "Update");
            foreach (var co in s_Routines.ToArray())
            {
                if (!co.m_Done && co.m_Frame != s_Frame) co.Tick();
            }
            s_Routines.RemoveAll(co => co.m_Done);
            foreach (var call in s_Invokes.ToArray())
            {
                if (call.time > Time.time) continue;
                s_Invokes.Remove(call);
                if (!call.target.m_Destroyed) Messages.Call(call.target, call.method);
            }
            Send(s_Behaviours.ToArray(), "LateUpdate");
            Canvas.SendWillRenderCanvases();
            GUI.BeginFrame(s_Click);
            s_Click = null;
            Send(s_Behaviours.ToArray(), "OnGUI");
            GUI.EndFrame();
            while (s_Destroy.Count > 0)
            {
                var list = s_Destroy.ToArray();
                s_Destroy.Clear();
                foreach (var o in list) Object.DestroyImmediate(o);
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        static void Send(Behaviour[] behaviours, string message)
        {
            foreach (var b in behaviours)
            {
                if (b.m_EnabledSent && b.m_Started) Messages.Call(b, message);
            }
        }

        internal static void StopRoutines(Behaviour owner)
        {
            foreach (var co in s_Routines) if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
        }

        public static void Steps(int frames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        public static void SetScreenSize(int width, int height)
        {
            var delta = new Vector2(width - Screen.s_Width, height - Screen.s_Height);
            Screen.s_Width = width;
            Screen.s_Height = height;
            Canvas.ScreenResized(delta);
        }

        /// <summary>Pointer edges take effect in the next frame's Update (Input.GetMouseButtonDown/Up).</summary>
        public static void PointerDown(Vector2 position)
        {
            Input.s_Position = new Vector3(position.x, position.y, 0);
            Input.s_NextDown = true;
        }

        public static void PointerMove(Vector2 position) => Input.s_Position = new Vector3(position.x, position.y, 0);

        public static void PointerUp(Vector2 position)
        {
            Input.s_Position = new Vector3(position.x, position.y, 0);
            Input.s_NextUp = true;
        }

        /// <summary>The next OnGUI pass: a GUI.Button whose rect holds the position returns true.</summary>
        public static void ClickGUI(Vector2 position) => s_Click = position;

        /// <summary>What the last OnGUI pass drew.</summary>
        public static List<GUI.Record> Drawn { get => GUI.drawn; }
        /// <summary>Every Debug.Log* line since the last Reset.</summary>
        public static List<string> Logs { get; } = new List<string>();
        /// <summary>Every Application.OpenURL since the last Reset.</summary>
        public static List<string> OpenedURLs { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static string persistentDataPath { get; set; } = s_DefaultDataPath;

        /// <summary>Destroys every object at once and clears time, input, logs and records: a fresh world for a test.</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Transform.m_Parent is null) Object.DestroyImmediate(go);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Destroy.Clear();
            s_Routines.Clear();
            s_Invokes.Clear();
            Resources.s_Cache.Clear();
            s_Frame = 0;
            s_Click = null;
            Time.s_Time = Time.s_DeltaTime = 0;
            Input.s_Position = default;
            Input.s_NextDown = Input.s_NextUp = false;
            Input.BeginFrame();
            SetScreenSize(1280, 720);
            GUI.drawn.Clear();
            Logs.Clear();
            OpenedURLs.Clear();
            QuitRequested = false;
            persistentDataPath = s_DefaultDataPath;
        }
    }

    /// <summary>The mouse, as the Host's pointer calls left it; button 0 only.</summary>
    public static class Input
    {
        internal static Vector3 s_Position;
        internal static bool s_NextDown, s_NextUp;
        static bool s_Down, s_Up;

        public static Vector3 mousePosition { get => s_Position; }
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;

        /// <summary>The presses and releases since the last frame become this frame's edges.</summary>
        internal static void BeginFrame()
        {
            s_Down = s_NextDown;
            s_Up = s_NextUp;
            s_NextDown = s_NextUp = false;
        }
    }
}
