/*
 * Turns pointer down and up events into broadcast events named "Down" and "Up". Each one carries
 * the raw PointerEventData inside the UIEventData returned by GetUIEventData.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extend/Pointer Event Handler")]
    public class PointerEventHandler : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {

        public void OnPointerDown(PointerEventData eventData)
        {
            UIEventData uieventdata = GetUIEventData();
            uieventdata.pointerEventData = eventData;
            FireBroadcastEvent("Down", uieventdata);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            UIEventData uieventdata = GetUIEventData();
            uieventdata.pointerEventData = eventData;
            FireBroadcastEvent("Up", uieventdata);
        }

    }
}
