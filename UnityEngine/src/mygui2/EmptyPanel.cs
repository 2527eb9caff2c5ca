/*
 * Implements IPanel with neutral values and no-op input handlers. UIChain builds the seed canvas
 * around one at Init, and every later canvas is cloned from that seed; it never joins the panel
 * list itself.
 */
using UnityEngine;

namespace mygui2
{
	class EmptyPanel : IPanel
	{
		public EmptyPanel()
		{
		}

		public PanelInfo info
		{
			get
			{
				return null;
			}
		}
		public int depth
		{
			get
			{
				return 0;
			}
		}
		public int thickness
		{
			get
			{
				return 0;
			}
		}
		public bool ignore_hide_ui
		{
			get
			{
				return false;
			}
		}
		public bool mouseEnabled
		{
			get
			{
				return false;
			}
		}
		public ShowMode showMode
		{
			get
			{
				return ShowMode.Effect;
			}
		}
		public HideFlag hideFlag
		{
			get
			{
				return HideFlag.None;
			}
		}
		public float hideAlpha
		{
			get
			{
				return 0f;
			}
		}
		public float selfAlpha
		{
			get
			{
				return 0f;
			}
		}
		public void OnClickBelow(string btn_id)
		{}
		public bool OnPressBack()
		{
			return false;
		}
	}
}
