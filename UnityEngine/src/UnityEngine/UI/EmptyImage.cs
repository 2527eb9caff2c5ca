namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic that draws nothing; it only catches raycasts (UIChain gives one to modal panels).
    /// </summary>
    public class EmptyImage : Graphic
    {
        protected override void OnFillVBO(VertexBuff vbo)
        {
        }
    }
}
