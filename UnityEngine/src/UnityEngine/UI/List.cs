/*
 * A UI list that treats its first child as a hidden template and clones it once per data element.
 * In static mode it creates an item for every element. In dynamic mode it keeps only the items
 * that overlap the scroll view, reusing them as the view scrolls. UpdateItems is the entry point:
 * it initializes the list on first use, stores the typed update handler as an object-typed
 * callback, and dispatches to the static or dynamic path. In dynamic mode, _data_list holds all
 * data, _item_list holds the live items in display order, and _sel_list records selection by data,
 * since recycled toggles cannot keep it. Layout padding stands in for the elements that have no
 * item, so the scroll extent stays proportional to the data count.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Extend/List")]
	public class List : UIBehaviour
	{
		/// <summary>
		/// 是否是动态列表
        /// 1. 动态列表采用对象池技术, 对于一万个对象列表, 只分配10几个对象, 滚动时不断重用
        /// 2. 静态列表会创建全部对象, 一次性分配, 如果滚动不顺畅请再动态列表
		/// </summary>
		[SerializeField]
		bool m_IsDynamic;

       /// <summary>
       /// 是否是动态列表
       /// </summary>
        public bool isDynamic
        {
            get { return m_IsDynamic; }
            set
            {
                // CheckInit builds mode-specific state (the dynamic lists and the scroll listener
                // only when dynamic), so the mode is locked once it has run.
                if (_has_init)
                    throw new Exception("List 已经初始化, 不能改变是否动态!");

                m_IsDynamic = value;
            }
        }

		/// <summary>
		/// 附表格属性的 proto，仅 ItemEditor 编辑器模式用。
		/// </summary>
		[HideInInspector]
		public string item_proto_id;
		
		/// <summary>
		/// 附表格属性的列表，仅 ItemEditor 编辑器模式用。
		/// </summary>
		[HideInInspector]
		public string list_uni_id;

		/// <summary>
		/// Set to true on the copy that PlayFlyOut creates.
		/// </summary>
		[NonSerialized]
		public bool is_clone;

		/// <summary>
		/// When true, _DynRestoreSelection selects the first data element whenever nothing is
		/// selected and the group's NeedSelectDefault holds.
		/// </summary>
		[NonSerialized]
		public bool selectDefault = true;

		/// <summary>
		/// Shared by every List instance; AllocItem and DestroyItem go through it, so it must be
		/// assigned before any item is created.
		/// </summary>
		public static IItemCache item_cache;
		/// <summary>
		/// When true, UpdateItems plays a fly-out/fly-in only if its data_type differs from the one
		/// last shown.
		/// </summary>
		public static bool enable_fly_anim = false;

        private bool           _has_init;
        private GameObject     _item0;
        private int            _alloc_count;
        /// <summary>
        /// Template size, null until GetItemDefaultSize measures it; after that it stays cached,
        /// because CheckInit resets it only once.
        /// </summary>
        private Vector2?       _size0;
        private bool           _has_toggle;
		private ToggleGroup    _group;
		private ScrollRect     _sr;
		private Action<GameObject, object>   _update_handler;
		/// <summary>
		/// Compared against the data_type argument in UpdateItems and updated only while
		/// enable_fly_anim is true.
		/// </summary>
		private int            _data_type;  // 当前是用哪一种数据来显示

	//-------------------------------------------------------
    private HorizontalOrVerticalLayoutGroup _layout_group;
    /// <summary>
    /// Padding captured at dynamic init; every later padding starts from a clone of it, so
    /// extensions never accumulate.
    /// </summary>
    private RectOffset _raw_padding;
	private ScrollRect _scroll_rect;
	
	/// <summary>
	/// These three lists exist only in dynamic mode; _DynInit is their only creator.
	/// </summary>
	private List<object> _data_list;
	private List<object> _sel_list;
	private List<DynItem>  _item_list;

	// 临时状态
	private object     _move_to_data;
	private RectTransform _move_to_rt;

	/// <summary>
	/// Static buffer shared by all lists; Trace fills it and EndTrace flushes it, and both calls
	/// compile away unless ENABLE_TRACE is defined.
	/// </summary>
	static List<string>    _trace_list;

	/// <summary>
	/// Runs once per component: it takes child 0 as the template and hides it, so the list must
	/// have at least one child before any public call.
	/// </summary>
	private void CheckInit()
	{
		if (_has_init)
			return;

        _has_init = true;
        _item0 = transform.GetChild(0).gameObject;
        _item0.SetActive(false);
		_alloc_count = 0;
        _size0 = null;

        _has_toggle = false;
        _group = null;
        // Selection features turn on only when the template's Toggle belongs to a group; a toggle
        // without a group leaves _has_toggle false.
        var toggle = _item0.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.ClearSelection();

            if (toggle.group != null)
            {
                _has_toggle = true;
                _group = toggle.group;
            }
        }

		// Used by the static path for scrolling; the dynamic path uses _scroll_rect, which is
		// looked up the same way in _DynInit.
		_sr = GetComponentInParent<ScrollRect>();

		if (m_IsDynamic)
			_DynInit();
	}

    /// <summary>
    /// Activates the template only while it is measured, and requires a UIState on it; the measured
    /// size drives all dynamic index and padding estimates.
    /// </summary>
    public Vector2 GetItemDefaultSize()
    {
        if (_size0 == null)
        {
            _item0.SetActive(true);
            _item0.GetComponent<UIState>().RebuildSelfLayout(true);
            _size0 = (_item0.transform as RectTransform).rect.size;
            _item0.SetActive(false);
        }

        return _size0.Value;
    }

	/// <summary>
	/// Takes an instance from the shared cache, resets its toggle and joins it to the template's
	/// group, then parents it without keeping its world position so it follows this layout.
	/// </summary>
	GameObject AllocItem()
	{
		var ps = item_cache.Alloc(this, _item0);
		if (ps.keepSide == KeepSide.FreePos)
			ps.keepSide = KeepSide.None;

		if (_has_toggle)
		{
			var toggle = ps.GetComponent<Toggle>();
			if (toggle != null)
			{
				toggle.isOn = false;
				toggle.group = _group;
			}
			else
			{
				Log.LogError("AllocItem, 在 item 上找不到 toggle! proto_id:{0}", item_proto_id);
			}
		}

		var item = ps.gameObject;
		// Example: with template "Cell", successive allocations are named "Cell 0", "Cell 1" and
		// so on; the counter is never reset after init.
		item.name = _item0.name + " " + _alloc_count++;
		item.transform.SetParent(transform, false);
		item.SetActive(true);

		return item;
	}

	/// <summary>
	/// The toggle is detached from the group and switched off before the item goes back to the
	/// pool, so a pooled item neither stays registered nor stays on.
	/// </summary>
	void DestroyItem(GameObject go)
	{
		if (_has_toggle)
		{
			var toggle = go.GetComponent<Toggle>();
			toggle.group = null;
			toggle.isOn = false;
		}
		item_cache.Free(this, go);
	}

	/// <summary>
	/// Throws when the mode the caller needs differs from the configured m_IsDynamic.
	/// </summary>
	void ValidateDynamic(bool is_dynamic)
	{
        if (m_IsDynamic && !is_dynamic)
            throw new Exception("不能设置为动态列表");
        if (!m_IsDynamic && is_dynamic)
            throw new Exception("需要设置为动态列表");
	}

	void ValidateHasToggle()
	{
		if (!_has_toggle)
            throw new Exception("需要在 item 中添加 Toggle 组件");
	}

	void ValidateHasUpdateHandler()
	{
		if (_update_handler == null)
            throw new Exception("必须首先调用 UpdateItems");
	}

    /// <summary>
    /// Repeatedly frees child 1 until only the template at index 0 remains; the loop only ends if
    /// item_cache.Free takes the child off this transform.
    /// </summary>
    private void _RemoveAll(bool clear_data, bool clear_handler)
    {

		var trans = transform;

		while (trans.childCount > 1) {
			GameObject go = trans.GetChild (1).gameObject;
			DestroyItem (go);
		}

        if (m_IsDynamic)
            _DynOnRemoveAll(clear_data);

        if (clear_handler)
            _update_handler = null;
    }

	/// <summary>
	/// With clear_data false, the data and selection survive so items can be rebuilt from them;
	/// _item_list is always cleared because its objects were just freed.
	/// </summary>
	void _DynOnRemoveAll(bool clear_data)
	{
		if (clear_data)
		{
			_data_list.Clear();
			_sel_list.Clear();
		}
		_item_list.Clear();
	}

	// 对于动态列表, 该方法只会调用一次, 后续请使用其他方法操作动态列表
	public void UpdateItems<T>(List<T> list, Action<GameObject, T> UpdateUIHandler, int data_type = 0)
	{
		if (list == null)
			list = new List<T>();

		Log.LogUI("List.UpdateItems, start, name:{0}, count:{1}", name, list.Count);

		CheckInit();

		// The wrapper casts back to T, so data added later through AppendItem must be a T; in
		// dynamic mode the resulting exception is caught and logged by _DynUpdateItem.
		_update_handler = (go, data) => UpdateUIHandler(go, (T)data);

		bool need_anim = false;
		// Example: consecutive calls with data_type 0, then 1, then 1 animate only on the second
		// call.
		if (enable_fly_anim && _data_type != data_type)
		{
			_data_type = data_type;
			need_anim = true;
		}

		float wait_time = 0;
		// The fly-out copy is taken before the list is refilled, so it shows the old content while
		// the real list flies in after wait_time.
		if (need_anim)
			wait_time = PlayFlyOut();

		if (m_IsDynamic)
            UpdateDynList<T>(list, UpdateUIHandler);
        else
            UpdateStaticList<T>(list, UpdateUIHandler);

		if (need_anim)
			PlayFlyIn(wait_time);

		Log.LogUI("List.UpdateItems, end, name:{0}", name);
	}

	// 对动态列表, 刷新内部列表的 UI
	public void RepaintItems()
	{
		if (_update_handler == null)
		{
			Log.LogError("RepaintItems, lost handler!");
			return;
		}

		var trans = transform;
		for (int i = 1; i < trans.childCount; i++) {
			Transform ci = trans.GetChild(i);
			var ui_state = ci.GetComponent<UIState>();
			if (ui_state != null)
				_update_handler(ci.gameObject, ui_state.data);
		}
    }

    public void RemoveAllItems(bool unsed = false)
    {
		if (!_has_init)  // 还没有初始化, 不存在 item0
			return;

		// Clears the data, the selection and the handler, so dynamic mutators throw until
		// UpdateItems is called again.
		_RemoveAll(true, true);
    }

	/// <summary>
	/// Dynamic mode edits _sel_list and then pushes it to the visible toggles, so data without a
	/// created item can still be selected. Static mode sets the toggle directly and ignores data
	/// that has no item.
	/// </summary>
	public void SelectItemByData(object data, bool bSelect = true, bool clearOthers = true)
	{
		CheckInit();
		ValidateHasToggle();

		if (m_IsDynamic)
		{
			// Example: SelectItemByData(x, false) with clearOthers leaves _sel_list empty, and
			// _DynRestoreSelection may then select _data_list[0] if selectDefault is true and the
			// group's NeedSelectDefault holds.
			if (clearOthers)
				_sel_list.Clear();

			_DynSaveSelection(data, bSelect);
			_DynRestoreSelection();
		}
		else
		{
			if (clearOthers)
				_group.SetAllTogglesOff();

			var item = _StaticFindItemByData(data);
			if (item != null)
			{
				var toggle = item.GetComponent<Toggle>();
				toggle.isOn = bSelect;
			}
		}
	}
        
    public void SelectAll()
    {
        CheckInit();
        ValidateHasToggle();

        Log.LogUI("SelectAll, name:{0}", name);

		if (m_IsDynamic)
		{
			// Copies every data element into _sel_list, including elements that have no item at
			// the moment.
			_sel_list.Clear();
			_sel_list.AddRange(_data_list);
			_DynRestoreSelection();
		}
		else
			_group.SetAllTogglesOn();
    }

    public void SelectNothing()
    {
		CheckInit();
		ValidateHasToggle();

        Log.LogUI("SelectNothing, name:{0}", name);

		if (m_IsDynamic)
		{
			_sel_list.Clear();
			_DynRestoreSelection();
		}
		else
			_group.SetAllTogglesOff();
    }

	/// <summary>
	/// Dynamic mode first syncs _sel_list from the visible toggles so recent clicks count; "first"
	/// means earliest recorded in _sel_list, not earliest in the list order.
	/// </summary>
	public object GetFirstSelectedData()
	{
		CheckInit();
		ValidateHasToggle();

		if (m_IsDynamic)
		{
			_DynSaveSelection();
			return _sel_list.Count > 0 ? _sel_list[0] : null;
		}
		else
		{
			var toggle = _group.GetFirstSelected();
			return toggle != null ? toggle.data : null;
		}
	}

	public List<object> GetSelectedDataList()
	{
		CheckInit();
		ValidateHasToggle();

		if (m_IsDynamic)
		{
			_DynSaveSelection();
			// Returns a copy, so the caller can change the result without touching internal
			// selection state.
			return new List<object>(_sel_list);
		}
		else
		{
			var list = new List<object>();
			foreach (var toggle in _group.GetSelectedItemList())
			{
				list.Add(toggle.data);
			}
			return list;
		}
	}

	public bool HasSelection()
	{
		CheckInit();
		ValidateHasToggle();

		if (m_IsDynamic)
		{
			_DynSaveSelection();
			return _sel_list.Count > 0;
		}
		else
			return _group.HasSelection();
	}

	/// <summary>
	/// 移到第一个位置 (异步)
	/// </summary>
	/// <param name="play_anim"> 是否播动画 </param>
	public void MoveToFirst(bool play_anim)
	{
		CheckInit();
		if (m_IsDynamic)
		{
			if (_data_list.Count > 0)
			{
				var data = _data_list[0];
				MoveToItem(data, false, play_anim);
			}
		}
		else
		{
			if (ItemCount > 0)
			{
				var item = GetItem(0);
				if (item != null)
				{
					_sr.MoveToTarget(item, false, play_anim);
				}
			}
		}
	}

	/// <summary>
	/// 移到最后一个位置 (异步)
	/// </summary>
	/// <param name="play_anim"> 是否播动画 </param>
	public void MoveToLast(bool play_anim)
	{
		CheckInit();
		if (m_IsDynamic)
		{
			if (_data_list.Count > 0)
			{
				var data = _data_list[_data_list.Count - 1];
				MoveToItem(data, false, play_anim);
			}
		}
		else
		{
			if (ItemCount > 0)
			{
				var item = GetItem(ItemCount - 1);
				if (item != null)
				{
					_sr.MoveToTarget(item, false, play_anim);
				}
			}
		}
	}

	/// <summary>
	/// 移动到指定对象 (异步)
	/// </summary>
	/// <param name="data">目标对象</param>
	/// <param name="align_center">是否要求对齐中心</param>
	/// <param name="play_anim">是否播动画</param>
	public void MoveToItem(object data, bool align_center, bool play_anim)
	{
		CheckInit();
		if (m_IsDynamic)
			_DynStartMoveTo(data, align_center, play_anim);
		else
		{
			var item = _StaticFindItemByData(data);
			if (item != null)
				_sr.MoveToTarget(item, align_center, play_anim);
		}
	}

	/// <summary>
	/// Throws through GetFirstSelectedData if the template has no grouped toggle.
	/// </summary>
	public void MoveToFirstSelectedItem(bool align_center, bool play_anim)
	{
		var data = GetFirstSelectedData();
		if (data != null)
			MoveToItem(data, align_center, play_anim);
	}

	/// <summary>
	/// In dynamic mode this returns null for data scrolled out of view, since that data has no
	/// item.
	/// </summary>
	public GameObject FindItemByData(object data)
	{
		CheckInit();
		if (m_IsDynamic)
		{
			var item = _DynFindItemByData(data);
			return item != null ? item.go : null;
		}
		else
			return _StaticFindItemByData(data);
	}

	public bool IsDataVisible(object data, float error_rate)
	{
		var item = FindItemByData(data);
		if (item != null)
			return _sr.IsTargetVisible(item, error_rate);
		else
			return false;
	}

	/// <summary>
	/// 获取第一个 item
	/// </summary>
	public GameObject GetFirstItem()
	{
		CheckInit();
        if (m_IsDynamic)
        {
            if (_data_list.Count > 0)
            {
                var data = _data_list[0];
                var item = _DynFindItemByData(data);
				return item != null ? item.go : null;
            }
        }
        else
        {
            if (ItemCount > 0)
            {
                return GetItem(0);
            }
        }
        return null;
	}

	/// <summary>
	/// 飞出捕获列表
	/// </summary>
	float PlayFlyOut()
	{
		var go2 = ugui_ext.CreateCopy(gameObject);
		var list = go2.GetComponent<List>();
		list.is_clone = true;

		var slide_anim = ugui_ext.GetOrCreateComponent<ListSlideAnim>(go2);
		slide_anim.StartFlyOut(true);
		return slide_anim.duration;
	}

	/// <summary>
	/// 飞进捕获列表
	/// </summary>
	void PlayFlyIn(float wait_time)
	{
		var slide_anim = ugui_ext.GetOrCreateComponent<ListSlideAnim>(gameObject);
		slide_anim.StartFlyIn(wait_time);
	}

	/// <summary>
	/// Requires a HorizontalOrVerticalLayoutGroup on this object and a ScrollRect among its
	/// parents. The padding is captured before any extension is applied. The group's saveMode is
	/// set to None because dynamic selection lives in _sel_list.
	/// </summary>
	void _DynInit()
	{
        _layout_group = GetComponent<HorizontalOrVerticalLayoutGroup>();
        _raw_padding = _layout_group.padding.Clone();
        _scroll_rect = GetComponentInParent<ScrollRect>();
        _scroll_rect.onValueChanged.AddListener(OnScrollChange);

		if (_has_toggle)
			_group.saveMode = SelectionSaveMode.None;

		_data_list = new List<object>();
		_sel_list = new List<object>();
		_item_list = new List<DynItem>();
	}

    /// <summary>
    /// A scroll is not a data change, so existing items are reused without re-running the handler.
    /// </summary>
    void OnScrollChange(Vector2 pos)
    {
        _DynUpdateList(false);
    }

    public HorizontalOrVerticalLayoutGroup layoutGroup
    {
        get { return _layout_group; }
    }
        
    public ScrollRect scrollRect
    {
        get { return _scroll_rect; }
    }
        
    public RectOffset GetRawPadding()
    {
        return _raw_padding;
    }

	[System.Diagnostics.Conditional("ENABLE_TRACE")]
	void StartTrace()
	{
		var txt = MyExpception.GetFramesDesc(2, 5);
	}

	/// <summary>
	/// Joins the buffered lines into one log message and resets the buffer.
	/// </summary>
	[System.Diagnostics.Conditional("ENABLE_TRACE")]
	void EndTrace()
	{
		if (_trace_list == null)
			return;

		var message = string.Join("\n", _trace_list.ToArray());
		_trace_list = null;
		Log.LogInfo(message);
	}

    [System.Diagnostics.Conditional("ENABLE_TRACE")]
	void Trace(string fmt, params object[] args)
	{
		if (_trace_list == null)
			_trace_list = new List<string>();

		var s = string.Format(fmt, args);
		s += ", ap:" + state.rectTransform.anchoredPosition;
		_trace_list.Add(s);
	}

	//---------------------------------------------------------------
	// 动态列表

	void UpdateDynList<T>(List<T> list, Action<GameObject, T> UpdateUIHandler)
	{
		// Copies the typed list into the untyped _data_list inside the shared change routine, so
		// selection is saved before the change and pruned after it.
		_DynChangeDataAndUpdateList(() =>
		{
			_data_list.Clear();
			foreach (var data in list)
				_data_list.Add(data);
		});
	}

	/// <summary>
	/// Returns the live internal list, not a copy; edits to it bypass _DynChangeDataAndUpdateList
	/// and show only after a later update, such as a scroll.
	/// </summary>
	public List<object> GetInnerDataList()
	{
		ValidateDynamic(true);
		return _data_list;
	}

	public int GetDataIndex(object data)
	{
		ValidateDynamic(true);
		return _data_list.IndexOf(data);
	}

	public void AppendItems(IEnumerable<object> list, bool append_last = true)
	{
		ValidateDynamic(true);
        ValidateHasUpdateHandler();

		_DynChangeDataAndUpdateList(() =>
		{
			// InsertRange at 0 puts the whole sequence at the front in its original order.
			if (append_last)
				_data_list.AddRange(list);
			else
				_data_list.InsertRange(0, list);
		});
	}

	public void AppendItem(object data, bool append_last = true)
	{
		ValidateDynamic(true);
        ValidateHasUpdateHandler();

		_DynChangeDataAndUpdateList(() =>
		{
			if (append_last)
				_data_list.Add(data);
			else
				_data_list.Insert(0, data);
		});
	}

	public void RemoveItem(object data)
	{
		ValidateDynamic(true);
		ValidateHasUpdateHandler();

		_DynChangeDataAndUpdateList(() => {
			// Removes only the first element that compares equal.
			_data_list.Remove(data);
		});
	}

	/// <summary>
	/// The order matters. Visible toggle states are saved while the items still match the old data.
	/// The data is then changed and selections of removed data are pruned. Any move-to is cancelled
	/// because its target may be gone. Finally the view is rebuilt with data_changed true so that
	/// every reused item is re-bound.
	/// </summary>
	void _DynChangeDataAndUpdateList(Action change_data_handler)
	{
		if (_has_toggle)
			_DynSaveSelection();

		change_data_handler();

		if (_has_toggle)
		{
			_DynRemoveExpireSelection();
		}

		_DynStopMoveTo();

        _DynUpdateList(true);
	}

	/// <summary>
	/// With no data, only a data change frees the items and restores the raw padding. Otherwise it
	/// anchors on the first live item that overlaps the view, creating one by estimate if none
	/// does. It then fills the view in both directions, corrects the scroll for any shift of the
	/// anchor, and pushes the selection to the toggles.
	/// </summary>
	void _DynUpdateList(bool data_changed)
	{
		if (_data_list.Count == 0)
		{
			// 刷新 UI 列表
			if (data_changed)
			{
				_RemoveAll(false, false);
				_DynRebuildLayout();
			}
			return;
		}

		if (_has_toggle && !data_changed)
		{
			// 由于 拖动引起 list 更新时内部列表没有改变, 需要保存列表状态; 
			// 但如果手段改变了 data_list, 则不一定再内部列表中
			_DynSaveSelection();
		}

        bool is_horz = _layout_group.IsHorz;
        var pt = state.rectTransform;
		var rect = _scroll_rect.GetViewRectInContent();
		var view_range = Range2.FromRect(rect, is_horz, true);

		// After a data change, items whose data was removed are not accepted as the anchor.
		var check_data = data_changed;
		Range2 first_range;
		var first_item = _DynGetFirstVisibleItem(view_range, check_data, out first_range);
		if (first_item == null)
		{
			first_item = _DynCreateFirstVisibleItem(view_range);
			if (first_item == null)
				return;

			// Creating the anchor moves the scroll, so the view is measured again; first_range is
			// null so that this intended jump is not corrected away.
			rect = _scroll_rect.GetViewRectInContent();
			view_range = Range2.FromRect(rect, is_horz, true);
			first_range = null;
		}

		_DynExpandItems(view_range, first_item, data_changed);

		if (first_range != null)
			_DynKeepScrollPos(first_item, first_range);

		if (_has_toggle)
			_DynRestoreSelection();
	}

	/// <summary>
	/// Scans live items in display order and returns the first one that overlaps the view along the
	/// layout axis, together with that item's range, for later use by _DynKeepScrollPos.
	/// </summary>
	DynItem _DynGetFirstVisibleItem(Range2 view_range, bool check_data, out Range2 first_range)
	{
        bool is_horz = _layout_group.IsHorz;
		first_range = null;
		foreach (var item in _item_list)
		{
			if (check_data && !_data_list.Contains(item.data))
				continue;

			var rect = ugui_ext.GetRectInParent(item.rt);
			var item_range = Range2.FromRect(rect, is_horz, true);
			bool bOverlap = view_range.ContainsAny(item_range);
			if (bOverlap)
			{
				first_range = item_range;
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// 创建中心物体
	/// 1. 根据中心位置获取数据列表下标
	/// 2. 根据数据创建数据
	/// 3. 更新物品位置
	/// </summary>
	/// <param name="view_range">相对位置, 以Content的anchior0为零点</param>
	/// <returns></returns>
	DynItem _DynCreateFirstVisibleItem(Range2 view_range)
	{
        bool is_horz = _layout_group.IsHorz;
		_RemoveAll(false, false);
		int data_cnt = _data_list.Count;
		if (data_cnt == 0)
			return null;

		float sp = _DynGetItemLenSp();

		//View区域的第一个数据的index
		int first_data_idx;
		float offset = view_range.min;
		offset -= is_horz ? _raw_padding.left : _raw_padding.top;
		if (offset < 0)
		{
			//Range值
			float remain_range = view_range.Range;
			while (offset < 0 && remain_range > 0)
			{
				offset += sp;
				remain_range -= sp;
			}
		}
		first_data_idx = Mathf.FloorToInt(offset / sp);

		//Content太小
		if (first_data_idx < 0 || first_data_idx >= data_cnt)
		{
            int padding_left; // Content 面板左移的偏移量
            int padding_right; // Content 面板右移的偏移量
			if (first_data_idx < 0)
			{
				// 滚动条已经滚动超出范围，需要往 content 右边添加一部分控制滚动条
				padding_left = (int)(data_cnt * sp);
				padding_right = 0;
			}
			else
			{
				// 滚动条已经滚动超出范围，需要往 content 左边添加一部分控制滚动条
				padding_left = 0;
				padding_right = (int)(data_cnt * sp);
			}
            var padding = _raw_padding.Clone();
            padding.Extend(padding_left, padding_right, is_horz);
			_layout_group.padding = padding;
            _layout_group.RebuildSelfLayout(true);
            return null;
		}

		//View中间区域的第一个数据对象
		var data = _data_list [first_data_idx];
		var first_item = _DynAllocItem(data);
		_item_list.Add(first_item);

		_DynRebuildLayout();
		// The layout is rebuilt first so the padding places the new item at its index; the scroll
		// then jumps to it at once.
		_scroll_rect.MoveToTargetNow(first_item.go, false, false);
		return first_item;
	}

	/// <summary>
	/// 内容往两边展开
	/// 1. 生成位于view左边的物体
	/// 2. 生成位于view右边的物体
	/// </summary>
	void _DynExpandItems(Range2 view_range, DynItem first_item, bool data_changed)
	{
        float spacing = _layout_group.spacing;
        bool is_horz = _layout_group.IsHorz;
        
		var first_data = first_item.data;
		int first_idx = _data_list.IndexOf(first_data);
		if (data_changed)
			first_data = _data_list[first_idx];

        // 中心物品和可见视图的范围
		var rect = ugui_ext.GetRectInParent(first_item.rt);
		var item_range = Range2.FromRect(rect, is_horz, true);

        Assert.AssertTrue(first_idx >= 0, null);
        var prev_item_list = _item_list;
		_item_list = new List<DynItem>();
		prev_item_list.Remove(first_item);
		_DynAddItemToList(false, first_item);

        // 如果时 Update 动作, 那么要重新生成 first_item
		if (data_changed)
			_DynUpdateItem(first_item, first_data);

		// 生成位于view左边的物体
		int idx1 = first_idx - 1;
		// Example: anchor min 120, view min 0, 50-pixel items with spacing 10: the gap goes 120,
		// 60, 0, so two items are added before the anchor.
		float len1 = item_range.min - view_range.min;
		while (len1 > 0)
		{
            if (idx1 < 0)
                break;

			var data1 = _data_list[idx1--];
			DynItem item1 = _DynFindPrevItem (prev_item_list, data1);
			if (item1 == null)
				item1 = _DynAllocItem (data1);
			else if (data_changed)
				_DynUpdateItem (item1, data1);
			
			_DynAddItemToList (true, item1);
            len1 -= item1.size + spacing;
		}
        
		// 生成位于view右边的物体
		int idx2 = first_idx + 1;
		float len2 = view_range.max - item_range.max;
		while (len2 > 0)
		{
			if (idx2 >= _data_list.Count)
				break;

			var data2 = _data_list[idx2++];
			var item2 = _DynFindPrevItem(prev_item_list, data2);
			if (item2 == null)
				item2 = _DynAllocItem(data2);
			else if (data_changed)
				_DynUpdateItem (item2, data2);

			_DynAddItemToList(false, item2);
			len2 -= item2.size + spacing;
		}

        // 销毁不再出现在视图的物体
		foreach (var item in prev_item_list)
		{
			DestroyItem(item.go);
		}

        // 设置物体次序
		for (int i = 0; i < _item_list.Count; i++)
		{
			var item = _item_list[i];
            // The sibling index is i + 1 because child 0 is always the template.
            ugui_ext.SetSiblingIndexIfNeed(item.rt, i + 1);
		}

        // 重建布局
		_DynRebuildLayout();
	}

	/// <summary>
	/// Removes the match from prev_item_list, so each old item is reused at most once and the
	/// leftovers are exactly the items to free.
	/// </summary>
	DynItem _DynFindPrevItem(List<DynItem> prev_item_list, object data)
	{
		for (int i = 0; i < prev_item_list.Count; i++)
		{
			var item = prev_item_list[i];
			if (item.data.Equals(data))
			{
				prev_item_list.Remove(item);
				return item;
			}
		}

		return null;
	}
            
	/// <summary>
	/// 保持滚动条的位置
	/// 1. 获取当前可见对象的偏移量
	/// 2. 根据新的刷新的物体的位置, 计算出修改一下滚动条的位置
	/// </summary>
	void _DynKeepScrollPos(DynItem first_item, Range2 first_range)
	{
		bool is_horz = _layout_group.IsHorz;
		var rect = ugui_ext.GetRectInParent(first_item.rt);
		var item_range = Range2.FromRect(rect, is_horz, true);
		float old_min = first_range.min;
		float new_min = item_range.min;
		float offset = new_min - old_min;
		if (offset != 0)
		{
			var v = is_horz ? new Vector2(offset, 0) : new Vector2(0, offset);
			_scroll_rect.CorrectScrollPos(v);
		}
	}
            
	void _DynRebuildLayout()
	{
		_layout_group.padding = _DynGetPadding();
        _layout_group.RebuildSelfLayout(true);
	}

	/// <summary>
	/// Leading padding is the number of elements before the first live item times the slot length,
	/// and trailing padding is the number after the last. Example: 100 elements, live items 20 to
	/// 27 and slot 50 give 1000 and 3600. Throws if there is data but no live item.
	/// </summary>
	RectOffset _DynGetPadding()
	{
		int data_cnt = _data_list.Count;
		if (data_cnt == 0)
			return _raw_padding.Clone();

		int item_cnt = _item_list.Count;
		if (item_cnt == 0)
			throw new Exception("item 为空不能调用该函数");

        bool is_horz = _layout_group.IsHorz;
		DynItem first_item = _item_list[0];
		DynItem last_item = _item_list[item_cnt - 1];
		int idxF = _data_list.IndexOf(first_item.data);
		int idxL = _data_list.IndexOf(last_item.data);
		int count1 = idxF;
		int count2 = data_cnt - 1 - idxL;

		float sp = _DynGetItemLenSp();
		int padding1 = (int)(count1 * sp);
		int padding2 = (int)(count2 * sp);

		var padding = _raw_padding.Clone();
		padding.Extend(padding1, padding2, is_horz);

		return padding;
	}

	/// <summary>
	/// The handler runs before the item is measured, so the recorded size reflects the bound
	/// content; the size is taken along the layout axis and the item needs a UIState.
	/// </summary>
	DynItem _DynAllocItem(object data)
	{
        bool is_horz = _layout_group.IsHorz;
		var go = AllocItem();
		var item_rt = go.transform as RectTransform;
		var ui_state = go.GetComponent<UIState>();
		var toggle = _has_toggle ? go.GetComponent<Toggle>() : null;

		_DynUpdateItem(go, data);

		ui_state.data = data;
        ui_state.RebuildSelfLayout(true);

		var size = item_rt.rect.size;
		return new DynItem
		{
			go = go,
			rt = item_rt,
			toggle = toggle,
			data = data,
            size = is_horz ? size.x : size.y,
		};
	}

	void _DynAddItemToList(bool set_first, DynItem item)
	{
		if (set_first)
			_item_list.Insert(0, item);
		else
			_item_list.Add(item);
	}

	/// <summary>
	/// Re-binds a reused item by updating both the stored data and the UIState data before the
	/// handler runs.
	/// </summary>
	void _DynUpdateItem(DynItem item, object data)
	{
		item.data = data;
		item.go.GetComponent<UIState>().data = data;
		_DynUpdateItem(item.go, data);
	}

	void _DynUpdateItem(GameObject go, object data)
	{
		// Handler exceptions are logged, not rethrown, so one failing item does not abort the rest
		// of the update.
		try {
            _update_handler(go, data);
		}
		catch (Exception ex) {
			Log.LogError("_DynUpdateItem, error:{0}, stack:{1}", ex, MyExpception.GetFramesDesc(0, 20));
		}
		finally {
		}
	}
	/// <summary>
	/// One live dynamic item. size is measured at allocation, while padding estimates use the
	/// template's slot length instead.
	/// </summary>
	class DynItem
    {
        public GameObject go;
        public RectTransform rt;
        public Toggle toggle;
        public object data;
        public float size; // 记录物体所占的大小

        public override string ToString()
        {
            return string.Format("DynItem(go:{0}, data:{1}, size:{2})", go.name, data, size);
        }
    }

    /// <summary>
    /// Slot length is the template size along the axis plus spacing, for example 80 tall plus 4
    /// gives 84.
    /// </summary>
    float _DynGetItemLenSp()
	{
        bool is_horz = _layout_group.IsHorz;
		float spacing = _layout_group.spacing;
        var size0 = GetItemDefaultSize();
        float size = is_horz ? size0.x : size0.y;
		return size + spacing;
	}
        
	void _DynSaveSelection()
	{
        // In single-select mode a toggle that is on is the current choice, so older records,
        // including those of hidden data, are dropped before the visible toggles are read.
        if (!_group.allowMultiSelect && _group.AnyTogglesOn())
        {
            // 单选 toggle group 情况下, 界面上新选中的 toggle 会影响旧的 toggle (自动被取消)
            _sel_list.Clear();
        }
        
		foreach (var item in _item_list)
		{
			// Only visible items are read; records for data without an item are kept as they are.
			_DynSaveSelection(item.data, item.toggle.isOn);
		}
    }

    void _DynSaveSelection(object data, bool bSelect)
    {
        if (bSelect)
        {
            // The Contains check keeps _sel_list free of duplicates.
            if (!_sel_list.Contains(data))
                _sel_list.Add(data);
        }
        else
        {
            _sel_list.Remove(data);
        }
    }

	void _DynRemoveExpireSelection()
	{
		// 移除无效的记录
		// 1. 由于列表项不可见时才会有无效的记录, 所以只需要移除不在 _data_list 中的对象
		// 2. data 不在 _data_list 并不一定表示无效, 所以只有 Update 时才会调用此方法
        for (int i = 0; i < _sel_list.Count; i++)
        {
            var data = _sel_list[i];
            if (!_data_list.Contains(data))
            {
                _sel_list.RemoveAt(i);
                // The index steps back after RemoveAt so the element that shifted into slot i is
                // checked as well.
                i--;
            }
        }
    }

    void _DynRestoreSelection()
    {
		// Applies the default selection, then sets every visible toggle from _sel_list.
		if (selectDefault && _sel_list.Count == 0 && _data_list.Count > 0 && _group.NeedSelectDefault)
			_sel_list.Add(_data_list[0]);

        Log.LogUI("_DynRestoreSelection, sel_list:{0}", StringUtils.FormatArray(_sel_list.ToArray()));

        foreach (var item in _item_list)
        {
            item.toggle.isOn = _sel_list.Contains(item.data);
        }
    }

    DynItem _DynFindItemByData(object data)
    {
        // Null before _DynInit, for example in static mode, so the lookup returns null there.
        if (_item_list == null)
            return null;

        foreach (var item in _item_list)
        {
            if (item.data.Equals(data))
                return item;
        }
        return null;
    }

    private void _DynStartMoveTo(object data, bool align_center, bool play_anim)
    {
        // Any earlier move is cancelled first so its target cannot be used for the new one.
        _DynStopMoveTo();

        _move_to_data = data;
        _scroll_rect.MoveToTarget(_DynGetMoveToBounds, align_center, play_anim);
    }

    private void _DynStopMoveTo()
    {
        _move_to_data = null;
        _move_to_rt = null;
        _scroll_rect.StopMoveTo();
    }

    /// <summary>
    /// Serves as the scroll target callback. Once an item for the data exists, its RectTransform is
    /// cached and its real bounds are returned. Until then the bounds are estimated. If the
    /// estimate fails, the move is cancelled and an empty Bounds is returned.
    /// </summary>
    private Bounds _DynGetMoveToBounds()
    {
        // 如果有相应的物体, 那么就取物体的 Bounds
        if (_move_to_rt == null)
        {
            var item = _DynFindItemByData(_move_to_data);
            if (item != null)
                _move_to_rt = item.rt;
        }

        if (_move_to_rt != null)
        {
            return _scroll_rect.GetBounds(_move_to_rt);
        }

        // 如果物体不可见, 那么计算出假的 bounds
        Bounds? bounds2 = _DynCalcuateBounds(_move_to_data);
        if (bounds2 == null)
        {
            _DynStopMoveTo();
            bounds2 = new Bounds();
        }
        return bounds2.Value;
    }

    /// <summary>
    /// Offsets the bounds of the first live item, or of the last one for targets after it, by index
    /// difference times slot length. X increases with later items and Y decreases. Example: last
    /// live index 30, target 35 and slot 60 give 300.
    /// </summary>
    private Bounds? _DynCalcuateBounds(object data)
    {
        bool is_horz = _layout_group.IsHorz;

        int idx2 = _data_list.IndexOf(_move_to_data);
        if (idx2 < 0)
        {
            Log.LogError("no data:{0}", _move_to_data);
            return null;
        }

        var item1 = _item_list.GetFirst();
        if (item1 == null)
        {
            Log.LogError("no item");
            return null;
        }

        int idx1 = _data_list.IndexOf(item1.data);
        if (idx2 > idx1)
        {
            item1 = _item_list.GetLast();
            idx1 = _data_list.IndexOf(item1.data);
        }

        float sp = _DynGetItemLenSp();
        int more = idx2 - idx1;
        float len = more * sp;

        var bounds = _scroll_rect.GetBounds(item1.rt);
        var center = bounds.center;
        if (is_horz)
        {
            center.x += len;
        }
        else
        {
            center.y -= len;
        }
        bounds.center = center;

        return bounds;
    }

    //-------------------------------
    // 静态列表
	void UpdateStaticList<T>(List<T> list, Action<GameObject, T> UpdateUIHandler)
	{
		if (_has_toggle)
			_group.SaveSelection();

		_RemoveAll(true, false);

		foreach (var data in list)
		{
			var go = AddItem();
			go.GetComponent<UIState>().data = data;
			UpdateUIHandler (go, data);
		}

		if (_has_toggle) {
			_group.RestoreSelection ();
		}
    }

    public int ItemCount
    {
        get
        {
            CheckInit();
            ValidateDynamic(false);
            // Children minus the template.
            return transform.childCount - 1;
        }
    }

    public GameObject AddItem()
    {
        CheckInit();
        ValidateDynamic(false);

        // Adding items requires the list to be active; otherwise this throws.
        if (!IsActive())
            throw new Exception("List 必须处理可见状态才能添加 Item");

        return AllocItem();
    }

    public GameObject GetItem(int index)
    {
        CheckInit();
        ValidateDynamic(false);

        var trans = transform;
        // Valid indices run from 0 to childCount - 2 and map to child index + 1.
        if (index < 0 || index >= trans.childCount - 1)
            throw new Exception("index out of bounds!");

        return trans.GetChild(index + 1).gameObject;
    }

    public void RemoveItem(GameObject item)
    {
        CheckInit();
        ValidateDynamic(false);
        // Destroys the object immediately instead of returning it to item_cache as the other
        // removal paths do.
        DestroyImmediate(item);
    }

    public void RemoveItem(int index)
    {
        CheckInit();
        ValidateDynamic(false);
        var item = GetItem(index);
        if (item)
            RemoveItem(item);
    }

    GameObject _StaticFindItemByData(object data)
    {
		var trans = transform;

		for (int i = 1; i < trans.childCount; i++) {
			var ci = trans.GetChild(i);
			var ui_state = ci.GetComponent<UIState>();
			// Each child needs a UIState; null data throws here because Equals is called on it.
			if (data.Equals(ui_state.data))
                return ci.gameObject;
        }

        return null;
	}
}
}
