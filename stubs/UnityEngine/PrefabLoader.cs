// Stand-in for Unity's prefab assets: reads the plain JSON form below into a GameObject template;
// leaves out nested prefab links, asset references (textures, fonts, materials) and unknown keys
// (an unknown type or key is an error).
//
// The form: one object per node,
//   { "name": "big_loading", "active": true, "layer": 5, "tag": "MainCamera",
//     "components": [ { "type": "UnityEngine.RectTransform", "anchorMin": [0,0], "sizeDelta": [0,0] },
//                     { "type": "UnityEngine.UI.Text", "text": "hello" },
//                     { "type": "UnityEngine.UI.List", "m_Target": { "ref": "content/bar", "type": "UnityEngine.UI.ClipSlider" } } ],
//     "children": [ { ...the same form... } ] }
// - "type" is a full type name from any loaded assembly. A listed UnityEngine.RectTransform gives the node a
//   RectTransform in place of its Transform; a listed Transform/RectTransform sets the node's own.
// - Every other key names a field (public or [SerializeField]) or, where no such field exists, a settable
//   property (the engine's own components). Keys are applied in order, after the whole tree exists.
// - Values: number, string, bool, null; [x,y], [x,y,z], [x,y,z,w] for vectors and quaternions, [r,g,b,a]
//   colours, [x,y,w,h] rects (any type with a constructor of that many numbers); enum names as strings;
//   arrays for arrays and lists; objects for [Serializable] classes (keys are their fields).
// - { "ref": "a/b" } is the node at that path under the root ("" is the root itself): the GameObject, or its
//   component of the field's type (or of the "type" given beside "ref").
// The template is outside the scene: its scripts get no messages until Instantiate copies it in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Load(string json)
        {
            using var doc = JsonDocument.Parse(json.TrimStart('\uFEFF'));
            var pending = new List<(Component, JsonElement)>();
            var root = Node(doc.RootElement, null, pending);
            foreach (var (c, e) in pending) Fill(c, e, root, true);
            return root;
        }

        static GameObject Node(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            var entries = new List<JsonElement>();
            if (e.TryGetProperty("components", out var list)) entries.AddRange(list.EnumerateArray());
            bool rect = entries.Exists(c => c.GetProperty("type").GetString() == "UnityEngine.RectTransform");
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", rect ? typeof(RectTransform) : typeof(Transform));
            if (e.TryGetProperty("active", out var a)) go.m_ActiveSelf = a.GetBoolean();
            if (e.TryGetProperty("layer", out var l)) go.m_Layer = l.GetInt32();
            if (e.TryGetProperty("tag", out var t)) go.m_Tag = t.GetString();
            if (parent is not null) go.m_Transform.Link(parent);
            // Components a [RequireComponent] already added stand for their own entries.
            var taken = new List<Component>();
            foreach (var entry in entries)
            {
                var type = FindType(entry.GetProperty("type").GetString());
                var c = typeof(Transform).IsAssignableFrom(type) ? go.m_Transform
                    : go.m_Components.Find(x => x.GetType() == type && !taken.Contains(x)) ?? go.AddComponent(type);
                taken.Add(c);
                pending.Add((c, entry));
            }
            if (e.TryGetProperty("children", out var children))
            {
                foreach (var child in children.EnumerateArray()) Node(child, go.m_Transform, pending);
            }
            return go;
        }

        static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var found)) return found;
            // The game's assembly may not be loaded yet: then the references of the loaded ones are.
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = asm.GetType(name);
                    if (found != null) return s_Types[name] = found;
                    if (pass == 0) continue;
                    foreach (var r in asm.GetReferencedAssemblies())
                    {
                        try { found ??= Assembly.Load(r).GetType(name); }
                        catch (System.IO.IOException) { }
                    }
                    if (found != null) return s_Types[name] = found;
                }
            }
            throw new FormatException("prefab: no type " + name);
        }

        static void Fill(object target, JsonElement e, GameObject root, bool isComponent)
        {
            foreach (var p in e.EnumerateObject())
            {
                if (isComponent && p.Name == "type") continue;
                var (field, property) = FindMember(target.GetType(), p.Name);
                if (field != null) field.SetValue(target, Value(p.Value, field.FieldType, root));
                else if (property != null) property.SetValue(target, Value(p.Value, property.PropertyType, root));
                else throw new FormatException("prefab: " + target.GetType().FullName + " has no field or property " + p.Name);
            }
        }

        static (FieldInfo, PropertyInfo) FindMember(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, all);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return (f, null);
            }
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return (null, p);
            }
            return (null, null);
        }

        static object Value(JsonElement v, Type type, GameObject root)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return v.GetBoolean();
                case JsonValueKind.Number:
                    return type.IsEnum ? Enum.ToObject(type, v.GetInt64()) : Convert.ChangeType(v.GetDouble(), type);
                case JsonValueKind.String:
                    return type.IsEnum ? Enum.Parse(type, v.GetString()) : v.GetString();
                case JsonValueKind.Array:
                    return ArrayValue(v, type, root);
            }
            if (v.TryGetProperty("ref", out var path))
            {
                var t = path.GetString() == "" ? root.m_Transform : root.m_Transform.Find(path.GetString());
                if (t is null) throw new FormatException("prefab: no object at " + path.GetString());
                var want = v.TryGetProperty("type", out var name) ? FindType(name.GetString()) : type;
                return want == typeof(GameObject) ? t.m_GameObject : t.m_GameObject.GetComponent(want);
            }
            var obj = Activator.CreateInstance(type, true);
            Fill(obj, v, root, false);
            return obj;
        }

        static object ArrayValue(JsonElement v, Type type, GameObject root)
        {
            int n = v.GetArrayLength();
            if (type.IsArray)
            {
                var arr = Array.CreateInstance(type.GetElementType(), n);
                int i = 0;
                foreach (var item in v.EnumerateArray()) arr.SetValue(Value(item, type.GetElementType(), root), i++);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in v.EnumerateArray()) list.Add(Value(item, type.GetGenericArguments()[0], root));
                return list;
            }
            // A vector, quaternion, colour or rect: the constructor that takes that many numbers.
            foreach (var ctor in type.GetConstructors())
            {
                var ps = ctor.GetParameters();
                if (ps.Length != n || !Array.TrueForAll(ps, x => x.ParameterType.IsPrimitive)) continue;
                var args = new object[n];
                int i = 0;
                foreach (var item in v.EnumerateArray()) args[i] = Convert.ChangeType(item.GetDouble(), ps[i++].ParameterType);
                return ctor.Invoke(args);
            }
            throw new FormatException("prefab: " + type.FullName + " is not made from " + n + " numbers");
        }
    }
}
