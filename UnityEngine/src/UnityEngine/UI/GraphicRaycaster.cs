using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Hits the graphics under its canvas whose rect holds the pointer. By raycastType: Never
    /// never hits, Always hits even when not visible, Default hits only a visible graphic (active,
    /// enabled, colour alpha above 0). Nothing hits while the canvas is disabled.
    /// </summary>
    public class GraphicRaycaster : BaseRaycaster
    {
        private int m_Priority = int.MaxValue;
        private readonly List<Graphic> _graphics = new List<Graphic>();

        /// <summary>
        /// Lower numbers are asked first; UIChain sets 1 on the top panel.
        /// </summary>
        public override int priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        public override Camera eventCamera
        {
            get
            {
                var canvas = GetComponent<Canvas>();
                return canvas != null ? canvas.worldCamera : null;
            }
        }

        /// <summary>
        /// The depth of a result is the graphic's place in drawing order, so a higher depth lies on
        /// top.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.enabled)
            {
                return;
            }
            var cam = canvas.worldCamera;
            gameObject.GetComponentsInChildren(false, _graphics);
            for (int i = 0; i < _graphics.Count; i++)
            {
                var g = _graphics[i];
                if (Hits(g, eventData.position, cam))
                {
                    var result = new RaycastResult();
                    result.gameObject = g.gameObject;
                    result.module = this;
                    result.depth = i;
                    resultAppendList.Add(result);
                }
            }
            _graphics.Clear();
        }

        static bool Hits(Graphic g, Vector2 pos, Camera cam)
        {
            if (g.raycastType == RaycastType.Never || !g.IsActive())
            {
                return false;
            }
            if (g.raycastType == RaycastType.Default && g.color.a <= 0f)
            {
                return false;
            }
            var rt = g.rectTransform;
            Vector2 local;
            return RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, pos, cam, out local)
                && rt.rect.Contains(local);
        }
    }
}
