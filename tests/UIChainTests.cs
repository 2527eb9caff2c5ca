/*
 * Checks UIChain, which keeps shown panels in depth order and sets each one's canvas distance,
 * raycast priority, alpha and input from that order. P is a bare IPanel whose fields the tests set
 * directly. Show registers it the way SimplePanel does: CreatePanelInfo first, then ShowPanel.
 * After changing depth or alpha fields, the tests call UpdateOrder or UpdateAlpha to have the
 * chain apply them. Each test resets the host and the chain first.
 */
namespace Tests;

using System;
using System.Collections.Generic;
using mygui2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

// UIChain's rules, on panels put in the chain as SimplePanel puts them.
public class UIChainTests
{
	class P : IPanel
	{
		public PanelInfo info { get; set; }
		public int depth { get; set; }
		public int thickness { get; set; } = 1;
		public bool ignore_hide_ui { get; set; }
		public bool mouseEnabled { get; set; } = true;
		public ShowMode showMode { get; set; }
		public HideFlag hideFlag { get; set; }
		public float hideAlpha { get; set; } = 1f;
		public float selfAlpha { get; set; } = 1f;
		/// <summary>
		/// Receives the ids of buttons pressed in panels under this one.
		/// </summary>
		public List<string> below = new List<string>();
		/// <summary>
		/// The answer OnPressBack returns.
		/// </summary>
		public bool handles_back;
		public void OnClickBelow(string btn_id) { below.Add(btn_id); }
		public bool OnPressBack() { return handles_back; }
	}

	static P Show(int depth, int thickness = 1, HideFlag flag = HideFlag.None, float hide_alpha = 1f, ShowMode mode = ShowMode.Normal)
	{
		var p = new P { depth = depth, thickness = thickness, hideFlag = flag, hideAlpha = hide_alpha, showMode = mode };
		p.info = UIChain.CreatePanelInfo("p" + depth, p);
		UIChain.ShowPanel(p.info);
		return p;
	}

	static void Init()
	{
		Host.Reset();
		UIChain.Init();
	}

	[Fact]
	public void OrdersByDepthNewestOnTopWithPlaneDistanceAndPriority()
	{
		Init();
		var a = Show(3000);
		var b = Show(5000, thickness: 2);
		var c = Show(3000);
		// Lower depth comes first. Equal depths keep show order, so c, shown after a, is above it.
		Assert.Equal(new[] { a.info, c.info, b.info }, UIChain.PanelList);
		// The top panel is nearest, at 200, with 300 and 400 going down. Raycast priority counts
		// from 1 at the top.
		Assert.Equal(200f, b.info.canvas.planeDistance);
		Assert.Equal(300f, c.info.canvas.planeDistance);
		Assert.Equal(400f, a.info.canvas.planeDistance);
		Assert.Equal(new[] { 3, 2, 1 }, new[] { a.info.ray.priority, c.info.ray.priority, b.info.ray.priority });

		a.depth = 6000;
		// UpdateOrder re-sorts after the depth change, which puts a on top with priority 1.
		UIChain.UpdateOrder(a.info);
		Assert.Same(a.info, UIChain.PanelList[2]);
		Assert.Equal(1, a.info.ray.priority);
	}

	[Fact]
	public void AlphaSharesHideSceneAndHideUI()
	{
		Init();
		int scene_events = 0;
		System.Action count = () => scene_events++;
		UIChain.HideSceneChangeEvent += count;
		var low = Show(1000);
		var keep = Show(1500);
		keep.ignore_hide_ui = true;
		Show(2000, flag: HideFlag.HideUI, hide_alpha: 0.5f);
		var top = Show(3000, flag: HideFlag.HideAll, hide_alpha: 0.5f);
		Assert.Equal(1f, top.info.group.alpha);
		// low sits under a HideUI panel and a HideAll panel, each with hideAlpha 0.5, so its alpha
		// is 0.5 × 0.5 = 0.25. keep, marked ignore_hide_ui, stays at 1, as does the top panel
		// itself.
		Assert.Equal(0.25f, low.info.group.alpha, 3);
		Assert.Equal(1f, keep.info.group.alpha);
		// A hide-scene panel hides the scene only with hideAlpha 1.
		Assert.False(UIChain.HideScene);

		top.hideAlpha = 1f;
		UIChain.UpdateAlpha();
		// With hideAlpha 1, the panel below is fully hidden and its canvas turned off. The scene
		// is hidden, and the event fires once.
		Assert.Equal(0f, low.info.group.alpha);
		Assert.False(low.info.canvas.enabled);
		Assert.True(UIChain.HideScene);
		Assert.Equal(1, scene_events);

		// Turning on HideUI makes HideScene false and turns the root camera off.
		UIChain.HideUI = true;
		Assert.False(UIChain.HideScene);
		Assert.False(UIChain.RootCamera.enabled);
		UIChain.HideSceneChangeEvent -= count;

		// Fading in: the raycaster blocks but takes no input until full alpha.
		top.selfAlpha = 0.5f;
		UIChain.UpdateAlpha();
		Assert.True(top.info.ray.enabled);
		Assert.False(top.info.ray.can_input);
	}

