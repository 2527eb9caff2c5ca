// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => throw null;
        public static Object Load(string path, Type systemTypeInstance) => throw null;
        public static void UnloadAsset(Object assetToUnload) { }
        public static void UnloadUnusedAssets() { }
    }

    public class Shader : UnityEngine.Object
    {
        public static Shader Find(string name) => throw null;
    }

    public class Texture : UnityEngine.Object
    {
        public int width { get => default; }
        public int height { get => default; }
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }
        public bool autoGenerateMips { get => default; set { } }
        public bool IsCreated() => throw null;
        public bool Create() => throw null;
        public void Release() { }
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
        public string text { get => default; }
    }

    public class AssetBundle : UnityEngine.Object
    {
        public Object mainAsset { get => default; }
        public static AssetBundle LoadFromMemory(byte[] binary) => throw null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        ARGB4444 = 5,
        Default = 7,
    }

}
