/*
 * Drives the app's screens through the host: pointer presses through Click, IMGUI clicks through
 * Host.ClickGUI, and frames through Host.Step. Init resets the host, points persistent data at a
 * new temporary folder, loads language and world config, and then sets up UIChain. Panel parts are
 * found by path under the first child of the panel's canvas root, and Btn1 and Btn2 are the screen
 * points of the button bar's first two buttons at the default screen size. The tests cover
 * SimplePanel's lifecycle, the alert, the big loading screen, the area picker, and App's loading
 * screen and error overlay.
 */
namespace Tests;

using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using game_loader;
using mygui2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;
using Object = UnityEngine.Object;

// The screens, driven by pointer presses, IMGUI clicks and frames.
public class ScreenTests
{
	public class TestPanel : SimplePanel
	{
		/// <summary>
		/// Records each lifecycle hook and click in the order they arrive.
		/// </summary>
		public List<string> calls = new List<string>();
		public int updates;
		/// <summary>
		/// Uses the simple alert prefab, whose button bar the tests press.
		/// </summary>
		public TestPanel() : base("panels/simple_alert") { }
		protected override void OnInit() { calls.Add("init"); }
		protected override void OnShow() { calls.Add("show"); }
		protected override void OnUpdate() { updates++; }
		protected override void OnTerm() { calls.Add("term"); }
		protected override void OnClick(string id) { calls.Add("click " + id); }
		/// <summary>
		/// Makes the protected SetText and FindChild callable from the tests.
		/// </summary>
		public void Text(string path, string text, bool change_active, int level) { SetText(path, text, change_active, level); }
		public Transform Child(string path) { return FindChild(path); }
	}

	class Prog : IProgress
	{
		public long loaded, total;
		public long GetLoaded() { return loaded; }
		public long GetTotal() { return total; }
	}

	/// <summary>
	/// The move comes first so the pointer has a position. One frame after the press and one after
	/// the release let the event system handle each step.
	/// </summary>
	internal static void Click(Vector2 pos)
	{
		Host.PointerMove(pos);
		Host.PointerDown(pos);
		Host.Step();
		Host.PointerUp(pos);
		Host.Step();
	}

	static Transform Find(SimplePanel p, string path)
	{
		// A panel's content is the first child of its canvas root, and paths are resolved from
		// there.
		return p.info.rt.GetChild(0).Find(path);
	}

	static string TextOf(SimplePanel p, string path)
	{
		return Find(p, path).GetComponent<Text>().text;
	}

	static void Init()
	{
		Host.Reset();
		Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		LocalLang.Load();
		WorldConfig.Load(true);
		UIChain.Init();
	}

	static Vector2 Btn1 = new Vector2(490, 240), Btn2 = new Vector2(790, 240);

	[Fact]
	public void SimplePanelLifecycleClicksAndText()
	{
		Init();
		var p = new TestPanel();
		p.Show();
		Assert.Equal(new[] { "init", "show" }, p.calls);
		Assert.True(p.Visible);
		// OnUpdate runs once per frame, so three frames give three updates.
		Host.Steps(3);
		Assert.Equal(3, p.updates);
		Click(Btn2);
		Assert.Contains("click btn2", p.calls);

		// With change_active, empty text hides the object parent_level up and keeps the label.
		p.Text("button_bar/btn1/Text", "ok", false, 0);
		// Level 1 hides btn1, one level above its Text, and the earlier "ok" stays in the label.
		p.Text("button_bar/btn1/Text", "", true, 1);
		Assert.False(p.Child("button_bar/btn1").gameObject.activeSelf);
		Assert.Equal("ok", TextOf(p, "button_bar/btn1/Text"));
		p.Text("button_bar/btn1/Text", "go", true, 1);
		Assert.True(p.Child("button_bar/btn1").gameObject.activeSelf);

		p.Hide();
		Host.Step();
		// After a frame, Hide ends with OnTerm and removes the panel from UIChain.
		Assert.Equal("term", p.calls[p.calls.Count - 1]);
		Assert.False(p.Visible);
		Assert.Empty(UIChain.PanelList);

		// Wide screens: the panel root is inset 44 on each side.
		Host.SetScreenSize(2436, 1125);
		p.Show();
		var root = (RectTransform)p.info.rt.GetChild(0);
		Assert.Equal(new Vector2(44, 0), root.offsetMin);
		Assert.Equal(new Vector2(-44, 0), root.offsetMax);

		// Shown again while shown: the old canvas ends first, and its late destroy is ignored.
		p.calls.Clear();
		p.Show();
		Host.Step();
		Assert.Equal(new[] { "term", "init", "show" }, p.calls);
		Assert.True(p.Visible);
		// The reshown panel has exactly one entry in the chain.
		Assert.Single(UIChain.PanelList);
	}

