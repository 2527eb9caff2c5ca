/*
 * Draws the effect color at four diagonal offsets around the graphic through four ApplyShadow
 * calls. Each call uses the x and y of effectDistance with a different pair of signs: (+,+),
 * (+,-), (-,+), (-,-).
 */
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Glow - draws the effect color at four diagonal offsets around the graphic.
    /// </summary>
    [AddComponentMenu("UI/Effects/Glow", 16)]
    public class Glow: Shadow
    {
        [SerializeField][HideInInspector]
        private int m_EffectIteration = 3;

        public override int order
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Each call's start is the vertex count recorded before the previous call, and each call
        /// reads verts.Count afresh as its end argument.
        /// </summary>
        public override void ModifyVertices(VertexBuff verts)
        {
            // When the component is not active, the vertices are left untouched.
            if (!IsActive())
                return;

            int start = 0;
            int end = 0;

            start = end;
            end = verts.Count;
            ApplyShadow(verts,effectColor, start, verts.Count, effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts,effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts,effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);
            start = end;
            end = verts.Count;
            ApplyShadow(verts,effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);
        }
    }
}
