/*
 * Shows a panel where the player picks an area on a rotating earth model. OnInit saves and then
 * disables the main camera, sets ambient light to black, creates the earth, and hides the canvas
 * and its raycasts. PlayShow turns the earth camera to view, fills in the toggles, plays the show
 * animation, then preselects the default area. Changing the toggle rotates the earth to that
 * area's coordinates. Confirming OK sets selected_area_id, PlayHide animates out and moves the
 * camera, and OnTerm restores the camera and ambient light and destroys the earth.
 */
using UnityEngine;
using mygui2;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

#pragma warning disable 0219

class SelectAreaPanel : SimplePanel
{
	public string def_area_id;
	/// <summary>
	/// Set only in the confirmation dialog's OK callback.
	/// </summary>
	public string selected_area_id;

	Camera _save_main_camera;
	Color _save_ambient_color;

	EarthBehaviour _earth;
	ToggleGroup _tg;
	Animation _anim;

	static Dictionary<string, int> hq;

	public SelectAreaPanel() : base("panels/select_area/select_area_panel")
	{}

	//----------------

	protected override void OnInit()
	{
		_save_main_camera = Camera.main;
		_save_ambient_color = RenderSettings.ambientLight;

		_earth = SimpleUtils.CreateFromResource<EarthBehaviour>("diqiu/earth", true);
		_tg = FindChild<ToggleGroup>("area_list");
		_anim = gameObject.GetComponent<Animation>();

		// Re-enabled in OnTerm through the saved reference.
		_save_main_camera.enabled = false;

		RenderSettings.ambientLight = Color.black;

		// Both stay off until PlayShow, so the panel is neither seen nor clickable while the
		// camera moves.
		_info.canvas.enabled = false;
		_info.ray.enabled = false;
	}

	protected override void OnTerm()
	{
		if (_save_main_camera != null)
		{
			_save_main_camera.enabled = true;
			_save_main_camera = null;
		}

		RenderSettings.ambientLight = _save_ambient_color;

		if (_earth != null)
		{
			GameObject.Destroy(_earth.gameObject);
			_earth = null;
		}

		_tg = null;
		_anim = null;
	}

	void UpdateUI(bool set_toggle_off)
	{
		SetText("misc/title", LocalLang.GetLang("sa_title"));
		SetText("misc/warn_box/text", LocalLang.GetLang("sa_warn"));

		// 重生分区选择
		foreach (var t in _tg.GetAllToggles())
		{
			var id = t.name;
			var tr = t.transform;
			var title = GetAreaTitle(id, false);
			tr.Find("Text").GetComponent<Text>().text = title;
			tr.Find("sel_text").GetComponent<Text>().text = title;

			tr.Find("hot").gameObject.SetActive(id == def_area_id);

			var wai = WorldConfig.GetAreaInfo(id);
			// Areas that are missing from WorldConfig or not selectable are grayed and locked, and
			// nothing in this panel unlocks them again.
			if (wai == null || !wai.CanSelect)
			{
				t.interactable = false;
				tr.gameObject.SetGrayAll(true);
			}

			// 仅在初始显示时才从新设置，hide 时不设置。因为 hide 动画期间玩家可能已经选了其它的分区，再设置会导致莫名其妙。
			if (set_toggle_off)
				t.isOn = false;
		}

		// btn 进入
		SetText("btn_ok/Text", LocalLang.GetLang("btn_enter"));
	}

    protected override void OnChange(string id)
    {
		switch (id)
		{
		case "area_list":
			var selected_id = (_cur_sender as ToggleGroup).GetSelectedItemId();
			MoveEarthToArea(selected_id);
			break;
		}
    }

    protected override void OnClick(string id)
    {
		switch (id)
		{
		case "btn_ok":
		{
			var area_id = _tg.GetSelectedItemId();
			var msg = LocalLang.GetLang("sa_confirm", GetAreaTitle(area_id, true));
			// area_id is captured before the dialog opens, so a toggle change while it is open
			// does not alter the confirmed area.
			game_loader.SimpleAlert0.ShowOkCancel(msg, delegate{ selected_area_id = area_id; });
		}
			break;
		}
    }

	string GetAreaTitle(string area_id, bool append_fmt)
	{
		var title = LocalLang.GetLang("sa_area_" + area_id);
		if (append_fmt)
			title = "<b>" + title + "</b>";
		return title;
	}
	
	//----------------

	public IEnumerator PlayShow()
	{
		_earth.MoveCamera(EarthBehaviour.CameraState.View);

		yield return 800;

        _info.canvas.enabled = true;
		UpdateUI(true);

		yield return Task.Call(SimpleUtils.PlayAnim(_anim, "show", false));

		if (def_area_id != null)
		{
			yield return 200;

			// The default is applied only if the player has not already picked an area during the
			// show animation.
			if (!_tg.HasSelection())
			{
				// 定位到默认分区
				_tg.SelectItemById(def_area_id);
				MoveEarthToArea(def_area_id);
			}
		}

		// Input is enabled last, so clicks arrive only after the panel is fully shown.
		_info.ray.enabled = true;
	}

	public IEnumerator PlayHide()
	{
		_info.ray.enabled = false;
		yield return Task.Call(SimpleUtils.PlayAnim(_anim, "hide", false));

		_earth.MoveCamera(EarthBehaviour.CameraState.Go);

		yield return 500f; // 等镜头切换后再结束
	}

	//----------------

	void MoveEarthToArea(string area_id)
	{
		float x,y;
		GetAreaCoords(area_id, out x, out y);
		_earth.MoveEarth(x, y);
	}

	/// <summary>
	/// Toggle names must match these ids, because an unknown id throws. For example, "world-eu"
	/// gives x=330, y=188.
	/// </summary>
	static void GetAreaCoords(string area_id, out float x, out float y)
	{
		switch (area_id)
		{
		case "cn"      : x=340; y=274; break;
		
		case "world-us": x=332; y=74;  break;
		case "world-eu": x=330; y=188; break;
		case "world-sgp":x=10 ; y=282; break;
		case "world-br": x=17 ; y=112; break;
		case "world-jp": x=332; y=299; break;
		case "world-kr": x=331; y=292; break;
		
		default: throw new Exception();
		}
	}
}