	[Fact]
	public void AlertOkCallsBackCancelOnlyHides()
	{
		Init();
		bool ok = false;
		// The callback is tied to the first button only.
		var a = SimpleAlert0.ShowOkCancel("sure?", () => ok = true);
		Assert.Equal("sure?", TextOf(a, "desc"));
		Assert.Equal(LocalLang.GetLang("btn_ok"), TextOf(a, "button_bar/btn1/Text"));
		Assert.Equal(LocalLang.GetLang("btn_cancel"), TextOf(a, "button_bar/btn2/Text"));
		Assert.False(Find(a, "button_bar/btn3").gameObject.activeSelf); // no third text
		a.SetDesc("really?");
		Assert.Equal("really?", TextOf(a, "desc"));
		Host.Step();
		Click(Btn1);
		Assert.True(ok);
		// Result is 1 for the first button and 2 for the second. Either button hides the alert.
		Assert.Equal(1, a.Result);
		Assert.False(a.IsShow);

		ok = false;
		var b = SimpleAlert0.ShowOkCancel("again", () => ok = true);
		Host.Step();
		Click(Btn2);
		Assert.False(ok);
		Assert.Equal(2, b.Result);
		Assert.False(b.IsShow);
	}

	[Fact]
	public void BigLoadingScreen()
	{
		Init();
		// The clone is given the exact name LoadingThings instead of Unity's name with the (Clone)
		// suffix.
		Object.Instantiate(Resources.Load("LoadingThings") as GameObject).name = "LoadingThings";
		var bl = MM.big_loading = new BigLoadingControl();
		bl.ShowBigLoading("Loading");
		var p = bl._panel;
		// The first screen shows live2d and hides the back image. The progress bar stays off until
		// progress is set.
		Assert.True(Find(p, "live2d").gameObject.activeSelf);
		Assert.False(Find(p, "back").gameObject.activeSelf);
		Assert.Equal(4, Find(p, "logo").GetComponent<RawImage>().texture.width);
		Assert.False(Find(p, "prog_bar").gameObject.activeSelf);

		var prog = new Prog { loaded = 3, total = 10 };
		// The formatter turns loaded and total into "3/10", which is shown after the title text.
		bl.SetProgress(prog, (l, t) => l + "/" + t);
		Host.Step();
		Assert.Equal("Loading 3/10", TextOf(p, "tip1"));
		// 3 of 10 fills the bar to 0.3, and the effect marker follows to x 240.
		Assert.Equal(0.3f, Find(p, "prog_bar/bar").GetComponent<ClipSlider>().Value, 3);
		Assert.Equal(240f, ((RectTransform)Find(p, "prog_bar/eft")).anchoredPosition.x, 3);
		// A change to the progress object is picked up on the next frame without another
		// SetProgress call.
		prog.loaded = 5;
		Host.Step();
		Assert.Equal("Loading 5/10", TextOf(p, "tip1"));

		// Each distinct error is logged once in a row.
		foreach (var e in new[] { "e1", "e1", "e2", "e1" })
			bl.SetErrorTitle(e);
		// The sequence e1, e1, e2, e1 logs e1, e2, e1: the immediate repeat is dropped, but the
		// later e1 is logged again, which gives two e1 lines. Lines naming SetErrorTitle are left
		// out of the count.
		Assert.Equal(2, Host.Logs.FindAll(l => l.EndsWith("e1") && !l.Contains("SetErrorTitle")).Count);
		Assert.Equal("e1", TextOf(p, "error"));
		bl.ShowSceneTip("scene");
		Assert.Equal("scene", TextOf(p, "title"));

		bl.ShowHealthGame(true);
		Assert.Equal(App.GetHealthGameTip(), TextOf(p, "tip2"));
		BuilderConfig.lang_id = "en";
		// With lang_id "en" the health tip is empty. lang_id is then set back to "cn" for later
		// code.
		bl.ShowHealthGame(true);
		BuilderConfig.lang_id = "cn";
		Assert.True(string.IsNullOrEmpty(TextOf(p, "tip2")));

		bl.HideLive2d();
		Assert.True(Find(p, "back").gameObject.activeSelf);
		Assert.False(Find(p, "live2d").gameObject.activeSelf);

		bl.HideBigLoading();
		Host.Step();
		Assert.False(bl.Visible);
		// Only the first screen gets the Live2D room; hiding dropped the progress.
		bl.ShowBigLoading("Again");
		// Showing again makes a new panel.
		Assert.NotSame(p, bl._panel);
		Assert.False(Find(bl._panel, "live2d").gameObject.activeSelf);
		Assert.False(Find(bl._panel, "prog_bar").gameObject.activeSelf);
		Assert.Equal("Again", TextOf(bl._panel, "tip1"));
	}

