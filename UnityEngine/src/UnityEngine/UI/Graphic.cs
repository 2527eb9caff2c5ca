using System.Collections;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the drawn UI elements. Changes mark the mesh or the material dirty; both are rebuilt
    /// once, when the canvases are about to render. The mesh comes from OnFillVBO and then passes
    /// through the IVertexModifier components by their order; the material passes through the
    /// IMaterialModifier components.
    /// </summary>
    [RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private Material m_Material;
        [SerializeField]
        private RaycastType m_RaycastType = RaycastType.Default;

        private static Material s_DefaultMaterial;
        private CanvasRenderer m_CanvasRender;
        private bool m_VertsDirty = true;
        private bool m_MaterialDirty = true;
        private int m_FadeId;
        private readonly VertexBuff m_Vbo = new VertexBuff();

        /// <summary>
        /// The vertices and material of the last rebuild: nothing is drawn, so they are kept here.
        /// </summary>
        public VertexBuff vertices
        {
            get { return m_Vbo; }
        }
        public Material materialForRendering { get; private set; }

        public Color color
        {
            get { return m_Color; }
            set
            {
                if (SetPropertyUtility.SetColor(ref m_Color, value))
                    SetVerticesDirty();
            }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                if (m_CanvasRender == null)
                    m_CanvasRender = GetComponent<CanvasRenderer>();
                return m_CanvasRender;
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Without a material of its own the graphic uses the shared default one.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Material != null)
                    return m_Material;
                if (s_DefaultMaterial == null)
                    s_DefaultMaterial = new Material { name = "Default UI Material" };
                return s_DefaultMaterial;
            }
            set
            {
                if (m_Material == value)
                    return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public RaycastType raycastType
        {
            get { return m_RaycastType; }
            set { m_RaycastType = value; }
        }

        public void SetVerticesDirty()
        {
            m_VertsDirty = true;
        }

        public void SetMaterialDirty()
        {
            m_MaterialDirty = true;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Canvas.willRenderCanvases += Rebuild;
            SetVerticesDirty();
            SetMaterialDirty();
        }

        protected override void OnDisable()
        {
            Canvas.willRenderCanvases -= Rebuild;
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetVerticesDirty();
        }

        private void Rebuild()
        {
            if (m_VertsDirty)
            {
                m_VertsDirty = false;
                m_Vbo.Clear();
                OnFillVBO(m_Vbo);
                // OrderBy keeps the component order among modifiers of equal order.
                foreach (var modifier in GetComponents<IVertexModifier>().OrderBy(m => m.order))
                    modifier.ModifyVertices(m_Vbo);
            }
            if (m_MaterialDirty)
            {
                m_MaterialDirty = false;
                var mat = material;
                foreach (var modifier in GetComponents<IMaterialModifier>())
                    mat = modifier.GetModifiedMaterial(mat);
                materialForRendering = mat;
            }
        }

        /// <summary>
        /// One quad over the rect in the graphic's colour, corners in the order bottom-left,
        /// top-left, top-right, bottom-right.
        /// </summary>
        protected virtual void OnFillVBO(VertexBuff vbo)
        {
            AddQuad(vbo, rectTransform.rect, new Rect(0, 0, 1, 1));
        }

        protected void AddQuad(VertexBuff vbo, Rect rc, Rect uv)
        {
            UIVertex vertex = UIVertex.simpleVert;
            vertex.color = color;
            float[] xs = { 0, 0, 1, 1 };
            float[] ys = { 0, 1, 1, 0 };
            for (int i = 0; i < 4; ++i)
            {
                vertex.position = new Vector3(rc.xMin + rc.width * xs[i], rc.yMin + rc.height * ys[i], 0);
                vertex.uv0 = new Vector2(uv.xMin + uv.width * xs[i], uv.yMin + uv.height * ys[i]);
                vbo.Add(ref vertex);
            }
        }

        /// <summary>
        /// Moves the renderer's alpha from where it is to alpha over duration seconds, one step
        /// per frame; a new call takes over from a running fade. An inactive graphic or a zero
        /// duration jumps to the end.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            int id = ++m_FadeId;
            if (duration <= 0 || !IsActive())
            {
                canvasRenderer.SetAlpha(alpha);
                return;
            }
            StartCoroutine(FadeAlpha(id, canvasRenderer.GetAlpha(), alpha, duration, ignoreTimeScale));
        }

        private IEnumerator FadeAlpha(int id, float from, float to, float duration, bool ignoreTimeScale)
        {
            float elapsed = 0;
            while (id == m_FadeId)
            {
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
                if (elapsed >= duration)
                    break;
                yield return null;
            }
        }

        /// <summary>
        /// The rect's size in screen pixels, through the canvas camera when the canvas has one.
        /// </summary>
        public Vector2 GetScreenSize()
        {
            var corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            var canvas = GetComponentInParent<Canvas>();
            var cam = canvas != null && canvas.renderMode == RenderMode.ScreenSpaceCamera ? canvas.worldCamera : null;
            if (cam != null)
            {
                for (int i = 0; i < 4; ++i)
                    corners[i] = cam.WorldToScreenPoint(corners[i]);
            }
            return new Vector2(Mathf.Abs(corners[2].x - corners[0].x), Mathf.Abs(corners[2].y - corners[0].y));
        }

        /// <summary>
        /// Called by a resource saver before it stores the graphic; a plain graphic holds no
        /// loaded resource of its own.
        /// </summary>
        public virtual void ClearResource(IResourceSaver saver)
        {
        }
    }
}