	[Fact]
	public void TopActiveReasonsFindTopAndBackPress()
	{
		Init();
		Assert.False(UIChain.IsTopActive(null));
		// IsTopActive_ret gives the reason for the last answer: 1 for null and 2 for a panel that
		// is not in the chain.
		Assert.Equal(1, UIChain.IsTopActive_ret);
		Assert.False(UIChain.IsTopActive(new P()));
		Assert.Equal(2, UIChain.IsTopActive_ret);

		var low = Show(1000);
		var faded = Show(1500);
		faded.selfAlpha = 0f;
		UIChain.UpdateAlpha();
		Assert.False(UIChain.IsTopActive(faded));
		// The faded panel gives 4, and low, the next visible panel, counts as top active. With no
		// modal shown, FindTopOnlyActive returns null and the back press is not handled.
		Assert.Equal(4, UIChain.IsTopActive_ret);
		Assert.True(UIChain.IsTopActive(low));
		Assert.Null(UIChain.FindTopOnlyActive());
		Assert.False(UIChain.OnPressBack());

		var modal = Show(2000, mode: ShowMode.Modal);
		Assert.False(UIChain.IsTopActive(low));
		// Under a modal, low gives 5. The modal itself gives 0, is found as the only active top
		// panel and takes the back press once it handles it.
		Assert.Equal(5, UIChain.IsTopActive_ret);
		Assert.True(UIChain.IsTopActive(modal));
		Assert.Equal(0, UIChain.IsTopActive_ret);
		Assert.Same(modal, UIChain.FindTopOnlyActive());
		modal.handles_back = true;
		Assert.True(UIChain.OnPressBack());

		UIChain.HidePanel(modal.info, true);
		Assert.False(UIChain.IsTopActive(modal));
		// A hidden panel gives 3.
		Assert.Equal(3, UIChain.IsTopActive_ret);
	}

	[Fact]
	public void PressTellsPanelsAboveAndMouseSetup()
	{
		Init();
		var panel = new ScreenTests.TestPanel();
		panel.Show();
		var above = Show(4000);
		Host.Step();
		// The press on btn1 reaches the lower panel and is also reported to the panel above
		// through OnClickBelow.
		ScreenTests.Click(new Vector2(490, 240));
		Assert.Contains("btn1", above.below);
		Assert.Contains("click btn1", panel.calls);

		// Modal panels get a graphic that always catches the pointer; a normal one may not keep it.
		var go = new GameObject("m", typeof(RectTransform));
		UIChain.InitMouseEnabled(go, ShowMode.Modal);
		// Modal setup adds a graphic that always catches the pointer and a Button with no
		// transition.
		Assert.Equal(RaycastType.Always, go.GetComponent<Graphic>().raycastType);
		Assert.Equal(Selectable.Transition.None, go.GetComponent<Button>().transition);
		UIChain.InitMouseEnabled(go, ShowMode.Normal);
		// A Normal setup on the same object puts the graphic back to Default and logs a line
		// naming RaycastType.Always.
		Assert.Equal(RaycastType.Default, go.GetComponent<Graphic>().raycastType);
		Assert.Contains(Host.Logs, l => l.Contains("RaycastType.Always"));

		// Fonts reach inactive texts too.
		var font = new Font();
		var child = new GameObject("t", typeof(RectTransform));
		child.transform.SetParent(go.transform, false);
		var text = child.AddComponent<Text>();
		child.SetActive(false);
		UIChain.SetFonts(go, font);
		Assert.Same(font, text.font);
	}

	[Fact]
	public void ModalAndFadingPanelsBlockThePress()
	{
		Init();
		var panel = new ScreenTests.TestPanel();
		panel.Show();
		var top = Show(4000);
		var go = new GameObject("cover", typeof(RectTransform));
		go.transform.SetParent(top.info.rt, false);
		// The cover stretches over the whole top panel and is made modal, so it catches presses.
		var rt = (RectTransform)go.transform;
		rt.anchorMin = Vector2.zero;
		rt.anchorMax = Vector2.one;
		rt.sizeDelta = Vector2.zero;
		UIChain.InitMouseEnabled(go, ShowMode.Modal);
		Host.Step();
		// Whether a press on the lower panel's button gets through the modal cover above it.
		Func<bool> through = () =>
		{
			int before = panel.calls.Count;
			ScreenTests.Click(new Vector2(490, 240));
			return panel.calls.Count > before;
		};
		// The cover stops the press from reaching the lower panel's button.
		Assert.False(through());
		// A fading panel blocks the press and delivers nothing.
		top.selfAlpha = 0.5f;
		UIChain.UpdateAlpha();
		int pressed = 0;
		Action<GameObject> count = g => pressed++;
		// Counts pointer-down deliveries to any object during the press.
		UnityEngine.EventSystems.PointerInputModule.OnPointerDownEvent += count;
		Assert.False(through());
		UnityEngine.EventSystems.PointerInputModule.OnPointerDownEvent -= count;
		// No object received a pointer-down while the panel was fading.
		Assert.Equal(0, pressed);
	}
}
