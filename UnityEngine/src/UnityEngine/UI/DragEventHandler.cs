/*
 * Turns EventSystem drag callbacks into broadcast events named Down, Drag and EndDrag. Each event
 * carries the pointer data and one DragEventData object, which is created at drag start and then
 * updated with the current position and delta.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
/// <summary>
/// 拖动功能
/// </summary>
[AddComponentMenu("UI/Extend/Drag Event Handler")]
public class DragEventHandler : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    private const float cancel_click_dist = 10; // 超过这个值则取消点击

    private bool _is_drag;
    private DragEventData _drag_data;

    public void OnBeginDrag (PointerEventData eventData) {
        _is_drag = true;
        _drag_data = new DragEventData();
        _drag_data.size = (transform as RectTransform).rect.size;
        _drag_data.start_pos = eventData.position;
        _drag_data.cur_pos = eventData.position;
        _drag_data.delta = Vector2.zero;

        var uied = GetUIEventData();
        uied.pointerEventData = eventData;
        uied.drag_data = _drag_data;
        FireBroadcastEvent("Down", uied);
    }

    public void OnDrag (PointerEventData eventData) {
        // Ignores drag updates that arrive without a begun drag.
        if (!_is_drag) return;

        _drag_data.cur_pos = eventData.position;
        _drag_data.delta = eventData.delta;

        var uied = GetUIEventData();
        uied.pointerEventData = eventData;
        uied.drag_data = _drag_data;

        if (eventData.eligibleForClick) {
            // Squared distances avoid a square root. A move of (6,8) gives 100, which is not over
            // 100, so the click survives; (8,8) gives 128 and cancels it.
            if ((_drag_data.cur_pos - _drag_data.start_pos).sqrMagnitude > (cancel_click_dist * cancel_click_dist)) {
                eventData.eligibleForClick = false;
            }
        }

        FireBroadcastEvent("Drag", uied);
    }

    public void OnEndDrag (PointerEventData eventData) {
        if (!_is_drag) return;
        _is_drag = false;

        _drag_data.cur_pos = eventData.position;
        _drag_data.delta = eventData.delta;

        var uied = GetUIEventData();
        uied.pointerEventData = eventData;
        uied.drag_data = _drag_data;
        FireBroadcastEvent("EndDrag", uied);
    }
}

} // end namespace