	[Fact]
	public void SelectAreaShowChooseConfirmHide()
	{
		Init();
		var main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		var cam = main.AddComponent<Camera>();
		RenderSettings.ambientLight = Color.white;
		// SelectAreaPanel is looked up by name in App's assembly. Its fields and coroutines are
		// reached by reflection.
		var type = typeof(App).Assembly.GetType("SelectAreaPanel");
		var p = (SimplePanel)Activator.CreateInstance(type);
		type.GetField("def_area_id").SetValue(p, "world-us");
		p.Show();
		// Showing the panel turns off the main camera and keeps the panel's canvas off until
		// PlayShow runs.
		Assert.False(cam.enabled);
		Assert.False(p.info.canvas.enabled);
		var earth = Object.FindObjectsOfType<EarthBehaviour>()[0];
		var globe = earth.earth;

		var task = new Task(true);
		// Task runs the PlayShow coroutine, and 150 frames let it finish. Afterwards the raycaster
		// is on and the camera rests at the view position.
		task.Start((IEnumerator)type.GetMethod("PlayShow").Invoke(p, null));
		Host.Steps(150);
		Assert.False(task.IsRunning);
		Assert.True(p.info.ray.enabled);
		Assert.Equal(earth.view_pos, earth.cam.localPosition);
		Assert.Equal(LocalLang.GetLang("sa_title"), TextOf(p, "misc/title"));
		var list = Find(p, "area_list").GetComponent<ToggleGroup>();
		Assert.Equal("world-us", list.GetSelectedItemId());
		Assert.True(Find(p, "area_list/world-us/hot").gameObject.activeSelf);
		// Areas that can't be chosen are greyed and take no clicks.
		Assert.False(Find(p, "area_list/world-br").GetComponent<Toggle>().interactable);
		// With world-us chosen, the globe turns to y 74.
		Assert.Equal(74f, globe.localEulerAngles.y, 1);

		// The press at 200,440 picks world-eu. Sixty frames then turn the globe to y 188 and x
		// 330.
		Click(new Vector2(200, 440));
		Assert.Equal("world-eu", list.GetSelectedItemId());
		Host.Steps(60);
		Assert.Equal(188f, globe.localEulerAngles.y, 1);
		Assert.Equal(330f, globe.localEulerAngles.x, 1);
		// The press at 200,300 leaves the selection on world-eu.
		Click(new Vector2(200, 300));
		Assert.Equal("world-eu", list.GetSelectedItemId());

		// A press at 640,80 does not confirm. Only Btn1 writes selected_area_id.
		Click(new Vector2(640, 80));
		Assert.Null(type.GetField("selected_area_id").GetValue(p));
		Click(Btn1);
		Assert.Equal("world-eu", type.GetField("selected_area_id").GetValue(p));

		task.Start((IEnumerator)type.GetMethod("PlayHide").Invoke(p, null));
		// PlayHide turns the raycaster off at once, so no input arrives during the 90-frame hide.
		Assert.False(p.info.ray.enabled);
		Host.Steps(90);
		Assert.False(task.IsRunning);
		Assert.Equal(earth.go_pos, earth.cam.localPosition);
		p.Hide();
		Host.Step();
		// Hiding turns the main camera back on, leaves the ambient light white and destroys the
		// earth, which Unity's bool conversion reports as false.
		Assert.True(cam.enabled);
		Assert.Equal(Color.white, RenderSettings.ambientLight);
		Assert.False(earth);
	}

	[Fact]
	public void AppShowsLoadingAndLoadErrorOverlay()
	{
		Host.Reset();
		Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		MM.big_loading = new BigLoadingControl();
		// Adding App shows the loading screen on its first frame, with the loading_start text.
		new GameObject("App").AddComponent<App>();
		Host.Step();
		Assert.True(MM.big_loading.Visible);
		Assert.Equal(LocalLang.GetLang("loading_start"), TextOf(MM.big_loading._panel, "tip1"));

		bool called = false;
		AppLoader.ShowLoadError(() => called = true);
		Host.Step();
		// Host.Drawn records each IMGUI call of the last frame with its kind, text, rect and
		// style.
		var lab = Host.Drawn.Find(r => r.kind == "Label");
		var btn = Host.Drawn.Find(r => r.kind == "Button");
		Assert.Equal(LocalLang.GetLang("err_network"), lab.text);
		Assert.Equal(LocalLang.GetLang("btn_reconect"), btn.text);
		// The button sits directly under the label.
		Assert.Equal(btn.rect.yMin, lab.rect.yMax);
		// The callback runs on the frame after the click, and the frame after that draws nothing.
		Host.ClickGUI(btn.rect.center);
		Host.Step();
		Assert.True(called);
		Host.Step();
		Assert.Empty(Host.Drawn);

		// A shadowed label: the shadow first, offset and in its colour, then the text.
		var style = new ShadowStyle(Color.white, TextAnchor.MiddleCenter, 20, false, Color.black, new Vector2(2, 2));
		Action draw = () => style.Draw(new Rect(0, 0, 100, 30), "hi");
		App.OnGUIEvent2 += draw;
		Host.Step();
		App.OnGUIEvent2 -= draw;
		Assert.Equal(new[] { "hi", "hi" }, Host.Drawn.ConvertAll(r => r.text));
		Assert.Equal(Color.black, Host.Drawn[0].style.normal.textColor);
		Assert.Equal(new Vector2(2, 2), Host.Drawn[0].style.contentOffset);
		Assert.Equal(Color.white, Host.Drawn[1].style.normal.textColor);
	}
}
