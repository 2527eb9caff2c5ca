/*
 * Modal alert panel with up to three buttons. Clicking a child whose id starts with "btn" parses
 * its number into Result, hides the panel when AutoHide is set, then runs the matching callback.
 */
using UnityEngine;
using mygui2;
using System;

namespace game_loader
{
	public class SimpleAlert0 : SimplePanel
	{
		public int Result;
		
		public string txt_desc;
		public string txt1;
		public string txt2;
		public string txt3;

		public Action fn1;
		public Action fn2;
		public Action fn3;

		public bool AutoHide = true;
		
		public SimpleAlert0()
			: base("panels/simple_alert")
		{
			_depth = UIDefs.PD_SYS_ALERT_8000;
			_show_mode = ShowMode.Modal;
		}

		protected override void OnInit()
		{
			// Result reads 0 until a button is clicked.
			Result = 0;

			SetText("desc", txt_desc, false);
			SetText("button_bar/btn1/Text", txt1, true, 1);
			SetText("button_bar/btn2/Text", txt2, true, 1);
			SetText("button_bar/btn3/Text", txt3, true, 1);
		}

		protected override void OnClick(string id)
		{
			if (id.StartsWith("btn"))
			{
				// An id of "btn2" gives 2, and any suffix that is not a number makes int.Parse
				// throw.
				int result = int.Parse(id.Substring(3));
				Result = result;

				if (AutoHide)
				{
					Hide();
				}

				if (result == 1 && fn1 != null)
				{
					fn1();
				}
				if (result == 2 && fn2 != null)
				{
					fn2();
				}
				if (result == 3 && fn3 != null)
				{
					fn3();
				}
			}
		}

		public void SetDesc(string desc)
		{
			txt_desc = desc;
			if (Visible)
			{
				SetText("desc", txt_desc, false);
			}
		}

		public static SimpleAlert0 ShowOkCancel(string desc, Action fn1, string txt1 = null)
		{
			SimpleAlert0 panel = new SimpleAlert0();
			panel.txt_desc = desc;
			panel.txt1 = txt1 != null ? txt1 : LocalLang.GetLang("btn_ok");
			panel.fn1 = fn1;
			// Button 2 cancels with no callback, and txt3 stays null.
			panel.txt2 = LocalLang.GetLang("btn_cancel");
			panel.Show();

			return panel;
		}
	}
}
