/*
 * Builds a scroll view with a List component from an in-memory asset bundle, then checks how the
 * list fills, selects, scrolls and animates. Each test starts from MakeList, which resets the
 * host, replaces the shared item cache and turns the fly animation off, so items from one test
 * never reach another. Static lists make one object per entry. Dynamic lists make only as many
 * objects as fit the 200-high view and pad the content for the rest. Host.Step and Host.Steps
 * advance frames so that layout and scrolling can run between asserts.
 */
namespace Tests;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

// List, static and dynamic, in a 100x200 scroll view of 100x50 items with toggles.
public class ListTests
{
	/// <summary>
	/// SetParent with false keeps the new local size and position rather than world ones. A null
	/// parent leaves the object at the scene root.
	/// </summary>
	internal static RectTransform Rt(string name, Transform parent, float w, float h)
	{
		var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		if (parent != null)
			rt.SetParent(parent, false);
		rt.sizeDelta = new Vector2(w, h);
		return rt;
	}

	/// <summary>
	/// The bool becomes m_IsDynamic in the prefab text. The ScrollRect comes back through sr, and
	/// the List is taken from its content.
	/// </summary>
	static List MakeList(bool dynamic, out ScrollRect sr)
	{
		Host.Reset();
		// A fresh cache for each test, so objects freed in an earlier test are not handed out
		// here.
		List.item_cache = new ListItemCache(); // as App does at launch
		List.enable_fly_anim = false;
		// As a panel's prefab holds it: the view, its content with the layout group, one item template.
		var prefab = AssetBundle.LoadFromMemory(Encoding.UTF8.GetBytes(@"{ ""name"": ""view"", ""components"": [
			{ ""type"": ""UnityEngine.RectTransform"", ""sizeDelta"": [100, 200] },
			{ ""type"": ""UnityEngine.UI.ScrollRect"", ""m_Content"": { ""ref"": ""content"" } } ],
			""children"": [ { ""name"": ""content"", ""components"": [
				{ ""type"": ""UnityEngine.RectTransform"", ""anchorMin"": [0, 1], ""anchorMax"": [1, 1], ""pivot"": [0, 1], ""sizeDelta"": [0, 0] },
				{ ""type"": ""UnityEngine.UI.DampVerticalLayoutGroup"", ""m_Elasticity"": 0, ""m_UseContentSize"": ""Height"" },
				{ ""type"": ""UnityEngine.UI.ToggleGroup"" },
				{ ""type"": ""UnityEngine.UI.List"", ""m_IsDynamic"": " + (dynamic ? "true" : "false") + @" } ],
				""children"": [ { ""name"": ""item"", ""components"": [
					{ ""type"": ""UnityEngine.RectTransform"", ""sizeDelta"": [100, 50] },
					{ ""type"": ""UnityEngine.UI.UIState"" },
					{ ""type"": ""UnityEngine.UI.Toggle"", ""m_Group"": { ""ref"": ""content"" } } ] } ] } ] }")).mainAsset as GameObject;
		// The test works on a live copy of the loaded prefab rather than on the asset itself.
		sr = Object.Instantiate(prefab).GetComponent<ScrollRect>();
		return sr.content.GetComponent<List>();
	}

	// Equal by id, as entries refreshed with new contents are.
	class Entry
	{
		public int id;
		public string text;
		/// <summary>
		/// Two entries with the same id compare equal whatever their text, so UpdateItems can match
		/// a refreshed entry to the item it already has.
		/// </summary>
		public override bool Equals(object o) => o is Entry e && e.id == id;
		public override int GetHashCode() => id;
	}

	/// <summary>
	/// Goes through the toggle's own click handler, so the rules of the toggle group on the content
	/// apply.
	/// </summary>
	static void Click(GameObject go) => go.GetComponent<Toggle>().OnPointerClick(new PointerEventData());

