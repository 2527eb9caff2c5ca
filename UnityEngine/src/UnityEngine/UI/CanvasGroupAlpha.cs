/*
 * PlayEffect either switches the object on or off at once, or sets a target alpha and a speed.
 * Update then moves the CanvasGroup alpha by speed times the unscaled frame time, clamped so it
 * lands exactly on the target. Reaching 0 deactivates the object and puts alpha back to 1, so a
 * later show without a fade is fully opaque.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// Shows or hides its object, at once or by fading the CanvasGroup alpha at speed (alpha per
    /// second); a faded-out object is deactivated at the end.
    /// </summary>
    public class CanvasGroupAlpha : MonoBehaviour
    {
        private CanvasGroup _group;
        private float _target;
        private float _speed;
        private bool _running;

        public void PlayEffect(bool active, bool useFade, float speed)
        {
            _group = gameObject.GetOrCreateComponent<CanvasGroup>();
            _running = false;
            // No fade is wanted, or the object is to be hidden but is already inactive, where its
            // Update would never run to finish a fade.
            if (!useFade || (!active && !gameObject.activeInHierarchy))
            {
                _group.alpha = 1;
                gameObject.SetActive(active);
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                // Fading in from hidden starts at alpha 0; an object that is already visible fades
                // from its current alpha.
                _group.alpha = 0;
                gameObject.SetActive(true);
            }
            _target = active ? 1 : 0;
            _speed = speed;
            _running = true;
        }

        void Update()
        {
            if (!_running)
                return;
            // With speed 2 at 60 frames per second, each step is about 0.033, so a full fade takes
            // 0.5 seconds.
            float step = _speed * Time.unscaledDeltaTime;
            float alpha = _group.alpha;
            alpha = alpha < _target ? System.Math.Min(alpha + step, _target) : System.Math.Max(alpha - step, _target);
            _group.alpha = alpha;
            if (alpha == _target)
            {
                _running = false;
                if (_target == 0)
                {
                    gameObject.SetActive(false);
                    _group.alpha = 1;
                }
            }
        }
    }
}
