using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A group of sprites shown together; alpha fades all of them (every CanvasRenderer at or
    /// below this object).
    /// </summary>
    public class SpriteList : MonoBehaviour
    {
        private float _alpha = 1;

        public float alpha
        {
            get { return _alpha; }
            set
            {
                _alpha = value;
                var renderers = new List<CanvasRenderer>();
                GetComponentsInChildren(renderers);
                foreach (var r in renderers)
                    r.SetAlpha(value);
            }
        }
    }
}
