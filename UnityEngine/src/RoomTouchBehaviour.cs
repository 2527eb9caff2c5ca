/*
 * Forwards drag and pointer-down events from a UI rect to callbacks, giving drag deltas as
 * fractions of the rect's size. A drag that moves more than 10 pixels from where it began no
 * longer counts as a click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class RoomTouchBehaviour : UIBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerDownHandler
{
	public Action<Vector2> OnBeginDragEvent;
	public Action<Vector2> OnDragEvent;
	public Action<PointerEventData> OnDragEvent2;
	public Action<Vector2> OnEndDragEvent;
	public Action OnPointDownEvent;

    private const float cancel_click_dist = 10; // 像素为单位
    private bool _is_drag;
    private RectTransform _rt;
    private Vector2 _start_pos;

	private Vector2 getDeltaValue(PointerEventData eventData)
	{
		if (_rt == null)
			_rt = transform as RectTransform;
		
		var size = _rt.rect.size;
		// The delta is doubled and divided by the rect size: a 50-pixel move across a
		// 200-pixel-wide rect gives 0.5.
		var delta = eventData.delta * 2;
		float x = delta.x / size.x;
		float y = delta.y / size.y;

		return new Vector2(x, y);
	}

	#region IBeginDragHandler implementation
	public void OnBeginDrag(PointerEventData eventData)
	{
        _is_drag = true;
        _start_pos = eventData.position;

		if (OnBeginDragEvent != null)
		{
			OnBeginDragEvent(getDeltaValue(eventData));
		}
	}
	#endregion
	
	#region IDragHandler implementation
	public void OnDrag(PointerEventData eventData)
	{
		var delta = getDeltaValue(eventData);

        if (eventData.eligibleForClick)
        {
            // Squared distance is compared with 10*10 = 100, which avoids a square root.
            if ((eventData.position - _start_pos).sqrMagnitude > cancel_click_dist * cancel_click_dist)
            {
                eventData.eligibleForClick = false;
            }
        }

		if (OnDragEvent != null)
		{
			OnDragEvent(delta);
		}

		if (OnDragEvent2 != null)
		{
			OnDragEvent2(eventData);
		}
	}
	#endregion
	
	#region IEndDragHandler implementation
	public void OnEndDrag(PointerEventData eventData)
	{
        // An end drag with no matching begin drag is ignored.
        if (!_is_drag)
        {
            return;
        }
        _is_drag = false;
		if (OnEndDragEvent != null)
		{
			OnEndDragEvent(getDeltaValue(eventData));
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if (OnPointDownEvent != null)
			OnPointDownEvent();
	}
	#endregion
}
