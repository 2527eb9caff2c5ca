// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { }
        public static Vector2 zero { get => default; }
        public static Vector2 one { get => default; }
        public float sqrMagnitude { get => default; }
        public float this[int index] { get => default; set { } }
        public void Set(float newX, float newY) { }
        public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) => throw null;
        public static Vector2 operator +(Vector2 a, Vector2 b) => throw null;
        public static Vector2 operator -(Vector2 a, Vector2 b) => throw null;
        public static Vector2 operator *(Vector2 a, float d) => throw null;
        public static bool operator ==(Vector2 lhs, Vector2 rhs) => throw null;
        public static bool operator !=(Vector2 lhs, Vector2 rhs) => throw null;
        public static implicit operator Vector2(Vector3 v) => throw null;
        public static implicit operator Vector3(Vector2 v) => throw null;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { }
        public static Vector3 zero { get => default; }
        public static Vector3 one { get => default; }
        public static Vector3 back { get => default; }
        public static Vector3 forward { get => default; }
        public float sqrMagnitude { get => default; }
        public float this[int index] { get => default; }
        public void Set(float newX, float newY, float newZ) { }
        public static Vector3 Min(Vector3 lhs, Vector3 rhs) => throw null;
        public static Vector3 Max(Vector3 lhs, Vector3 rhs) => throw null;
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) => throw null;
        public static Vector3 operator +(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator -(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator *(Vector3 a, float d) => throw null;
    }

    public struct Quaternion
    {
        public static Quaternion identity { get => default; }
        public static Quaternion AngleAxis(float angle, Vector3 axis) => throw null;
    }

    public struct Color
    {
        public float a;
        public static Color white { get => default; }
        public static Color black { get => default; }
        public static Color red { get => default; }
        public static Color gray { get => default; }
        public static Color clear { get => default; }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;
        public Color32(byte r, byte g, byte b, byte a) { }
        public static implicit operator Color32(Color c) => throw null;
        public static implicit operator Color(Color32 c) => throw null;
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
        public float x { get => default; set { } }
        public float y { get => default; set { } }
        public float width { get => default; }
        public float height { get => default; }
        public float xMin { get => default; }
        public float xMax { get => default; }
        public float yMin { get => default; }
        public float yMax { get => default; }
        public Vector2 size { get => default; }
        public Vector2 center { get => default; }
        public bool Contains(Vector2 point) => throw null;
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { }
        public Vector3 center { get => default; set { } }
        public Vector3 size { get => default; }
        public Vector3 min { get => default; }
        public Vector3 max { get => default; }
        public void Encapsulate(Vector3 point) { }
    }

    public struct Matrix4x4
    {
        public Vector3 MultiplyPoint3x4(Vector3 point) => throw null;
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Transform transform { get => default; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
        public static UIVertex simpleVert;
    }

    public class RectOffset
    {
        public RectOffset(int left, int right, int top, int bottom) { }
        public int left { get => default; set { } }
        public int right { get => default; set { } }
        public int top { get => default; set { } }
        public int bottom { get => default; set { } }
    }

    public static class Mathf
    {
        public const float PI = 3.1415927f;
        public const float Deg2Rad = 0.017453292f;
        public const float Rad2Deg = 57.295776f;
        public static float Clamp01(float value) => throw null;
        public static float Clamp(float value, float min, float max) => throw null;
        public static int Clamp(int value, int min, int max) => throw null;
        public static float Lerp(float a, float b, float t) => throw null;
        public static float Atan2(float y, float x) => throw null;
        public static float Cos(float f) => throw null;
        public static float Sin(float f) => throw null;
        public static float Abs(float f) => throw null;
        public static int FloorToInt(float f) => throw null;
        public static bool IsPowerOfTwo(int value) => throw null;
        public static int NextPowerOfTwo(int value) => throw null;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => throw null;
    }

    /// <summary>Keys in time order; between two keys the value follows the cubic Hermite curve of their tangents, outside them the end value holds.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe k0 = keys[i - 1], k1 = keys[i];
                if (time > k1.time) continue;
                float dt = k1.time - k0.time, s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
                    + (3 * s2 - 2 * s3) * k1.value + (s3 - s2) * dt * k1.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

}
