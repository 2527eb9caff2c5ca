/*
 * Draws a scaled network-error label with a reconnect button above the game by adding a draw
 * delegate to App.OnGUIEvent2. Clicking the button removes that delegate and then runs the
 * caller's callback.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

//======================================================================================
//		App控制类
//======================================================================================
#region __[ App控制类 ]___________________________________
/// <summary>
/// App控制
/// </summary>
public static class AppLoader
{
	public static LocalIniFile local_version_info;
	public static RemoteIniFile remote_version_info1;
	public static void ShowLoadError(Action callback)
	{
		Log.LogGameState("ShowLoadError, stat, callback:{0}", callback);

		// The styles are copied so that scaling their font sizes leaves the shared skin styles
		// unchanged.
		var lab_style = new GUIStyle(App.skin.GetStyle("lab_error"));
		var btn_style = new GUIStyle(App.skin.GetStyle("btn_green"));
		lab_style.fontSize = GUIScale.Scale(lab_style.fontSize);
		btn_style.fontSize = GUIScale.Scale(btn_style.fontSize);

		var lab_text = LocalLang.GetLang("err_network");
		var lab_size = lab_style.CalcSize(new GUIContent(lab_text));
		var btn_text = LocalLang.GetLang("btn_reconect");
		var btn_size = btn_style.CalcSize(new GUIContent(btn_text));

		// The button is centred on screen, and the label sits directly above it.
		var btn_rc = new Rect((Screen.width - btn_size.x) / 2, (Screen.height - btn_size.y) / 2,
			btn_size.x, btn_size.y);

		var lab_rc = new Rect((Screen.width - lab_size.x) / 2, btn_rc.yMin - lab_size.y,
			lab_size.x, lab_size.y);

		// The delegate is assigned null first so the lambda can refer to itself and unsubscribe.
		Action draw_fn = null;
		draw_fn = () =>
		{
			GUI.Label(lab_rc, lab_text, lab_style);

			if (GUI.Button(btn_rc, btn_text, btn_style))
			{
				// The delegate is removed before the callback runs, so later GUI passes stop
				// drawing the overlay.
				App.OnGUIEvent2 -= draw_fn;

				Log.LogGameState("ShowLoadError, on_click, callback:{0}", callback);
				callback();
			}
		};
		App.OnGUIEvent2 += draw_fn;
	}
}
#endregion
