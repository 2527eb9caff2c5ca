// Stand-in for Unity's Transform, hierarchy half (parent, children, sibling order, Find by path); the
// spatial half is in Transform.cs. Leaves out root ordering of the scene (a root's sibling index is 0).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount { get => m_Children.Count; }
        public Transform GetChild(int index) => m_Children[index];

        /// <summary>Appends this as the last child; activation changes send OnEnable/OnDisable (and Awake).</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(m_Parent, parent)) return;
            var pos = worldPositionStays ? position : default;
            var rot = worldPositionStays ? rotation : default;
            Detach();
            if (parent is not null) Link(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            m_GameObject.RefreshTree();
        }

        /// <summary>The child at a path of names, "a/b"; inactive children too.</summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (t is null) return null;
            }
            return t;
        }

        public int GetSiblingIndex() => m_Parent is null ? 0 : m_Parent.m_Children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (m_Parent is null) return;
            var list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        internal void Link(Transform parent)
        {
            m_Parent = parent;
            parent.m_Children.Add(this);
        }

        internal void Detach()
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = null;
        }

        /// <summary>Puts another transform (a RectTransform) in this one's place, in the object and the tree.</summary>
        internal void ReplaceWith(Transform t)
        {
            var go = m_GameObject;
            t.m_GameObject = go;
            go.m_Components[go.m_Components.IndexOf(this)] = t;
            go.m_Transform = t;
            if (m_Parent is not null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
                t.m_Parent = m_Parent;
            }
            foreach (var c in m_Children)
            {
                c.m_Parent = t;
                t.m_Children.Add(c);
            }
            m_Destroyed = true;
        }
    }
}