	[Fact]
	public void StaticListItemsSelectionAndMoves()
	{
		var list = MakeList(false, out var sr);
		var painted = new List<string>();
		// The paint callback runs once per item in data order, and painted records that order.
		list.UpdateItems(new List<string> { "a", "b", "c", "d", "e", "f", "g", "h" }, (go, s) => painted.Add(s));
		Assert.Equal(8, list.ItemCount);
		Assert.Equal("abcdefgh", string.Concat(painted));
		Assert.Same(list.GetItem(2), list.FindItemByData("c"));

		list.SelectItemByData("c");
		// Clicking d after selecting c leaves only d on, because all item toggles share the
		// content's ToggleGroup.
		Click(list.GetItem(3));
		Assert.Equal(new object[] { "d" }, list.GetSelectedDataList());
		Assert.False(list.GetItem(2).GetComponent<Toggle>().isOn);

		list.RemoveItem(0);
		painted.Clear();
		// After index 0 is removed, the repaint covers the seven remaining entries, starting from
		// b.
		list.RepaintItems();
		Assert.Equal("bcdefgh", string.Concat(painted));

		Host.Step();
		// Seven items of 50 make the content 7 × 50 = 350 high once a frame has run the layout.
		Assert.Equal(350f, sr.content.rect.height);
		// Moving to the last item scrolls until the content's bottom meets the view's: 350 − 200 =
		// 150.
		list.MoveToLast(false);
		Host.Steps(2);
		Assert.Equal(150f, sr.content.anchoredPosition.y, 2);
		// c is now second, so its top is at 1 × 50 = 50. The animated move starts from 150, so
		// after one frame y lies between the two.
		list.MoveToItem("c", false, true);
		Host.Step();
		Assert.InRange(sr.content.anchoredPosition.y, 51f, 149f); // on its way
		Host.Steps(90);
		Assert.Equal(50f, sr.content.anchoredPosition.y, 1);
		// With y at 50 the view spans 50 to 250. c (50 to 100) lies inside it, and h (300 to 350)
		// does not.
		Assert.True(list.IsDataVisible("c", 0));
		Assert.False(list.IsDataVisible("h", 0));

		list.RemoveAllItems();
		Assert.Equal(0, list.ItemCount);
	}

	[Fact]
	public void FlyAnimationSlidesACopyOutAndTheListIn()
	{
		var list = MakeList(false, out var sr);
		list.UpdateItems(new List<string> { "a" }, (go, s) => { });
		Host.Step();
		// The fly animation is on only for this one UpdateItems call. The slide-out copy of the
		// old item is put under the view, which is why the view has two children.
		List.enable_fly_anim = true;
		list.UpdateItems(new List<string> { "x" }, (go, s) => { }, 1);
		List.enable_fly_anim = false;
		var view = sr.transform;
		Assert.Equal(2, view.childCount);
		Host.Steps(27); // 0.45 s: the copy is gone, the new item is half way in
		Assert.Equal(1, view.childCount);
		// Mid-slide the item's x is between 60 and 140. At rest it is 50, the centre of a 100-wide
		// item.
		Assert.InRange(list.GetItem(0).GetComponent<RectTransform>().anchoredPosition.x, 60f, 140f);
		Host.Steps(20);
		Assert.Equal(50f, list.GetItem(0).GetComponent<RectTransform>().anchoredPosition.x, 1);
	}

