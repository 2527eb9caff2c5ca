// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public static T[] FindObjectsOfType<T>() where T : Object => throw null;
        public string name { get => default; set { } }
        public static void Destroy(Object obj) { }
        public static void DestroyImmediate(Object obj) { }
        public static T Instantiate<T>(T original) where T : Object => throw null;
        public static void DontDestroyOnLoad(Object target) { }
        public static implicit operator bool(Object exists) => throw null;
    }

    public class Component : UnityEngine.Object
    {
        public Transform transform { get => default; }
        public GameObject gameObject { get => default; }
        public T GetComponent<T>() => throw null;
        public Component GetComponent(Type type) => throw null;
        public T[] GetComponents<T>() => throw null;
        public void GetComponents<T>(List<T> results) { }
        public void GetComponents(Type type, List<Component> results) { }
        public T GetComponentInParent<T>() => throw null;
        public void GetComponentsInChildren<T>(List<T> results) { }
        public void SendMessage(string methodName, SendMessageOptions options) { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get => default; set { } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { }
        public void Invoke(string methodName, float time) { }
    }

    public class GameObject : UnityEngine.Object
    {
        public string tag { get => default; set { } }
        public GameObject(string name, params Type[] components) { }
        public Transform transform { get => default; }
        public int layer { get => default; set { } }
        public bool activeInHierarchy { get => default; }
        public void SetActive(bool value) { }
        public T GetComponent<T>() => throw null;
        public T AddComponent<T>() where T : Component => throw null;
        public T GetComponentInChildren<T>() => throw null;
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => throw null;
        public static GameObject Find(string name) => throw null;
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver = 1,
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class SerializeField : System.Attribute
    {
    }

    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }

    public class ExecuteInEditMode : System.Attribute
    {
    }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(Type requiredComponent) { }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { }
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class DisallowMultipleComponent : System.Attribute
    {
    }

}
