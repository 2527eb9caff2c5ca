/*
 * Clips a graphic's quads horizontally to the span between the fractions _left and _right of its
 * width, measured from the x of vertex 0 to the x of the next-to-last vertex. Quads wholly inside
 * the span are kept and quads wholly outside are cleared. A quad crossing an edge has its vertices
 * on that side moved onto the edge, with their u coordinates interpolated to match. SetValues and
 * the Value setter mark the vertices dirty so the clip is rebuilt.
 */
namespace UnityEngine.UI
{
    /// <summary>
    /// ClipSlider - clips the graphic horizontally between two normalized positions.
    /// </summary>
    [AddComponentMenu("UI/Extend/ClipSlider")]
    public class ClipSlider : BaseVertexEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _left = 0.2f;
        [SerializeField][Range(0f, 1f)]
        private float _right=0.7f;
        public void SetValues(float left, float right)
        {
            // Only a real change of either bound marks the vertices dirty.
            if (_left != left || _right != right) {
                _left = left;
                _right = right;
                SetGraphicVerticesDirty ();
            }
        }

        public float Value
        {
            get{
                return _right;
            }
            set{
                // Writing Value also resets the left bound to 0, so it acts as a fill amount from
                // the left edge; reading it returns only the right bound.
                SetValues (0, value);
            }
        }

        public override int order
        {
            get
            {
                return 0;
            }
        }

        public override void ModifyVertices(VertexBuff verts)
        {
            if (!enabled)
                return;
            int count = verts.Count;
            if (count == 0)
                return;

            float x1 = _left;
            float x2 = _right;
            // A right bound below the left is raised to it, so a reversed pair gives an empty span
            // instead of a negative one.
            if (x2 < x1)
                x2 = x1;
            // The span lies wholly outside 0..1, so nothing is drawn.
            if (x1 >= 1.0f || x2 <= 0f){
                verts.Clear ();
                return;
            }
            // The span covers the whole width, so the vertices stay as they are.
            if (x1 <= 0.0f && x2 >= 1f){
                return;
            }
            
            UIVertex[] buff = verts.Buff;

            // Vertex 0 gives the left edge and vertex count-2 the right edge; e.g. edges at -50
            // and 50 with bounds 0.2 and 0.7 give beginX -30 and endX 20.
            Vector3 pos_left = buff [0].position;
            Vector3 pos_right = buff [count-2].position;
            float beginX = Mathf.Lerp (pos_left.x, pos_right.x, x1);
            float endX = Mathf.Lerp (pos_left.x, pos_right.x, x2);
            // Vertices come in fours, one group per quad, with vertex 0 at the quad's left x and
            // vertex 2 at its right x.
            for (int vi = 0; vi < count; vi+=4) {
                float x_min = buff [vi].position.x;
                float x_max = buff [vi + 2].position.x;

                if (x_max<=endX && x_min >=beginX){
                    continue;
                }

                if (x_max<=beginX || x_min>=endX){
                    // ClearPlane takes a quad index, hence vi/4.
                    verts.ClearPlane (vi/4);
                    continue;
                }

                float old_width = x_max - x_min;
                // The u values and the width are read before either edge moves, so a quad cut on
                // both sides still interpolates from its unclipped values.
                float uv_bottom_left = buff [vi].uv0.x;
                float uv_top_left = buff [vi + 1].uv0.x;
                float uv_top_right = buff [vi + 2].uv0.x;
                float uv_bottom_right = buff [vi + 3].uv0.x;

                if (beginX > x_min) {
                    // rate is the share of the quad left of beginX, e.g. a quad from -40 to -20
                    // with beginX -30 gives 0.5; vertex 0's u is lerped between the saved u of
                    // vertices 0 and 2, and vertex 1's u between those of 1 and 3.
                    float rate = (beginX - x_min) / old_width;

                    buff [vi + 0].position.x = beginX;
                    buff [vi + 0].uv0.x = Mathf.Lerp(uv_bottom_left,uv_top_right,rate);

                    buff [vi + 1].position.x =beginX;
                    buff [vi + 1].uv0.x = Mathf.Lerp(uv_top_left,uv_bottom_right,rate);
                }

                if (endX < x_max) {
                    // This rate is measured from the quad's left edge to endX, so vertices 2 and 3
                    // land on endX with u lerped the same way.
                    float rate = (endX - x_min) / old_width;

                    buff [vi + 2].position.x = endX;
                    buff [vi + 2].uv0.x = Mathf.Lerp(uv_bottom_left,uv_top_right,rate);

                    buff [vi + 3].position.x =endX;
                    buff [vi + 3].uv0.x = Mathf.Lerp(uv_top_left,uv_bottom_right,rate);
                }
            }
        }
    }
}
