/*
 * Groups queue themselves through SetDirty into one static list shared by all groups. When the
 * canvases are about to render, RebuildDirty runs Rebuild on each active queued group. Rebuild
 * measures the children that are not FreePos, lets FitSize resize the group, then places each
 * child. Subclasses hook in through methods that Rebuild calls in this order:
 * OnPrepCalculateLayout, PrepLayout, the SetChildAlongAxis calls, then PostLayout.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Places the active children in a row (IsHorz) or a column, in sibling order, from the
    /// top-left corner inside the padding with spacing between them, each at its own size.
    /// m_UseContentSize makes the group take the size of its content (Width 1, Height 2; adding 4
    /// keeps it at least as large as its parent).
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset(0, 0, 0, 0);
        [SerializeField]
        protected float m_Spacing;
        [SerializeField]
        protected UseContentSize m_UseContentSize;

        private static List<HorizontalOrVerticalLayoutGroup> s_DirtyList = new List<HorizontalOrVerticalLayoutGroup>();
        private static readonly Vector2 s_TopLeft = new Vector2(0, 1);

        public RectOffset padding
        {
            get { return m_Padding; }
            set
            {
                m_Padding = value;
                SetDirty();
            }
        }

        public float spacing
        {
            get { return m_Spacing; }
            set
            {
                m_Spacing = value;
                SetDirty();
            }
        }

        public abstract bool IsHorz { get; }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        /// <summary>
        /// Asks for a rebuild at the end of the frame (Canvas.willRenderCanvases).
        /// </summary>
        public void SetDirty()
        {
            state.layoutDirty = true;
            if (!s_DirtyList.Contains(this))
                s_DirtyList.Add(this);
            // Removing before adding keeps at most one RebuildDirty subscription, however many
            // groups call this.
            Canvas.willRenderCanvases -= RebuildDirty;
            Canvas.willRenderCanvases += RebuildDirty;
        }

        /// <summary>
        /// Deeper groups first, so a parent sees the sizes its children just took. Inactive groups
        /// stay dirty until they are enabled again.
        /// </summary>
        private static void RebuildDirty()
        {
            // The handler unsubscribes and the list is cleared before any rebuild, so a group
            // dirtied during the rebuild is queued afresh for a later pass.
            Canvas.willRenderCanvases -= RebuildDirty;
            // Destroyed groups fail the implicit null test and are dropped here.
            var list = s_DirtyList.FindAll(g => g && g.IsActive());
            s_DirtyList.Clear();
            // Depth counts a transform and all its ancestors, so a root object is 1; comparing b
            // minus a puts larger depths first.
            list.Sort((a, b) => Depth(b.transform) - Depth(a.transform));
            foreach (var group in list)
            {
                // Rebuild clears layoutDirty, which lets a group already rebuilt by
                // RebuildSelfLayout(true) after being queued be skipped here.
                if (group.state.IsLayoutDirty)
                    group.Rebuild();
            }
        }

        private static int Depth(Transform t)
        {
            int depth = 0;
            for (; t; t = t.parent)
                depth++;
            return depth;
        }

        /// <summary>
        /// With immediate the layout runs now and the queue is left as it is; otherwise the group
        /// waits for the next RebuildDirty.
        /// </summary>
        public void RebuildSelfLayout(bool immediate)
        {
            if (immediate)
                Rebuild();
            else
                SetDirty();
        }

        private void Rebuild()
        {
            state.layoutDirty = false;
            var rt = transform as RectTransform;
            var list = state.CollectChildrenLayout();
            OnPrepCalculateLayout(0);
            OnPrepCalculateLayout(1);

            // Axis 0 is x and axis 1 is y; main is the stacking axis and cross is the other one.
            int main = IsHorz ? 0 : 1;
            int cross = 1 - main;
            var pad_start = new Vector2(m_Padding.left, m_Padding.top);
            // content starts as the padding on each axis; the measuring loop adds the children's
            // main sizes and the largest cross size.
            var content = new Vector2(m_Padding.left + m_Padding.right, m_Padding.top + m_Padding.bottom);
            float cross_max = 0;
            int count = 0;
            foreach (var child_state in list)
            {
                var child = child_state.rectTransform;
                // Every child, FreePos ones included, is anchored at the group's top-left, and
                // SetChildAlongAxis relies on this.
                if (child.anchorMin != s_TopLeft || child.anchorMax != s_TopLeft)
                {
                    child.anchorMin = s_TopLeft;
                    child.anchorMax = s_TopLeft;
                }
                if (child_state.keepSide == KeepSide.FreePos)
                    continue;
                var size = child.rect.size;
                // Spacing goes before every counted child except the first: padding 5 and 5,
                // widths 100, 50 and 30, and spacing 10 give 5+100+10+50+10+30+5 = 210.
                content[main] += size[main] + (count++ > 0 ? m_Spacing : 0);
                cross_max = Math.Max(cross_max, size[cross]);
            }
            content[cross] += cross_max;
            // FitSize may resize the group here, so the rect read below already has its new size.
            FitSize(rt, content);

            PrepLayout();
            // content[cross] minus cross_max is the cross padding, so inner is the space between
            // the paddings: a height of 100 with top and bottom 5 gives 90.
            float inner = rt.rect.size[cross] - content[cross] + cross_max;
            float pos = pad_start[main];
            for (int i = 0; i < list.Count; i++)
            {
                var child = list[i].rectTransform;
                var keep = list[i].keepSide;
                var size = child.rect.size;
                // FreePos children are set to their current size and are not positioned; they take
                // no main-axis space, but their index still counts in i.
                if (keep == KeepSide.FreePos)
                {
                    SetChildAlongAxis_SizeOnly(i, child, 0, size.x);
                    SetChildAlongAxis_SizeOnly(i, child, 1, size.y);
                    continue;
                }
                float cross_size = keep == KeepSide.FullSize ? inner : size[cross];
                float cross_pos = pad_start[cross];
                // With inner 90 and a child 30 high, Center puts the child at the leading padding
                // + 30 and RightOrBottom at + 60; other sides stay at the leading padding.
                if (keep == KeepSide.Center)
                    cross_pos += (inner - cross_size) / 2;
                else if (keep == KeepSide.RightOrBottom)
                    cross_pos += inner - cross_size;
                SetChildAlongAxis(i, child, main, pos, size[main]);
                SetChildAlongAxis(i, child, cross, cross_pos, cross_size);
                pos += size[main] + m_Spacing;
            }
            PostLayout();
        }

        private void FitSize(RectTransform rt, Vector2 content)
        {
            int mode = (int)m_UseContentSize;
            var parent = rt.parent as RectTransform;
            for (int axis = 0; axis < 2; axis++)
            {
                // Bit 1 sizes the width and bit 2 the height; with mode 5 only the width is set,
                // to the larger of the content width and the parent width.
                if ((mode & (1 << axis)) == 0)
                    continue;
                float size = content[axis];
                // Bit 4 has no effect when the parent is not a RectTransform.
                if ((mode & 4) != 0 && parent)
                    size = Math.Max(size, parent.rect.size[axis]);
                if (rt.rect.size[axis] != size)
                    rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
            }
        }

        /// <summary>
        /// Called for each axis before anything is placed; state.GetChildrenLayout() may be
        /// trimmed here.
        /// </summary>
        protected virtual void OnPrepCalculateLayout(int axis) { }

        protected virtual void PrepLayout() { }

        protected virtual void PostLayout() { }

        /// <summary>
        /// pos is the distance of the child's leading edge from the group's left (axis 0) or top
        /// (axis 1) edge.
        /// </summary>
        protected virtual void SetChildAlongAxis(int index, RectTransform rect, int axis, float pos, float size)
        {
            rect.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
            var p = rect.anchoredPosition;
            // With top-left anchors, x grows rightward and y upward, so the pivot lies at pos +
            // size*pivot.x on x and at -(pos + size*(1-pivot.y)) on y: pos 5, size 40 and pivot
            // 0.5 give 25 and -25.
            p[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1 - rect.pivot.y);
            rect.anchoredPosition = p;
        }

        /// <summary>
        /// Rebuild calls this only for FreePos children, passing their current size.
        /// </summary>
        protected virtual void SetChildAlongAxis_SizeOnly(int index, RectTransform rect, int axis, float size)
        {
            rect.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
    }
}
