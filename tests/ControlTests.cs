/*
 * Drives the custom UI controls through simulated frames and pointer events. It covers damp layout
 * groups with their hide and show easing and layout modifiers, a ViewStack following a
 * ToggleGroup, and the NumberInput and NumberSlider controls. It also covers ScrollRect move
 * state, drag and pointer handlers that forward to a UIEventListener, and RectTransform, camera
 * and tween helpers. Private prefab fields are filled by reflection through Set, mostly while the
 * GameObject is inactive, so components start with their fields in place once activated. Rt,
 * imported from ListTests, builds sized RectTransforms, and Host.Step advances the frames that
 * easing and fades rely on.
 */
namespace Tests;

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;
using static ListTests;

// Damp layout groups, ViewStack, number inputs, toggles, input handlers, extensions.
public class ControlTests
{
	/// <summary>
	/// Records each event as "type:sender name" with its data, so tests can assert the exact
	/// sequence a listener forwards.
	/// </summary>
	class Rec : IUIEventHandler
	{
		public List<string> got = new List<string>();
		public List<UIEventData> data = new List<UIEventData>();
		public void HandleEvent(UIBehaviour sender, string type, UIEventData d)
		{
			got.Add(type + ":" + sender.name);
			data.Add(d);
		}
		public void HandleUpdate() { }
	}

