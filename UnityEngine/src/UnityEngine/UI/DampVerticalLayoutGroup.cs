/*
 * Vertical form of the damp layout group; IsHorz false makes modifiers work along the y axis.
 */
namespace UnityEngine.UI
{
/// <summary>
/// 阻力竖向排序控件
/// </summary>
[AddComponentMenu("Layout/extend/Damp Vertical Layout Group")]
[ExecuteInEditMode]
public class DampVerticalLayoutGroup : DampHorizontalOrVerticalLayoutGroup {
    public override bool IsHorz {
        get { return false; }
    }
}

} // end namespace
