// Stand-in for Unity's assets (Resources, TextAsset, textures, Sprite, Font, Material, Shader,
// AssetBundle): plain files read from the build's Resources folder, nothing is decoded or drawn;
// leaves out async loads, sub-assets, bundle names and pixel data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Load(path[, type]) reads "AppContext.BaseDirectory/Resources/path.ext": .prefab gives a GameObject
    /// template (PrefabLoader.cs), .png a Texture2D, .txt/.json/.bytes a TextAsset; null when there is none
    /// of the asked type. A path gives the same asset until it is unloaded.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_Extensions = { ".prefab", ".png", ".txt", ".json", ".bytes" };

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (var ext in s_Extensions)
            {
                if (!systemTypeInstance.IsAssignableFrom(Assets.KindOf(ext))) continue;
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (s_Cache.TryGetValue(file, out var asset) && asset) return asset;
                if (!File.Exists(file)) continue;
                asset = Assets.Read(File.ReadAllBytes(file), ext, Path.GetFileName(path));
                s_Cache[file] = asset;
                return asset;
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in s_Cache)
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    s_Cache.Remove(pair.Key);
                    return;
                }
            }
        }

        /// <summary>Forgets every loaded asset: the next Load reads the file again.</summary>
        public static void UnloadUnusedAssets() => s_Cache.Clear();
    }

    /// <summary>Makes assets from file contents.</summary>
    internal static class Assets
    {
        internal static Type KindOf(string ext) => ext == ".prefab" ? typeof(GameObject) : ext == ".png" ? typeof(Texture2D) : typeof(TextAsset);

        internal static Object Read(byte[] bytes, string ext, string name)
        {
            Object asset = ext == ".prefab" ? PrefabLoader.Load(Encoding.UTF8.GetString(bytes))
                : ext == ".png" ? new Texture2D(ReadInt(bytes, 16), ReadInt(bytes, 20))
                : new TextAsset(bytes);
            if (!(asset is GameObject)) asset.m_Name = name;
            return asset;
        }

        /// <summary>A big-endian int of the PNG header (width at 16, height at 20).</summary>
        static int ReadInt(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
    }

    public class Shader : UnityEngine.Object
    {
        /// <summary>Every name is found.</summary>
        public static Shader Find(string name) => new Shader { m_Name = name };
    }

    public class Texture : UnityEngine.Object
    {
        internal int m_Width, m_Height;
        public int width { get => m_Width; }
        public int height { get => m_Height; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class RenderTexture : Texture
    {
        bool m_Created;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
        }
        public bool autoGenerateMips { get; set; }
        public bool IsCreated() => m_Created;
        public bool Create() => m_Created = true;
        public void Release() => m_Created = false;
    }

    public class Sprite : UnityEngine.Object
    {
    }

    public class Font : UnityEngine.Object
    {
    }

    public class Material : UnityEngine.Object
    {
    }

    public class TextAsset : UnityEngine.Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        /// <summary>The bytes as UTF-8, without a byte order mark.</summary>
        public string text { get => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); }
    }

    /// <summary>
    /// LoadFromMemory reads the plain forms Resources reads, told apart by content: the PNG signature
    /// gives a Texture2D, a JSON object with "components" a prefab, anything else a TextAsset.
    /// </summary>
    public class AssetBundle : UnityEngine.Object
    {
        Object m_MainAsset;
        public Object mainAsset { get => m_MainAsset; }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            string ext = ".bytes";
            if (binary.Length > 24 && binary[0] == 0x89 && binary[1] == 'P' && binary[2] == 'N' && binary[3] == 'G')
            {
                ext = ".png";
            }
            else if (Encoding.UTF8.GetString(binary).TrimStart('\uFEFF', ' ', '\t', '\r', '\n') is var text && text.StartsWith("{"))
            {
                try
                {
                    using var doc = System.Text.Json.JsonDocument.Parse(text);
                    if (doc.RootElement.TryGetProperty("components", out _)) ext = ".prefab";
                }
                catch (System.Text.Json.JsonException)
                {
                }
            }
            return new AssetBundle { m_MainAsset = Assets.Read(binary, ext, "main"), m_Name = "bundle" };
        }

        /// <summary>With true, the loaded asset is destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) DestroyImmediate(m_MainAsset);
            m_Destroyed = true;
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        ARGB4444 = 5,
        Default = 7,
    }

}
