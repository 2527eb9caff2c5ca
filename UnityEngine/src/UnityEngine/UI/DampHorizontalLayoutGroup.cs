/*
 * Lets a horizontal or vertical layout group animate its children instead of placing them at once.
 * Layout results are stored per child in LayoutItemDataEx records by SetChildAlongAxis. PostLayout
 * turns them into targets and passes them to every enabled ILayoutModifier on the same GameObject,
 * then either applies them directly or lets LateUpdate smooth-damp each child toward them.
 * HideItem moves a child into a dead list that layout skips; it animates toward the hide effect
 * and is deactivated or destroyed once it settles. onStop fires when all motion has stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
/// <summary>
/// 阻力横向排序控件
/// </summary>
[AddComponentMenu("Layout/extend/Damp Horizontal Layout Group")]
[ExecuteInEditMode]
public class DampHorizontalLayoutGroup : DampHorizontalOrVerticalLayoutGroup {
    public override bool IsHorz {
        get { return true; }
    }
}

/// <summary>
/// 阻力排序控件基类
/// </summary>
public abstract class DampHorizontalOrVerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
    // 元素位置数据
    private class LayoutItemDataEx : LayoutItemData {
        /// <summary>
        /// Position of this child in the current layout pass. PrepLayout sets it to -1 first, so a
        /// record still at -1 afterwards is dropped. Sorting by it makes m_ItemList[i] the record
        /// of the i-th laid-out child.
        /// </summary>
        public int index;
        public RectTransform rect;
        public Vector2 layout_inset; // 布局(LayoutGroup)计算得到的位置
        public Vector2 layout_size; // 布局(LayoutGroup)计算得到的尺寸
        /// <summary>
        /// Plain layout position before any modifier runs; GetLayoutPosError measures against it.
        /// </summary>
        public Vector2 layout_pos; // 布局计算得到的位置
        /// <summary>
        /// Velocity state that SmoothDamp reads and updates between frames, one per child so each
        /// eases on its own.
        /// </summary>
        public Vector2 speed_pos;
        public Vector3 speed_scale;
        /// <summary>
        /// Set when PrepLayout creates the record; PostLayout clears it after placing the child at
        /// the show effect start.
        /// </summary>
        public bool is_new; // 是布局组创建后添加的
        public bool need_destroy; // 是否是删除
    }

    // 显示隐藏时的动画数据
    [Serializable] public struct ShowHideEffectData {
        public bool enabled;
        /// <summary>
        /// Added to the layout target, so the show effect starts at target plus offset and the hide
        /// effect ends there.
        /// </summary>
        public Vector2 offset;
        /// <summary>
        /// Used as the absolute scale rather than a factor; being a Vector2, its z becomes 0.
        /// </summary>
        public Vector2 scale;
    }

    [SerializeField] private ShowHideEffectData m_ShowEffectData = default(ShowHideEffectData); // 显示时的动画数据
    [SerializeField] private ShowHideEffectData m_HideEffectData = default(ShowHideEffectData); // 删除时的动画数据
    /// <summary>
    /// Smooth time passed to SmoothDamp; zero or less turns animation off and PostLayout snaps.
    /// </summary>
    [SerializeField] private float m_Elasticity = 0.1f; // 动画参数

    /// <summary>
    /// Set by PostLayout when animation is needed, and kept true by LateUpdate while any child
    /// still moves.
    /// </summary>
    private bool m_IsRuning;
    private bool m_InitEnable;
    private List<LayoutItemData> m_ItemList = new List<LayoutItemData>();
    /// <summary>
    /// Records of hidden children still animating out. They are excluded from layout until
    /// LateUpdate deactivates or destroys them.
    /// </summary>
    private List<LayoutItemData> m_DeadList = new List<LayoutItemData>();

    [SerializeField] private UnityEvent m_onStop = new UnityEvent(); // 动画播放完成事件
    public UnityEvent onStop { get { return m_onStop; } set { m_onStop = value; } }

    public float elasticity { get { return m_Elasticity; } set { m_Elasticity = value; } }

    protected override void OnEnable () {
        m_InitEnable = true; // 刷新第一帧使用立即刷新
        base.OnEnable();
    }

    /// <summary>
    /// 控件子元素显示
    /// </summary>
    public void ShowItem (GameObject item_go) {
        var rt = item_go.GetComponent<RectTransform>();
        var del = FindItem(m_DeadList, rt); // 控件在销毁列表中,则取消销毁
        if (del != null) {
            m_DeadList.Remove(del);
        }
        // The child becomes active and the group is laid out again. PrepLayout then gives it a
        // fresh record marked new, so the show effect plays.
        item_go.SetActive(true);
        SetDirty();
    }

    /// <summary>
    /// 控件子元素隐藏
    /// </summary>
    public void HideItem (GameObject item_go, bool destroy) {
        var rt = item_go.GetComponent<RectTransform>();
        var dead_item = FindItem(m_DeadList, rt);
        // 控件在销毁列表中, 则修正销毁模式
        if (dead_item != null) {
            dead_item.need_destroy = destroy;
            return;
        }

        var item = FindItem(m_ItemList, rt);
        // 控件在排序控件子物体中，则播放特效，加入销毁队列
        if (item != null) {
            // Removing the record and marking the group dirty lets the remaining children close
            // the gap while this one animates away.
            m_ItemList.Remove(item);
            m_DeadList.Add(item);
            if (m_HideEffectData.enabled) {
                // The hide offset is added to the last target. PostLayout only updates m_ItemList,
                // so this target stays fixed until the item finishes.
                item.target_pos = item.target_pos + m_HideEffectData.offset;
                item.target_scale = m_HideEffectData.scale;
            }
            item.need_destroy = destroy;
            SetDirty();
            return;
        }

        // 不在排序控件中的，直接进行隐藏或销毁
        DeadItem(rt, destroy);
    }

    public void HideItem (GameObject item_go) {
        HideItem(item_go, false);
    }

    private void DeadItem (RectTransform rt, bool destroy) {
        // A destroyed child compares false here, so records whose object is gone are only dropped.
        if (!rt) return;

        if (destroy) {
            Misc.Destroy(rt.gameObject);
        }
        else {
            rt.gameObject.SetActive(false);
        }
    }

    private void LateUpdate () {
        if (!m_IsRuning) return;
        // Cleared first and set again by any item still moving, so motion stops on the first frame
        // in which nothing moves.
        m_IsRuning = false;

        // Unscaled time keeps the animation running when Time.timeScale is zero or changed.
        float delta_time = Time.unscaledDeltaTime;
        for (int i = 0; i < m_ItemList.Count; i++) {
            var item = m_ItemList[i] as LayoutItemDataEx;
            if (UpdateItem(item, delta_time)) {
                m_IsRuning = true;
            }
        }

        for (int i = 0; i < m_DeadList.Count; i++) {
            var item = m_DeadList[i] as LayoutItemDataEx;
            bool isrunning = UpdateItem(item, delta_time);
            if (isrunning) {
                m_IsRuning = true;
            }
            else {
                // A hidden child that has settled is deactivated or destroyed as requested. i--
                // keeps the loop on the next record after the removal.
                DeadItem(item.rect, item.need_destroy);
                m_DeadList.Remove(item);
                i--;
            }
        }

        // onStop fires once per animation, because the next LateUpdate returns at the top until
        // PostLayout starts motion again.
        if (!m_IsRuning) {
            m_onStop.Invoke();
        }
    }

    private bool UpdateItem (LayoutItemDataEx item, float deltaTime) {
        // A record whose object is gone reports no motion, which ends it if it is in the dead
        // list.
        if (item.rect == null) return false;

        bool isrunning = false;

        // 设置位置
        Vector2 pos = item.rect.anchoredPosition;
        // Within 1 unit (squared distance 1) the position is left as is and counts as settled.
        if ((pos - item.target_pos).sqrMagnitude > 1) {
            isrunning = true;
            pos = Vector2.SmoothDamp(pos, item.target_pos, ref item.speed_pos, m_Elasticity, float.PositiveInfinity, deltaTime);
            item.rect.anchoredPosition = pos;
        }

        // 设置大小
        Vector3 scale = item.rect.localScale;
        // Scale counts as settled within a squared distance of 0.001, about 0.032 in distance.
        if ((scale - item.target_scale).sqrMagnitude > 0.001f) {
            isrunning = true;
            scale = Vector3.SmoothDamp(scale, item.target_scale, ref item.speed_scale, m_Elasticity, float.PositiveInfinity, deltaTime);
            item.rect.localScale = scale;
        }

        // 设置角度
        if (item.target_rotate != null) {
            // Rotation is not damped: it is applied at once and cleared, so it is set only once
            // per layout.
            item.rect.localRotation = item.target_rotate.Value;
            item.target_rotate = null;
        }

        return isrunning;
    }

    public Vector2 GetLayoutPosError (RectTransform rt) {
        var item = FindItem(m_ItemList, rt);
        // Zero for a child that has no record; otherwise how far the current position is from the
        // unmodified layout position.
        return item == null ? Vector2.zero : (item.layout_pos - rt.anchoredPosition);
    }

    /// <summary>
    /// Linear search by RectTransform; returns null when the child is not in the list.
    /// </summary>
    private static LayoutItemDataEx FindItem (List<LayoutItemData> list, RectTransform child) {
        for (int i = 0, imax = list.Count; i < imax; i++) {
            var item = list[i] as LayoutItemDataEx;
            if (item.rect == child) return item;
        }
        return null;
    }

    private static int CompareItem (LayoutItemData item1, LayoutItemData item2) {
        // Indices are small and non-negative after PrepLayout, so the subtraction sorts in
        // ascending order.
        return (item1 as LayoutItemDataEx).index - (item2 as LayoutItemDataEx).index;
    }

    /// <summary>
    /// Logs each tracked record's layout data together with its current and target position and
    /// scale.
    /// </summary>
    private void DumpItems (string title) {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendFormat("Dump Items, {0}, count:{1}\n", title, m_ItemList.Count);
        foreach (LayoutItemDataEx v in m_ItemList) {
            sb.AppendFormat("  index:{0}", v.index);
            sb.AppendFormat(", layout_inset:{0}, layout_size:{1}", v.layout_inset, v.layout_size);
            sb.AppendFormat(", cus_pos:{0}, target_pos:{1}", v.rect.anchoredPosition, v.target_pos);
            sb.AppendFormat(", cur_scale:{0}, target_scale:{1}\n", v.rect.localScale, v.target_scale);
        }
        Log.LogInfo(sb.ToString());
    }

    protected override void OnPrepCalculateLayout (int axis) {
        // 第一次进入的时候过滤所有销毁的节点
        if (axis == 0) {
            // Dead children are removed from the list the layout uses, so they take no space and
            // the others close up. i-- makes up for the removal.
            var list = state.GetChildrenLayout();
            for (int i = 0; i < list.Count; i++) {
                var v = list[i];
                var item = FindItem(m_DeadList, v.rectTransform);
                if (item != null) {
                    list.Remove(v);
                    i--;
                }
            }
        }
    }

    protected override void PrepLayout () {
        // 重置所有数据
        for (int i = 0, imax = m_ItemList.Count; i < imax; i++) {
            var item = m_ItemList[i] as LayoutItemDataEx;
            // Any record not reassigned below belongs to a child that is no longer in the layout.
            item.index = -1;
        }

        // 记录布局计算是的数据,重用已有的数据或新增元素
        var list = state.GetChildrenLayout();
        for (int i = 0, imax = list.Count; i < imax; i++) {
            var v = list[i];
            var item = FindItem(m_ItemList, v.rectTransform);
            if (item == null) {
                item = new LayoutItemDataEx();
                item.rect = v.rectTransform;
                item.is_new = true;
                m_ItemList.Add(item);

                // A child that appears in the layout again must not stay in the dead list, or
                // LateUpdate would hide it.
                var dead_item = FindItem(m_DeadList, v.rectTransform);
                if (dead_item != null) {
                    m_DeadList.Remove(dead_item);
                }
            }
            item.layout_inset = ugui_ext.GetInset(v.rectTransform);
            item.layout_size = ugui_ext.GetSize(v.rectTransform);
            // SetChildAlongAxis finds records by position in m_ItemList, and the sort below makes
            // that position equal to this index.
            item.index = i;
        }

        // 删除无用数据
        for (int i = 0; i < m_ItemList.Count; i++) {
            var item = m_ItemList[i] as LayoutItemDataEx;
            if (item.index == -1) {
                m_ItemList.Remove(item);
                i--;
            }
        }

        m_ItemList.Sort(CompareItem);
    }

    protected override void PostLayout () {
        for (int i = 0, imax = m_ItemList.Count; i < imax; i++) {
            var item = m_ItemList[i] as LayoutItemDataEx;
            // Targets are reset from the stored layout on every pass, so modifiers always start
            // from the plain layout rather than from their own earlier output.
            item.target_pos = item.layout_pos = ugui_ext.GetPosByInset(item.rect, item.layout_inset);
            item.target_scale = Vector3.one;
            item.target_rotate = Quaternion.identity;

            // 布局元素改变,则播放
            if (item.is_new) {
                item.is_new = false;
                if (m_ShowEffectData.enabled) {
                    // A new child is moved to the show effect start now, so the damping animates
                    // it into place.
                    item.rect.anchoredPosition = item.target_pos + m_ShowEffectData.offset;
                    item.rect.localScale = m_ShowEffectData.scale;
                }
            }

            // Size is applied at once; only position, scale and rotation are animated.
            ugui_ext.SetSize(item.rect, item.layout_size);
        }

        // 调用子LayoutModify
        var list = ComponentListPool.Get();
        // Each enabled modifier on this GameObject edits the same target list in turn, so later
        // ones see earlier changes.
        GetComponents(typeof(ILayoutModifier), list);
        foreach (MonoBehaviour mono in list) {
            if (!mono.enabled) continue;
            (mono as ILayoutModifier).ModifyLayout(m_ItemList);
        }
        ComponentListPool.Release(list);

        // 播放动画
        if (m_Elasticity <= 0 || !Application.isPlaying || m_InitEnable) {
            // Snapping happens when animation is off, in edit mode, or on the first layout after
            // OnEnable. The flag is cleared so later passes animate.
            m_InitEnable = false;
            foreach (LayoutItemDataEx v in m_ItemList) {
                v.rect.anchoredPosition = v.target_pos;
                v.rect.localScale = v.target_scale;
                if (v.target_rotate != null) {
                    v.rect.localRotation = v.target_rotate.Value;
                    v.target_rotate = null;
                }
            }
            // Without animation the hidden items end at once.
            foreach (LayoutItemDataEx v in m_DeadList) {
                DeadItem(v.rect, v.need_destroy);
            }
            m_DeadList.Clear();
        }
        else {
            // LateUpdate takes over and damps each child toward its target.
            m_IsRuning = true;
        }
    }

    protected override void SetChildAlongAxis (int index, RectTransform rect, int axis, float pos, float size) {
        // Relies on PrepLayout having sorted m_ItemList so that index i is the record of child i.
        // The values are only stored here and applied in PostLayout.
        var item = m_ItemList[index] as LayoutItemDataEx;
        item.layout_inset[axis] = pos;
        item.layout_size[axis] = size;
    }

    protected override void SetChildAlongAxis_SizeOnly (int index, RectTransform rect, int axis, float size) {
        var item = m_ItemList[index] as LayoutItemDataEx;
        // Only the size on this axis is stored; the inset keeps its earlier value.
        item.layout_size[axis] = size;
    }

    /// <summary>
    /// 其他组件对控件修改之后,需要调用本接口刷新布局控件子元素的位置
    /// </summary>
    public void ReApplyModifier () {
        // When a full layout is pending, it will run PostLayout itself. Otherwise targets are
        // rebuilt from the stored layout data without a new layout pass.
        if (state.IsLayoutDirty) return;
        PostLayout();
    }
}

} // end namespace
