namespace UnityEngine.UI
{
/// <summary>
/// 布局元素数据
/// </summary>
public class LayoutItemData {
    public Vector2 target_pos; // 目标位置
    public Vector3 target_scale; // 目标大小
    /// <summary>
    /// Null leaves rotation unchanged; the group resets it to null once it is applied.
    /// </summary>
    public Quaternion? target_rotate; // 目标角度
}

} // end namespace
