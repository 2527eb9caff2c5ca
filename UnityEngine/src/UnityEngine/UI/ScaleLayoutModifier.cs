/*
 * Scales each layout item uniformly in X and Y by m_ScaleCurve evaluated at the rate supplied by
 * the base modifier, keeping Z at 1.
 */
namespace UnityEngine.UI
{
	[AddComponentMenu("Layout/Effects/Scale Layout Modifier"), ExecuteInEditMode]
	public class ScaleLayoutModifier : DampHorizontalOrVerticalLayoutModifier
	{
		protected override void LayoutItem (LayoutItemData item, float rate)
		{
			float scale = m_ScaleCurve.EvaluateEx(rate);
			item.target_scale = new Vector3(scale, scale, 1);
		}

		[SerializeField]
		private AnimationCurve m_ScaleCurve;
	}
}
