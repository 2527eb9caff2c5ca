/*
 * Draws a RawImage texture whose edges fade to transparent. The inner rectangle m_FadeRect, given
 * in fractions of the rect, is drawn at the full color alpha. Four quads between the outer edge
 * and that rectangle blend from alpha 0 outside to full alpha inside, and positions and UVs both
 * come from the same fractions.
 */
using UnityEngine;

namespace UnityEngine.UI
{
/// <summary>
/// 贴图渐隐控件
/// </summary>
[AddComponentMenu("UI/Extend/Fade Raw Image")]
public class FadeRawImage : RawImage {
    [SerializeField] private Rect m_FadeRect = new Rect(0.1f, 0.1f, 0.8f, 0.8f);

    /// <summary>
    /// Entries 0 to 3 are the outer corners and 4 to 7 the inner ones, filled in each OnFillVBO,
    /// both in the order bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    private static Vector2[] _clip_arr = new Vector2[] {
        new Vector2(0, 0),
        new Vector2(0, 1),
        new Vector2(1, 1),
        new Vector2(1, 0),

        Vector2.zero,
        Vector2.zero,
        Vector2.zero,
        Vector2.zero,
    };

    protected override void OnFillVBO (VertexBuff vbo) {
        Texture tex = this.texture;
        if (tex == null) return;

        var rc = rectTransform.rect;
        var uv = uvRect;

        float xmin = Mathf.Clamp01(m_FadeRect.xMin);
        // Clamping the max to at least the min keeps the inner rectangle from turning inside out.
        float xmax = Mathf.Clamp(m_FadeRect.xMax, xmin, 1);
        float ymin = Mathf.Clamp01(m_FadeRect.yMin);
        float ymax = Mathf.Clamp(m_FadeRect.yMax, ymin, 1);
        _clip_arr[4].Set(xmin, ymin);
        _clip_arr[5].Set(xmin, ymax);
        _clip_arr[6].Set(xmax, ymax);
        _clip_arr[7].Set(xmax, ymin);

        // 0-4, 1-5, 2-6, 3-7
        AddRect(vbo, rc, uv, 0, 1, 5, 4, 0, 1);
        AddRect(vbo, rc, uv, 1, 2, 6, 5, 0, 1);
        AddRect(vbo, rc, uv, 2, 3, 7, 6, 0, 1);
        AddRect(vbo, rc, uv, 3, 0, 4, 7, 0, 1);

        // The inner quad gets full alpha on all four corners.
        AddRect(vbo, rc, uv, 4, 5, 6, 7, 1, 1);
    }

    private void AddRect (VertexBuff vbo, Rect rc, Rect uv, int i0, int i1, int i2, int i3, float a01, float a23) {
        var c0 = _clip_arr[i0];
        var c1 = _clip_arr[i1];
        var c2 = _clip_arr[i2];
        var c3 = _clip_arr[i3];

        var basecolor = color;
        UIVertex vertex = UIVertex.simpleVert;
        vertex.color = basecolor;

        // The first two vertices get a01 and the last two a23, so each border quad runs from a
        // transparent outer edge to an opaque inner edge.
        byte c0alpha = (byte)(a01 * basecolor.a * 255);
        byte c2alpha = (byte)(a23 * basecolor.a * 255);

        vertex.position = GetPos(rc, c0);
        vertex.uv0 = GetPos(uv, c0);
        vertex.color.a = c0alpha;
        vbo.Add(ref vertex);

        vertex.position = GetPos(rc, c1);
        vertex.uv0 = GetPos(uv, c1);
        vertex.color.a = c0alpha;
        vbo.Add(ref vertex);

        vertex.position = GetPos(rc, c2);
        vertex.uv0 = GetPos(uv, c2);
        vertex.color.a = c2alpha;
        vbo.Add(ref vertex);

        vertex.position = GetPos(rc, c3);
        vertex.uv0 = GetPos(uv, c3);
        vertex.color.a = c2alpha;
        vbo.Add(ref vertex);
    }

    private static Vector2 GetPos (Rect rc, Vector2 rate) {
        float x = rc.xMin + rc.width * rate.x;
        float y = rc.yMin + rc.height * rate.y;
        return new Vector2(x, y);
    }
}

} // end namespace
