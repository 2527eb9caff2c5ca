/*
 * Sets each layout item's target_pos so the items sit evenly on a circle of m_Radius around the
 * rect center. The circle starts at m_Start degrees and runs counterclockwise unless m_Clockwise
 * is set. Enabling or disabling the component marks the layout group dirty so positions are
 * recomputed.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[AddComponentMenu("Layout/Effects/Polygon Layout Modifier"), ExecuteInEditMode]
	[RequireComponent(typeof(RectTransform), typeof(DampHorizontalOrVerticalLayoutGroup))]
	public class PolygonLayoutModifier : UIBehaviour, ILayoutModifier
	{
		protected DampHorizontalOrVerticalLayoutGroup layoutGroup
		{
			get
			{
				if (m_LayoutGroup == null)
				{
					m_LayoutGroup = base.GetComponent<DampHorizontalOrVerticalLayoutGroup>();
				}
				return m_LayoutGroup;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			this.layoutGroup.SetDirty();
		}

		protected override void OnDisable()
		{
			this.layoutGroup.SetDirty();
			base.OnDisable();
		}

		public void ModifyLayout(List<LayoutItemData> list)
		{
			int count = list.Count;
			if (count == 0)
			{
				return;
			}

			RectTransform rt = base.GetComponent<RectTransform>();
			Vector2 center = rt.rect.center;

			float angle = Mathf.Deg2Rad * m_Start;
			// Example: 4 items, start 90 and radius 100 give offsets (0,100), (-100,0), (0,-100)
			// and (100,0) from the center.
			float delta_ang = 2 * Mathf.PI / count;
			if (m_Clockwise)
			{
				delta_ang = -delta_ang;
			}

			for (int i = 0; i < list.Count; i++)
			{
				float delta_x = Mathf.Cos(angle) * m_Radius;
				float delta_y = Mathf.Sin(angle) * m_Radius;
				var data = list[i];
				data.target_pos = center + new Vector2(delta_x, delta_y);
				angle += delta_ang;
			}
		}

		[SerializeField]
		private bool m_Clockwise;

		private DampHorizontalOrVerticalLayoutGroup m_LayoutGroup;

		[SerializeField]
		private float m_Start = 90;

		[SerializeField]
		private float m_Radius = 100;
	}
}