	// Private serialized fields, as a prefab would fill them.
	static void Set(object o, string field, object value)
	{
		// The loop walks the base types because GetField does not return private fields declared
		// on a base class. An unknown name throws, so a mistyped field fails the test.
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (f != null) { f.SetValue(o, value); return; }
		}
		throw new ArgumentException(field);
	}

	static Rec Listen(Transform t)
	{
		var rec = new Rec();
		// SetHandler already sends the new handler an OnEnable event (see the last drag test), so
		// the list is cleared to start empty.
		t.gameObject.AddComponent<UIEventListener>().SetHandler(rec);
		rec.got.Clear();
		return rec;
	}

	/// <summary>
	/// A 400x100 row with spacing 10 and 50x50 items, so each item takes a 60-unit slot.
	/// </summary>
	static DampHorizontalLayoutGroup Row(out RectTransform[] items, int count)
	{
		Host.Reset();
		var row = Rt("row", null, 400, 100);
		var g = row.gameObject.AddComponent<DampHorizontalLayoutGroup>();
		g.spacing = 10;
		items = new RectTransform[count];
		for (int i = 0; i < count; i++)
			items[i] = Rt("i" + i, row, 50, 50);
		return g;
	}

	[Fact]
	public void DampGroupPlacesThenEasesToTargetsAndHidesAfterTheExit()
	{
		var g = Row(out var it, 3);
		int stops = 0;
		g.onStop.AddListener(() => stops++);
		Host.Step();
		// The first layout snaps: pivot-centred items from the top-left, 60 apart.
		Assert.Equal(new Vector2(85, -25), it[1].anchoredPosition);

		// Enables the hide effect: a leaving item moves by (0,100) at unchanged scale before it
		// goes inactive.
		Set(g, "m_HideEffectData", new DampHorizontalOrVerticalLayoutGroup.ShowHideEffectData { enabled = true, offset = new Vector2(0, 100), scale = Vector2.one });
		// With false the item is only deactivated once its exit ends. The later call with true
		// destroys it, which is why it[2] then compares as false.
		g.HideItem(it[0].gameObject, false);
		Host.Steps(2);
		// The target of the second item is one slot (60) to the left of where it was.
		Assert.Equal(new Vector2(-60, 0), g.GetLayoutPosError(it[1]) + (it[1].anchoredPosition - new Vector2(85, -25)));
		Assert.True(it[0].gameObject.activeSelf); // still leaving
		// Two frames in, the item sits between its old and new slot rather than snapping.
		Assert.InRange(it[1].anchoredPosition.x, 26f, 84f);
		Host.Steps(60);
		Assert.False(it[0].gameObject.activeSelf);
		// Motion ends within a unit of the target.
		Assert.InRange(it[1].anchoredPosition.x, 24f, 26f);
		Assert.InRange(g.GetLayoutPosError(it[1]).sqrMagnitude, 0f, 1f);
		Assert.True(stops >= 1);

		g.ShowItem(it[0].gameObject);
		g.HideItem(it[2].gameObject, true);
		// Item 0 returns to the first slot (25) and item 1 to the second (85) while item 2 leaves
		// and is destroyed.
		Host.Steps(60);
		Assert.False(it[2]);
		Assert.InRange(it[0].anchoredPosition.x, 24f, 26f);
		Assert.InRange(it[1].anchoredPosition.x, 84f, 86f);

		g.elasticity = 0; // no exit motion: hidden at once
		g.HideItem(it[1].gameObject, false);
		Host.Step();
		Assert.False(it[1].gameObject.activeSelf);
	}

	[Fact]
	public void ModifiersBendTheTargets()
	{
		var g = Row(out var it, 4);
		// With four items, the asserts put item 0 at (0,100) and item 2 at (0,-100) from the rect
		// centre.
		g.gameObject.AddComponent<PolygonLayoutModifier>();
		Host.Step();
		// Round a circle of radius 100 about the rect centre, counter-clockwise from the top.
		Assert.Equal(0f, it[0].anchoredPosition.x, 3);
		Assert.Equal(100f, it[0].anchoredPosition.y, 3);
		Assert.Equal(-100f, it[2].anchoredPosition.y, 3);

		// A second row becomes the content of a ScrollRect with a view of the same size, anchored
		// top-left so the row starts at the view's left edge.
		g = Row(out it, 3);
		var sr = Rt("view", null, 400, 100).gameObject.AddComponent<ScrollRect>();
		var content = (RectTransform)g.transform;
		content.SetParent(sr.transform, false);
		content.anchorMin = content.anchorMax = content.pivot = new Vector2(0, 1);
		sr.content = content;
		var scale = g.gameObject.AddComponent<ScaleLayoutModifier>();
		Set(scale, "m_ScrollRect", sr);
		// Scale runs from 2 at the view's start to 1 at its end, with flat tangents.
		Set(scale, "m_ScaleCurve", new AnimationCurve(new Keyframe(0, 2, 0, 0), new Keyframe(1, 1, 0, 0)));
		// The modifier is added after the group was built, so ReApplyModifier is needed for it to
		// take effect.
		g.ReApplyModifier();
		Host.Step();
		// The view covers the row, so the first item (centre 25 of 400) is near the curve's start.
		Assert.InRange(it[0].localScale.x, 1.9f, 2f);
		Assert.InRange(it[2].localScale.x, 1.5f, 1.9f);

		// The curve shifts each target by 10 and keeps the spacing.
		var curve = g.gameObject.AddComponent<CurveLayoutModifier>();
		Set(curve, "m_ScrollRect", sr);
		// A flat curve at 1 times an amount of 10 adds 10 to every x, so targets 25 and 85 become
		// 35 and 95.
		Set(curve, "m_PosAmount", 10f);
		Set(curve, "m_PosCurve", new AnimationCurve(new Keyframe(0, 1, 0, 0), new Keyframe(1, 1, 0, 0)));
		Host.Steps(60);
		Assert.InRange(it[0].anchoredPosition.x, 34f, 36f);
		Assert.InRange(it[1].anchoredPosition.x, 94f, 96f);
	}

	[Fact]
	public void ViewStackFollowsTheGroupAndTheGroupBroadcastsClicks()
	{
		Host.Reset();
		var panel = Rt("panel", null, 400, 400);
		// The listener is on the panel, an ancestor of the group, yet it receives the group's
		// Change event named after the tabs object.
		var rec = Listen(panel);
		var group = Rt("tabs", panel, 400, 50).gameObject.AddComponent<ToggleGroup>();
		var ta = Rt("a", group.transform, 50, 50).gameObject.AddComponent<Toggle>();
		var tb = Rt("b", group.transform, 50, 50).gameObject.AddComponent<Toggle>();
		ta.group = tb.group = group;
		ta.isOn = true;
		var stack = Rt("stack", panel, 400, 350);
		var va = Rt("a", stack, 10, 10).gameObject;
		var vb = Rt("b", stack, 10, 10).gameObject;
		// Views are named like the toggles; the asserts expect the view matching the selected
		// toggle to be the active one.
		stack.gameObject.AddComponent<ViewStack>().toggleGroup = group;
		var mark = Rt("mark", tb.transform, 10, 10).gameObject;
		mark.SetActive(false);
		// The state component is set up while the mark is inactive. It then sets the mark's alpha
		// to 0.5 while tb is on and back to 1 when tb is off.
		mark.AddComponent<EmptyImage>();
		var tcs = mark.AddComponent<ToggleChangeState>();
		Set(tcs, "m_Toggle", tb);
		Set(tcs, "m_TargetAlpha", 0.5f);
		mark.SetActive(true);
		var alpha = mark.GetComponent<CanvasRenderer>();

		// A user click turns ta off through the group and broadcasts one Change event; the old
		// view fades for some frames before it deactivates.
		tb.OnPointerClick(new PointerEventData());
		Assert.False(ta.isOn);
		Assert.Equal(new[] { "Change:tabs" }, rec.got);
		Assert.True(va.activeSelf); // fading out
		Host.Steps(20);
		Assert.False(va.activeSelf);
		Assert.True(vb.activeSelf);
		Assert.Equal("b", group.GetSelectedItemId());
		Assert.Equal(0.5f, alpha.GetAlpha(), 3);

		tb.OnPointerClick(new PointerEventData()); // the one selected stays on
		Assert.True(tb.isOn);
		group.SelectItemById("a"); // a change by code switches at once, unannounced
		Assert.True(va.activeSelf);
		Assert.False(vb.activeSelf);
		// Still only the one event from the click.
		Assert.Single(rec.got);
		Host.Steps(10);
		Assert.Equal(1f, alpha.GetAlpha(), 3);
	}

	[Fact]
	public void NumberInputClampsStepsAndRejectsMinAboveMax()
	{
		Host.Reset();
		var go = Rt("num", null, 200, 50).gameObject;
		// Inactive while the private fields are filled, as a prefab would arrive.
		go.SetActive(false);
		var input = Rt("input", go.transform, 100, 50).gameObject.AddComponent<InputField>();
		var add = Rt("add", go.transform, 50, 50).gameObject.AddComponent<Button>();
		var dec = Rt("dec", go.transform, 50, 50).gameObject.AddComponent<Button>();
		var num = go.AddComponent<NumberInput>();
		Set(num, "m_Input", input);
		Set(num, "m_BtnAdd", add);
		Set(num, "m_BtnDec", dec);
		go.SetActive(true);

		// The range here is 0..100: 150 clamps to 100, and the add button is disabled at the
		// maximum.
		num.Value = 150;
		Assert.Equal("100", input.text);
		Assert.False(add.interactable);
		dec.OnPointerClick(new PointerEventData());
		Assert.Equal("99", input.text);
		// onRepeat is the hold-to-repeat event; one invocation adds one step.
		add.onRepeat.Invoke();
		Assert.Equal("100", input.text);
		input.text = "abc"; // typed text is parsed and clamped back when the edit ends
		input.onEndEdit.Invoke(input.text);
		// Text that does not parse becomes 0, the minimum, which disables the decrement button.
		Assert.Equal("0", input.text);
		Assert.False(dec.interactable);
		num.MaxValue = 40;
		input.text = "55";
		input.onEndEdit.Invoke(input.text);
		Assert.Equal("40", input.text);
		// After the minimum rises to 10, text below it is left alone while typing; clamping only
		// happens when the edit ends.
		num.MinValue = 10;
		input.text = "1"; // the first digit of 15 stays while typing
		Assert.Equal("1", input.text);
		input.text = "15";
		input.onEndEdit.Invoke(input.text);
		Assert.Equal("15", input.text);
		// A minimum of 50 above the current maximum of 40 throws with this message.
		var e = Assert.Throws<Exception>(() => num.MinValue = 50);
		Assert.Equal("min-max error!", e.Message);
	}

	[Fact]
	public void NumberSliderAndScrollRectMoveState()
	{
		Host.Reset();
		var go = Rt("ns", null, 200, 50).gameObject;
		go.SetActive(false);
		var slider = Rt("slider", go.transform, 100, 50).gameObject.AddComponent<Slider>();
		var add = Rt("add", go.transform, 50, 50).gameObject.AddComponent<Button>();
		var ns = go.AddComponent<NumberSlider>();
		Set(ns, "m_Slider", slider);
		Set(ns, "m_BtnAdd", add);
		go.SetActive(true);
		// One click on add takes the slider to 1, which disables add at the end of its range.
		add.OnPointerClick(new PointerEventData());
		Assert.Equal(1f, slider.value);
		Assert.False(add.interactable);

		var view = Rt("view", null, 100, 100);
		var sr = view.gameObject.AddComponent<ScrollRect>();
		// Content 300 tall in a 100-tall view leaves 200 of vertical travel.
		sr.content = Rt("content", view, 100, 300);
		sr.content.anchoredPosition = new Vector2(0, -100); // tops aligned
		var arrow = Rt("down", null, 10, 10).gameObject;
		arrow.SetActive(false);
		var btn = arrow.AddComponent<Button>();
		var ms = arrow.AddComponent<ScrollRectMoveState>();
		Set(ms, "m_ScrollRect", sr);
		// The arrow shows whether the content can still move down; it is interactable after a
		// couple of frames.
		Set(ms, "m_Dir", MoveDirection.Down);
		arrow.SetActive(true);
		Host.Steps(2);
		Assert.True(btn.interactable);
		// At the top, moving up is impossible.
		Assert.False(sr.IsCanMove(MoveDirection.Up));
		var moves = new List<Vector2>();
		sr.onValueChanged.AddListener(moves.Add);
		var e = new PointerEventData { position = new Vector2(0, 0) };
		// A drag of (5,40) moves the content only vertically, from -100 to -60, and raises exactly
		// one value change.
		sr.OnBeginDrag(e);
		e.position = new Vector2(5, 40);
		sr.OnDrag(e);
		sr.OnEndDrag(e);
		Host.Step();
		Assert.Equal(new Vector2(0, -60), sr.content.anchoredPosition); // only down the content's free axis
		Assert.Single(moves);
		sr.content.anchoredPosition = new Vector2(0, 500); // past the end: pulled back, then reported
		Host.Step();
		// The content stops at 100, the end of its 200 of travel from -100; there the down arrow
		// is no longer interactable.
		Assert.Equal(100f, sr.content.anchoredPosition.y);
		Assert.False(btn.interactable);
	}

	[Fact]
	public void DragAndPointerHandlersBroadcastToTheListener()
	{
		Host.Reset();
		var panel = Rt("panel", null, 400, 400);
		var rec = Listen(panel);
		var area = Rt("area", panel, 100, 100).gameObject;
		area.AddComponent<DragEventHandler>();
		area.AddComponent<PointerEventHandler>();
		var e = new PointerEventData { position = new Vector2(10, 10), eligibleForClick = true };
		// The pointer-down and the begin-drag each yield a Down, and each of the two moves (5 and
		// 15 along x) yields a Drag.
		ExecuteEvents(area, e, new Vector2(15, 10), new Vector2(30, 10));
		Assert.Equal(new[] { "Down:area", "Down:area", "Drag:area", "Drag:area", "EndDrag:area", "Up:area" }, rec.got);
		Assert.False(e.eligibleForClick); // moved past 10 px
		// Entry 4 is the EndDrag event; its drag data carries the start point, the last point and
		// the area's size.
		var drag = rec.data[4].drag_data;
		Assert.Equal(new Vector2(10, 10), drag.start_pos);
		Assert.Equal(new Vector2(30, 10), drag.cur_pos);
		Assert.Equal(new Vector2(100, 100), drag.size);

		var room = Rt("room", panel, 100, 200).gameObject.AddComponent<RoomTouchBehaviour>();
		var moves = new List<Vector2>();
		room.OnDragEvent += moves.Add;
		// One OnDrag raises OnDragEvent once; for this delta the converted move is (0.5, 0.5).
		room.OnDrag(new PointerEventData { position = new Vector2(25, 0), delta = new Vector2(25, 50) });
		Assert.Equal(new Vector2(0.5f, 0.5f), moves[0]);

		// A new handler: the old one is told it is disabled and destroyed, the new one enabled.
		var rec2 = new Rec();
		panel.GetComponent<UIEventListener>().SetHandler(rec2);
		// Entries 6 and 7 come right after the six pointer events.
		Assert.Equal(new[] { "OnDisable:panel", "OnDestroy:panel" }, rec.got.GetRange(6, 2));
		Assert.Equal(new[] { "OnEnable:panel" }, rec2.got);
	}

	/// <summary>
	/// Replays a press, a drag through the given points and a release. Delta is computed from the
	/// previous position before that position is overwritten.
	/// </summary>
	static void ExecuteEvents(GameObject go, PointerEventData e, params Vector2[] path)
	{
		go.GetComponent<PointerEventHandler>().OnPointerDown(e);
		var drag = go.GetComponent<DragEventHandler>();
		drag.OnBeginDrag(e);
		foreach (var p in path)
		{
			e.delta = p - e.position;
			e.position = p;
			drag.OnDrag(e);
		}
		drag.OnEndDrag(e);
		go.GetComponent<PointerEventHandler>().OnPointerUp(e);
	}

	[Fact]
	public void ExtensionsTweenAndRanges()
	{
		Host.Reset();
		var parent = Rt("p", null, 200, 200);
		var rt = Rt("c", parent, 40, 20);
		// With a centre pivot, a 40x20 rect at (30,-20) from the parent's top-left has its
		// top-left corner at (30-20, 20-10), an inset of (10,10).
		rt.anchorMin = rt.anchorMax = new Vector2(0, 1);
		rt.anchoredPosition = new Vector2(30, -20);
		Assert.Equal(new Vector2(10, 10), rt.GetInset());
		Assert.Equal(new Vector2(30, -20), rt.GetPosByInset(new Vector2(10, 10)));
		rt.anchoredPosition = new Vector2(-5, -20); // sticks out 25 of its 40
		// The fraction reads as the share allowed outside the parent: 25/40 = 0.625 exceeds 0.5
		// but not 1.
		Assert.False(ugui_ext.Contains(parent, rt, 0.5f));
		Assert.True(ugui_ext.Contains(parent, rt, 1f));

		// A press seen by a perspective camera 10 in front of the plane lands where it points.
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		var press = new PointerEventData { position = cam.WorldToScreenPoint(new Vector3(2, 1, 0)), pressEventCamera = cam };
		var local = press.GetLocalPosPress(parent);
		Assert.Equal(2f, local.x, 3);
		Assert.Equal(1f, local.y, 3);

		// The copy ignores layout, is not interactable and sits first among its siblings.
		var copy = rt.gameObject.GetOrCreateComponent<UIState>().gameObject.CreateCopy();
		Assert.True(copy.GetComponent<UIState>().ignoreLayout);
		Assert.False(copy.GetComponent<CanvasGroup>().interactable);
		Assert.Equal(0, copy.transform.GetSiblingIndex());

		var group = parent.gameObject.AddComponent<CanvasGroup>();
		// Tweens are keyed by name. Partway through the fade the alpha is still between the ends.
		parent.gameObject.Tween("fade", group.ChangeAlpha(0, 0.5f, false));
		Host.Steps(15);
		Assert.InRange(group.alpha, 0.3f, 0.7f);
		parent.gameObject.Tween("fade", group.ChangeAlpha(1, 0.5f, false)); // replaces the first
		Host.Steps(40);
		Assert.Equal(1f, group.alpha);

		// With these flags the range is the vertical span negated: y from -150 to -50 becomes
		// 50..150.
		var r = Range2.FromRect(new Rect(0, -150, 100, 100), false, true);
		Assert.Equal("(50, 150)", r.ToString());
		// The end is exclusive for overlap: 140..200 overlaps 50..150, while 150..200 only touches
		// it.
		Assert.True(r.ContainsAny(new Range2(140, 200)));
		Assert.False(r.ContainsAny(new Range2(150, 200)));
	}
}
