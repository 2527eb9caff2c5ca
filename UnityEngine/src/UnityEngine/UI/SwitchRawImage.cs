/*
 * Cross-fades a RawImage from its current texture to a new one. The first switch creates a
 * stretched child RawImage of the same type. Each switch copies the old texture onto the child and
 * gives the new texture to this image. Update then fades this object's CanvasRenderer alpha from 0
 * to 1, and the child's from 1 to 0, over m_switchTime seconds. When the fade ends, it disables
 * itself and hides the child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Animation/Switch Raw Image")]
    public class SwitchRawImage : UIBehaviour {
        /// <summary>
        /// This object's image, found as the type T passed to the first switch.
        /// </summary>
        private RawImage m_fatherimage = null;
        private RawImage m_childImage = null;
        /// <summary>
        /// Created once, by the first switch, and reused by every later one.
        /// </summary>
        private GameObject m_child = null;

        /// <summary>
        /// Read on the clock chosen by m_useRealtime, so UseRealtime should change only between
        /// fades.
        /// </summary>
        private float m_starttime;
        [SerializeField]
        private float m_switchTime = 1.0f;
        private bool m_useRealtime = true; // Should effects be framerate independent?

        public float SwitchTime
        {
            get { return m_switchTime; }
            set { m_switchTime = value; }
        }

        /// Should the effect animate independently of time scale?
        public bool UseRealtime
        {
            get { return m_useRealtime; }
            set { m_useRealtime = value; }
        }

        protected override void Start()
        {
            // Update waits for the first switch, which makes the child and enables this again.
            if (m_child == null)
                enabled = false;
        }

        void Update()
        {
            var delta = (m_useRealtime ? Time.realtimeSinceStartup : Time.time) - m_starttime;
            // e.g. with m_switchTime 1 and 0.25 s elapsed, rate is 0.25, so this image draws at
            // 0.25 alpha and the child at 0.75.
            var rate = Mathf.Clamp01(delta / m_switchTime);
            var alpha = Mathf.Lerp(0f, 1f, rate);
            GetComponent<CanvasRenderer>().SetAlpha(alpha);
            m_child.GetComponent<CanvasRenderer>().SetAlpha(1f-alpha);
            // Once the fade completes, Update stops running and the child holding the old texture
            // is hidden.
            if (rate >= 1.0f)
            {
                enabled = false;
                m_child.SetActive(false);
            }

        }

        /// <summary>
        /// Each field is filled only while null, so the T of later calls does not replace the image
        /// or child found or created the first time.
        /// </summary>
        private void initElement<T>() where T : RawImage
        {
            if (m_fatherimage == null)
                m_fatherimage = GetComponent<T>();
            if (m_child == null)
            {
                m_child = createChildNode<T>();
                m_child.SetActive(false);
            }
            if (m_childImage == null)
                m_childImage = m_child.GetComponent<T>();
        }

        private void playEffectBegin()
        {
            // The start time is taken before the child is shown and the alphas are set, and
            // enabling the component last starts the fade in Update.
            m_starttime = m_useRealtime ? Time.realtimeSinceStartup : Time.time;
            m_child.SetActive(true);
            GetComponent<CanvasRenderer>().SetAlpha(0f);
            m_child.GetComponent<CanvasRenderer>().SetAlpha(1f);
            enabled = true;
        }

        /// <summary>
        /// 更换贴图
        /// </summary>
        public void SwitchTexture<T>(Texture destTexture) where T : RawImage{
            initElement<T>();
            // The old texture moves to the child before this image takes the new one; reversing
            // the order would lose it.
            m_childImage.texture = m_fatherimage.texture;
            m_fatherimage.texture = destTexture;
            playEffectBegin();
        }
        /// <summary>
        /// 更换动态贴图
        /// </summary>
        public void SwitchTexture<T>(IDynTexture destTexture) where T : RawImage
        {
            initElement<T>();
            // Same order as the Texture overload, applied to DynTexture.
            m_childImage.DynTexture = m_fatherimage.DynTexture;
            m_fatherimage.DynTexture = destTexture;
            playEffectBegin();
        }

        /// <summary>
        /// 创建子节点
        /// </summary>
        private GameObject createChildNode<T>() where T : RawImage{
            RectTransform fatherRectTransform = GetComponent<RectTransform>();
            GameObject child = new GameObject("childimage");
            child.SetActive(false);
            // Parenting with worldPositionStays false keeps the child's local values, which the
            // anchor setup below then overrides.
            child.transform.SetParent(fatherRectTransform, false);

            // Adding a Graphic gives the object a RectTransform, which the next line relies on.
            child.AddComponent<T>();
            RectTransform rect = child.GetComponent<RectTransform>();

            // Full-stretch anchors with zero offsets make the child exactly cover this object's
            // rect.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
            return child;
        }
    }
}
