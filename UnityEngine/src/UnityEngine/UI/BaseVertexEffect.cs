using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the components that change the vertices of the Graphic beside them. Turning one on
    /// or off rebuilds the graphic's mesh.
    /// </summary>
    public abstract class BaseVertexEffect : UIBehaviour, IVertexModifier
    {
        public abstract int order { get; }
        public abstract void ModifyVertices(VertexBuff verts);

        protected override void OnEnable()
        {
            base.OnEnable();
            SetGraphicVerticesDirty();
        }

        protected override void OnDisable()
        {
            SetGraphicVerticesDirty();
            base.OnDisable();
        }

        protected void SetGraphicVerticesDirty()
        {
            var graphic = GetComponent<Graphic>();
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }
}
