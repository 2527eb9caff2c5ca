/*
 * Base for components that reshape the targets of a damp layout group according to where each item
 * sits in a ScrollRect's viewport. When the group calls ModifyLayout, CalculateParams measures the
 * viewport in this rect's local space and sets start and end coordinates along the layout axis.
 * Each item's target position is then mapped to a rate and handed to the subclass's LayoutItem.
 * Scrolling calls the group's ReApplyModifier, so the targets follow the view.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
/// <summary>
/// 阻力布局修改器
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform), typeof(DampHorizontalOrVerticalLayoutGroup))]
public abstract class DampHorizontalOrVerticalLayoutModifier : UIBehaviour, ILayoutModifier {
    [SerializeField] protected ScrollRect m_ScrollRect; // 手动指定ScrollRect控件

    protected bool _is_horz;
    protected RectTransform _self_t;
    protected RectTransform _view_t;
    protected Bounds _view_b;
    protected float _a, _b, _range; // _a表示水平方向最小坐标，_b表示最大坐标，垂直方向则以远点偏移计算
    protected Vector3 _pos_a, _pos_b; // _pos_a表示等价_a, _pos_b表示等价_b

    private DampHorizontalOrVerticalLayoutGroup m_LayoutGroup;
    protected DampHorizontalOrVerticalLayoutGroup layoutGroup {
        get {
            if (m_LayoutGroup == null) {
                // Cached after the first lookup.
                m_LayoutGroup = GetComponent<DampHorizontalOrVerticalLayoutGroup>();
            }
            return m_LayoutGroup;
        }
    }

    protected override void OnEnable () {
        base.OnEnable();
        if (m_ScrollRect != null) {
            m_ScrollRect.onValueChanged.AddListener(OnScroll);
        }
        // Marking the group dirty on enable and on disable makes it lay out again with or without
        // this modifier.
        layoutGroup.SetDirty();
    }

    protected override void OnDisable () {
        layoutGroup.SetDirty();
        if (m_ScrollRect != null) {
            m_ScrollRect.onValueChanged.RemoveListener(OnScroll);
        }
        base.OnDisable();
    }

    private void OnScroll (Vector2 value) {
        layoutGroup.ReApplyModifier();
    }

    protected abstract void LayoutItem (LayoutItemData item, float rate); // 排列特定元素

    // 计算显示数据
    private void CalculateParams () {
        _is_horz = layoutGroup.IsHorz;
        _self_t = transform as RectTransform;
        _view_t = m_ScrollRect.viewRect;
        _view_b = ugui_ext.CalculateRelativeRectTransformBounds(_self_t, _view_t);
        if (_is_horz) {
            _a = _view_b.min.x;
            _b = _view_b.max.x;
            _range = _b - _a;

            float y = _view_b.center.y;
            _pos_a.Set(_a, y, 0);
            _pos_b.Set(_b, y, 0);
        }
        else {
            // 竖向则执行"坐标负值值变大(坐标值变小)"
            _a = _view_b.max.y;
            _b = _view_b.min.y;
            _range = _a - _b;

            float x = _view_b.center.x;
            _pos_a.Set(x, _a, 0);
            _pos_b.Set(x, _b, 0);
        }
    }

    // 得到元素所在的区间比例[0,1]
    private float CalculateRate (Vector3 pos) {
        if (_is_horz) {
            // Example: a view from x -100 to 300 gives range 400, so an item at x 100 gets 0.5.
            // Items outside the view get values below 0 or above 1.
            return (pos.x - _a) / _range;
        }
        return (_a - pos.y) / _range;
    }

    // 重新定位元素节点
    public void ModifyLayout (List<LayoutItemData> list) {
        if (m_ScrollRect == null) return;
        if (list.Count == 0) return;

        // 获取数据
        CalculateParams();
        // A view with zero width or height would divide by zero in CalculateRate.
        if (_range <= 0) return;
        if (!PrepLayout()) return;

        // 修正所有控件
        for (int i = 0; i < list.Count; i++) {
            var v = list[i];
            // Already holds the group's layout position plus any change made by earlier modifiers.
            var pos = v.target_pos;
            float rate = CalculateRate(pos);
            LayoutItem(v, rate);
        }
    }

    protected virtual bool PrepLayout () { return true; } // LayoutGroup变化时的准备工作
}

} // end namespace
