// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour), its
// messages and coroutines; leaves out scenes, instance ids, hide flags, prefab links and the overloads
// the project does not call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Set once destroyed: the object then equals null and is false, as in Unity.</summary>
        [NonSerialized] internal bool m_Destroyed;
        internal string m_Name;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get => this is Component c ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => o is null || o.m_Destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>Live components (or GameObjects) of a type on active objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (var go in Host.s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (go is T g) result.Add(g);
                foreach (var c in go.m_Components) if (c is T t) result.Add(t);
            }
            return result.ToArray();
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.s_Destroy.Add(obj);
        }

        /// <summary>A GameObject gets OnDisable and OnDestroy down its tree and leaves its parent at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                var all = go.Subtree();
                foreach (var g in all) foreach (var c in g.m_Components.ToArray()) (c as Behaviour)?.SendDisable();
                foreach (var g in all) foreach (var c in g.m_Components.ToArray()) (c as Behaviour)?.SendDestroy();
                go.m_Transform.Detach();
                foreach (var g in all)
                {
                    g.m_Destroyed = true;
                    foreach (var c in g.m_Components) c.m_Destroyed = true;
                }
            }
            else if (obj is Component c && !(obj is Transform))
            {
                (c as Behaviour)?.SendDisable();
                (c as Behaviour)?.SendDestroy();
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else if (!(obj is Transform))
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>
        /// Copies a GameObject's tree (or a component's object, returning the copied component): serialized
        /// fields of scripts, the engine components' state, references into the tree pointed at the copies.
        /// The copy is a scene root named "(Clone)", and gets Awake/OnEnable where active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject || original is Component)
            {
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                var root = original is Component oc ? oc.m_GameObject : (GameObject)(Object)original;
                var copy = Cloner.CopyNode(root, null, map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component) Cloner.CopyFields(pair.Key, pair.Value, map, true);
                }
                copy.m_Name = root.m_Name + "(Clone)";
                copy.EnterScene();
                return (T)map[original];
            }
            var clone = (T)original.MemberwiseClone();
            clone.m_Name = original.m_Name + "(Clone)";
            return clone;
        }

        /// <summary>There is only one scene: nothing to do.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : UnityEngine.Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public Transform transform { get => m_GameObject.m_Transform; }
        public GameObject gameObject { get => m_GameObject; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public void GetComponents(Type type, List<Component> results) => m_GameObject.GetComponents(type, results);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(false, results);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, null, options);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        /// <summary>Lifecycle state: Awake sent, OnEnable sent (and no OnDisable since), Start sent.</summary>
        [NonSerialized] internal bool m_Awoken, m_EnabledSent, m_Started;

        /// <summary>Toggles OnEnable/OnDisable while the object is active.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled != value) { m_Enabled = value; Refresh(); } }
        }

        /// <summary>Sends what the state asks for: Awake on the first activation, then OnEnable or OnDisable.</summary>
        internal void Refresh()
        {
            var go = m_GameObject;
            if (m_Destroyed || !go.m_InScene) return;
            if (!m_Awoken && go.activeInHierarchy)
            {
                m_Awoken = true;
                Messages.Call(this, "Awake");
            }
            bool on = !m_Destroyed && m_Enabled && go.activeInHierarchy;
            if (on != m_EnabledSent)
            {
                m_EnabledSent = on;
                Messages.Call(this, on ? "OnEnable" : "OnDisable");
            }
            if (!go.activeInHierarchy) Host.StopRoutines(this);
        }

        internal void SendDisable()
        {
            if (!m_EnabledSent) return;
            m_EnabledSent = false;
            Messages.Call(this, "OnDisable");
        }

        internal void SendDestroy()
        {
            Host.StopRoutines(this);
            if (!m_Awoken) return;
            m_Awoken = false;
            Messages.Call(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield now, then after Update each frame: null waits a frame,
        /// WaitForSeconds waits that long, an IEnumerator runs nested, a Coroutine is waited for; anything
        /// else waits a frame. Stopped when the object is deactivated or destroyed.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Host.s_Routines.Add(co);
            co.Tick();
            return co;
        }

        /// <summary>Calls the method (private too) once the time has passed.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.s_Invokes.Add((this, methodName, Time.time + time));
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_Until;
        internal int m_Frame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        /// <summary>Resumes if what it waits for is over, up to the next yield.</summary>
        internal void Tick()
        {
            m_Frame = Host.s_Frame;
            if (m_Wait is WaitForSeconds && Time.time < m_Until || m_Wait is Coroutine c && !c.m_Done) return;
            m_Wait = null;
            while (m_Stack.Count > 0)
            {
                var e = m_Stack.Peek();
                try
                {
                    if (!e.MoveNext())
                    {
                        m_Stack.Pop();
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    Messages.LogException(ex);
                    break;
                }
                if (e.Current is IEnumerator inner)
                {
                    m_Stack.Push(inner);
                    continue;
                }
                m_Wait = e.Current;
                if (m_Wait is WaitForSeconds w) m_Until = Time.time + w.m_Seconds;
                return;
            }
            m_Done = true;
        }
    }

    public class GameObject : UnityEngine.Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        /// <summary>False for prefab templates: they get no messages and are not found.</summary>
        [NonSerialized] internal bool m_InScene;
        internal bool m_ActiveSelf = true;
        internal int m_Layer;
        internal string m_Tag = "Untagged";

        /// <summary>typeof(RectTransform) among the components gives a RectTransform in place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
        {
            EnterScene();
            foreach (var t in components)
            {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        /// <summary>An object outside the scene with only its transform.</summary>
        internal GameObject(string name, Type transformType)
        {
            m_Name = name;
            Attach((Component)Activator.CreateInstance(transformType, true));
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Transform t) m_Transform = t;
        }

        /// <summary>Puts the tree into the scene: registered, then Awake/OnEnable where active.</summary>
        internal void EnterScene()
        {
            foreach (var g in Subtree())
            {
                g.m_InScene = true;
                Host.s_Objects.Add(g);
                foreach (var c in g.m_Components) if (c is Behaviour b) Host.s_Behaviours.Add(b);
            }
            RefreshTree();
        }

        /// <summary>This object and everything under it, parents first.</summary>
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (var child in list[i].m_Transform.m_Children) list.Add(child.m_GameObject);
            }
            return list;
        }

        /// <summary>Brings every behaviour of the tree in line with its active and enabled state.</summary>
        internal void RefreshTree()
        {
            if (!m_InScene) return;
            foreach (var g in Subtree())
            {
                foreach (var c in g.m_Components.ToArray()) (c as Behaviour)?.Refresh();
            }
        }

        public string tag { get => m_Tag; set => m_Tag = value; }
        public Transform transform { get => m_Transform; }
        public int layer { get => m_Layer; set => m_Layer = value; }
        public bool activeSelf { get => m_ActiveSelf; }
        /// <summary>False for prefab templates, as for Unity's prefab assets.</summary>
        public bool activeInHierarchy
        {
            get => m_ActiveSelf && (m_Transform.m_Parent is null ? m_InScene : m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        }

        /// <summary>OnEnable/OnDisable down the tree, Awake on first activation.</summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the [RequireComponent] types it lacks first; Awake then OnEnable at once when active.
        /// A RectTransform replaces the Transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.ReplaceWith(new RectTransform());
                return m_Transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in r.m_Types)
                {
                    if (t != null && !t.IsAbstract && !t.IsInterface && GetComponent(t) is null) AddComponent(t);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_InScene && c is Behaviour b)
            {
                Host.s_Behaviours.Add(b);
                b.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components) if (c is T t) results.Add(t);
        }

        public void GetComponents(Type type, List<Component> results)
        {
            results.Clear();
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) results.Add(c);
        }

        /// <summary>This object's or the nearest active parent's.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t is not null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                var c = t.m_GameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>This object's or the first in its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            GetComponentsInChildren(false, list);
            return list.Count > 0 ? list[0] : default;
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(includeInactive, c => { if (c is T t) results.Add(t); });
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(includeInactive, c => { if (type.IsInstanceOfType(c)) list.Add(c); });
            return list.ToArray();
        }

        void CollectInChildren(bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in m_Components) add(c);
            foreach (var child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(includeInactive, add);
        }

        /// <summary>
        /// Calls the method on every script of the object that has it (public or not, with no parameter
        /// or one that takes the value); with RequireReceiver, no receiver is an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (var c in m_Components.ToArray())
                {
                    if (c is MonoBehaviour && (value != null && Messages.Call(c, methodName, value) || Messages.Call(c, methodName))) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The first active object in the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Host.s_Objects)
            {
                if (!go.m_Destroyed && go.m_Name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    /// <summary>Finds and calls messages by reflection, public or not, through the class hierarchy.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (s_Cache.TryGetValue((type, name, argCount), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Cache[(type, name, argCount)] = found;
            return found;
        }

        /// <summary>False when the target has no such method (or it takes another argument type); an exception is logged.</summary>
        internal static bool Call(object target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            if (args.Length == 1 && args[0] != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])) return false;
            try
            {
                // A Start that returns IEnumerator runs as a coroutine, as in Unity.
                if (m.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>What Instantiate copies.</summary>
    internal static class Cloner
    {
        internal static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.m_Name, src.m_Transform.GetType());
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Layer = src.m_Layer;
            dst.m_Tag = src.m_Tag;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            if (parent is not null) dst.m_Transform.Link(parent);
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.m_Transform.m_Children) CopyNode(child.m_GameObject, dst.m_Transform, map);
            return dst;
        }

        /// <summary>
        /// Fields declared by the engine's own classes are all copied but [NonSerialized] ones (their
        /// state); the scripts' fields only when serialized: public or [SerializeField], of a type Unity
        /// serializes.
        /// </summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool isObject)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = isObject && t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.FullName.StartsWith("System.");

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) l.Add(CopyValue(item, map));
                    return l;
            }
            if (!IsSerializableClass(v.GetType())) return v;
            var obj = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, obj, map, false);
            return obj;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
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

    /// <summary>AddComponent adds the listed (concrete) types first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        internal readonly Type[] m_Types;
        public RequireComponent(Type requiredComponent) { m_Types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Types = new[] { requiredComponent, requiredComponent2 }; }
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