	[Fact]
	public void DynamicListMakesOnlyVisibleItemsAndReusesThem()
	{
		var list = MakeList(true, out var sr);
		list.UpdateItems(Enumerable.Range(0, 100).ToList(), (go, i) => { });
		var content = sr.content;
		// The 200-high view holds 200 / 50 = 4 items, so only four objects are made besides the
		// template.
		Assert.Equal(5, content.childCount); // template and 4 items
		// The 96 entries without objects are covered by bottom padding of 96 × 50 = 4800, which
		// keeps the content 100 × 50 = 5000 high.
		Assert.Equal(4800, list.layoutGroup.padding.bottom);
		Assert.Equal(5000f, content.rect.height);
		Assert.True(list.IsDataVisible(3, 0));

		var first = list.FindItemByData(0);
		var second = list.FindItemByData(1);
		// At 60 the first visible entry is 60 / 50 = 1. Entry 0's object is freed and top padding
		// becomes 1 × 50 = 50, while entry 1 keeps its object.
		content.anchoredPosition = new Vector2(0, 60);
		Host.Step();
		Assert.Null(list.FindItemByData(0));
		Assert.Same(second, list.FindItemByData(1));
		Assert.Equal(50, list.layoutGroup.padding.top);
		// Trading the freed item for padding leaves the scroll position at 60.
		Assert.Equal(60f, content.anchoredPosition.y, 1);
		content.anchoredPosition = new Vector2(0, 110);
		Host.Step();
		// The object made for entry 0 was freed, then handed out again for a later entry.
		Assert.Same(content, first.transform.parent);
		// The reused object's UIState holds its new entry, and FindItemByData finds the object by
		// that entry.
		Assert.Same(first, list.FindItemByData(first.GetComponent<UIState>().data));
		Assert.True((int)first.GetComponent<UIState>().data > 4);

		// At 3000 the first visible entry is 3000 / 50 = 60 and the top padding is 3000. The
		// object count stays near the four-item window plus the template.
		content.anchoredPosition = new Vector2(0, 3000);
		Host.Step();
		Assert.NotNull(list.FindItemByData(60));
		Assert.Equal(3000, list.layoutGroup.padding.top);
		Assert.True(content.childCount <= 6);
	}

	[Fact]
	public void DynamicListRepaintsWithTheRefreshedEntries()
	{
		var list = MakeList(true, out var sr);
		var painted = new List<string>();
		// The second pass sends entries equal by id to the first ones but with new text.
		foreach (var text in new[] { "old", "new" })
			list.UpdateItems(Enumerable.Range(0, 10).Select(i => new Entry { id = i, text = text }).ToList(), (go, e) => painted.Add(e.text));
		painted.Clear();
		list.RepaintItems();
		// Only the four made objects repaint, and each shows "new". This shows the list keeps the
		// refreshed entries rather than the old equal ones.
		Assert.Equal(new[] { "new", "new", "new", "new" }, painted);
	}

	[Fact]
	public void DynamicListKeepsSelectionOffScreenAndMovesToUnmadeItems()
	{
		var list = MakeList(true, out var sr);
		list.UpdateItems(Enumerable.Range(0, 100).ToList(), (go, i) => { });
		// Selection is kept with the data, so entry 1 stays selected after scrolling to 3000 frees
		// its object.
		list.SelectItemByData(1);
		sr.content.anchoredPosition = new Vector2(0, 3000);
		Host.Step();
		Assert.Null(list.FindItemByData(1));
		Assert.Equal(1, list.GetFirstSelectedData());

		// MoveToItem reaches 98, and later 1, although neither has an object when it is called.
		// The few frames let the scroll and item making catch up.
		list.MoveToItem(98, true, false);
		Host.Steps(3);
		Assert.True(list.IsDataVisible(98, 0));
		list.MoveToItem(1, false, false);
		Host.Steps(3);
		Assert.True(list.IsDataVisible(1, 0));
		// The object made again for entry 1 comes back with its toggle on.
		Assert.True(list.FindItemByData(1).GetComponent<Toggle>().isOn);

		list.AppendItem(100);
		// The cast to object picks the remove-by-data overload over the index one. After the
		// append, 100 entries remain, none of them 1.
		list.RemoveItem((object)1);
		Assert.Equal(100, list.GetInnerDataList().Count);
		Assert.DoesNotContain(1, list.GetInnerDataList());
		Assert.Null(list.GetFirstSelectedData()); // the selected entry went with its data
	}
}
