using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
/// <summary>
/// 曲线布局修改器
/// </summary>
[AddComponentMenu("Layout/Effects/Curve Layout Modifier")]
[ExecuteInEditMode]
public class CurveLayoutModifier : DampHorizontalOrVerticalLayoutModifier {
    [SerializeField] private float m_PosAmount; // 横(竖)向偏移量
    [SerializeField] private AnimationCurve m_PosCurve; // 横(竖)向曲线
    [SerializeField] private float m_ScaleAmount; // 大小变换总量
    [SerializeField] private AnimationCurve m_ScaleCurve; // 大小变换曲线

    // 控制元素
    protected override void LayoutItem (LayoutItemData item, float rate) {
        if (m_PosAmount != 0) {
            float pos_off = Misc.EvaluateEx(m_PosCurve, rate, true);
            int axis = _is_horz ? 0 : 1;
            // The curve result is added to the target on the layout axis.
            item.target_pos[axis] += pos_off * m_PosAmount;
        }

        if (m_ScaleAmount > 0) {
            float scale_amount = Misc.EvaluateEx(m_ScaleCurve, rate, false);
            // The curve value times the amount is added to 1, so 0.2 with amount 1 gives a scale
            // of 1.2.
            item.target_scale = Vector3.one * (1 + scale_amount * m_ScaleAmount);
        }
    }
}

} // end namespace
