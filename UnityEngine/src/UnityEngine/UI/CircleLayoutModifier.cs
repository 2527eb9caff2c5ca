/*
 * Places the items of a damp layout group on a circular arc around m_Center. CalculateParams turns
 * the view's start and end points into angles around the center and takes the radius from this
 * rect's center. LayoutItem then interpolates the angle by each item's rate.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
/// <summary>
/// 弧度布局控件
/// </summary>
[AddComponentMenu("Layout/Effects/Circle Layout Modifier")]
[ExecuteInEditMode]
public class CircleLayoutModifier : DampHorizontalOrVerticalLayoutModifier {
    [SerializeField] private bool m_ControlHorz = true; // 控制水平方向
    [SerializeField] private bool m_ControlVert = true; // 控制垂直方向
    [SerializeField] private Transform m_Center; // 圆心节点
    [SerializeField] private bool m_LookAtCenter; // 始终看向圆心特性

    private Vector3 _center;
    private float _angle1, _angle2, _radius; // 和坐标轴x的偏移角度

    // 计算显示数据
    private void CalculateParams () {
        _center = _self_t.worldToLocalMatrix.MultiplyPoint3x4(m_Center.position);

        var va = _pos_a - _center;
        _angle1 = Mathf.Atan2(va.y, va.x);

        var vb = _pos_b - _center;
        _angle2 = Mathf.Atan2(vb.y, vb.x);

        // Example: a vertical list with the center on its right gives angles near 0.9π (top) and
        // -0.9π (bottom). Adding 2π makes the end 1.1π, so rate 0.5 lands at π, left of the
        // center.
        if (!_is_horz && _center.x > 0 && _angle2 < _angle1) {
            _angle2 += Mathf.PI * 2;
        }

        var vc = _self_t.rect.center;
        if (_is_horz) {
            _radius = Mathf.Abs(vc.y - _center.y);
        }
        else {
            _radius = Mathf.Abs(vc.x - _center.x);
        }
    }

    protected override bool PrepLayout () {
        if (m_Center == null) {
            return false;
        }

        CalculateParams();
        return true;
    }

    protected override void LayoutItem (LayoutItemData item, float rate) {
        // Limits how far along the arc items lying outside the view are carried.
        rate = Mathf.Clamp(rate, -1, 2);
        float angle = _angle1 + (_angle2 - _angle1) * rate;
        if (m_ControlHorz) {
            item.target_pos.x = Mathf.Cos(angle) * _radius + _center.x;
        }
        if (m_ControlVert) {
            item.target_pos.y = Mathf.Sin(angle) * _radius + _center.y;
        }
        if (m_LookAtCenter) {
            var v1 = (Vector2)_center - item.target_pos;
            angle = Mathf.Atan2(v1.y, v1.x) * Mathf.Rad2Deg;
            item.target_rotate = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}

} // end namespace
