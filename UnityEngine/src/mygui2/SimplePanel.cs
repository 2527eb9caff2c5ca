/*
 * Drives a UI panel built from a Resources prefab. Show asks UIChain for a fresh canvas, registers
 * it in the chain, then clones the prefab under that canvas, applies the skin font, wide-screen
 * tweaks and click blocking, and attaches a UIEventListener that routes events back to
 * OnHandleEvent. Hide takes the canvas out of the chain and destroys it, which also destroys the
 * clone. Subclasses set the protected fields in their constructor to choose depth, modality and
 * fading, and override OnClick or OnChange, which fire only while Visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

namespace mygui2
{
	public class SimplePanel : UIEventHandler, IPanel
	{
		protected string _res_id;
		protected PanelInfo _info;
		protected int _depth;
		protected int _tickness;
		protected bool _ignore_hide_ui;
		protected bool _mouse_enabled;
		protected ShowMode _show_mode;
		protected HideFlag _hide_flag;
		protected float _hide_alpha;
		protected float _self_alpha;
		protected SimplePanel(string res_id)
		{
			_res_id = res_id;
			_depth = UIDefs.PD_NORMAL_3000;
			_tickness = 1;
			_ignore_hide_ui = false;
			_mouse_enabled = true;
			_show_mode = ShowMode.Normal;
			_hide_flag = HideFlag.None;
			_hide_alpha = 1f;
			_self_alpha = 1f;
		}

		public PanelInfo info
		{
			get
			{
				return _info;
			}
		}
		public int depth
		{
			get
			{
				return _depth;
			}
		}
		public int thickness
		{
			get
			{
				return _tickness;
			}
		}
		public bool ignore_hide_ui
		{
			get
			{
				return _ignore_hide_ui;
			}
		}
		public bool mouseEnabled
		{
			get
			{
				return _mouse_enabled;
			}
		}
		public ShowMode showMode
		{
			get
			{
				return _show_mode;
			}
		}
		public HideFlag hideFlag
		{
			get
			{
				return _hide_flag;
			}
		}
		public float hideAlpha
		{
			get
			{
				return _hide_alpha;
			}
		}
		public float selfAlpha
		{
			get
			{
				return _self_alpha;
			}
		}

		private bool _is_show;
		private GameObject _go;
		private Transform _t;
		public void Show()
		{
			if(_is_show)
			{
				// Showing again first tears down the previous canvas, so only one instance of the
				// panel exists at a time.
				Hide();
			}
			_is_show = true;
			// The info must exist before ShowPanel, which sorts the canvas into the chain by this
			// panel's depth.
			_info = UIChain.CreatePanelInfo(this.GetType().Name, this);

			UIChain.ShowPanel(this.info);

			var prefab = Resources.Load(_res_id) as GameObject;
			Assert.AssertObj(prefab, "prefab is null");

			{
				// The clone is made from an inactive prefab so its components stay disabled until
				// it is parented under the canvas and its fonts are set.
				prefab.SetActive(false);
				_go = GameObject.Instantiate(prefab);
				_go.name = "ui_" + Path.GetFileNameWithoutExtension(_res_id);
				_t = _go.transform;

				_t.SetParent(_info.rt, false);
				UIChain.SetFonts(_go, App.skin.font);
				_go.SetActive(true);
			}

			// Wide screens get fitters forced to 2.2 and the root inset 44 units on each side.
			if(IsIponeX()){
				ModifyAspectRatio(_go);
				ModifyInIphoneXPos(_go);
			}
			if(_mouse_enabled)//需要auto_layout完成后才有效
			{
				UIChain.InitMouseEnabled(_go, _show_mode);
			}
			{
				var listener = _go.AddComponent<UIEventListener>();
				listener.SetHandler(this);
			}
		}

		public void Hide()
		{
			if(!_is_show)return;
			_is_show = false;

			if (_info != null)
			{
				UIChain.HidePanel(_info, true);
				_info = null;
			}
			// The clone was a child of the canvas destroyed by HidePanel, so only the references
			// need clearing here.
			_go = null;
			_t = null;
			Resources.UnloadUnusedAssets();
		}

		protected virtual void OnClick(string id)
		{}

		protected virtual void OnChange(string id)
		{}
		public virtual void OnClickBelow(string btn_id)
		{}
		public virtual bool OnPressBack()
		{
			return false;
		}

		protected UIBehaviour _cur_sender;
		protected UIEventData _cur_event_data;
		/// <summary>
		/// The sender and event data are kept in fields so OnClick or OnChange overrides can read
		/// them; the id is the sender's object name, and event types other than Click and Change
		/// are ignored.
		/// </summary>
		protected override void OnHandleEvent(UIBehaviour sender, string type, UIEventData eventData)
		{
			_cur_sender = sender;
			_cur_event_data = eventData;
			var id = sender != null ? sender.name : null;
			switch (type)
			{
				case "Click":
					if (this.Visible)
						OnClick(id);
					break;
				case "Change":
					if (this.Visible)
						OnChange(id);
					break;
			}
		}

		/// <summary>
		/// Treats any screen wider than 1.89:1 as this layout: 2436x1125 gives 2.165 and passes,
		/// 1920x1080 gives 1.78 and does not.
		/// </summary>
		public static bool IsIponeX()
		{
			float ratio = (float)Screen.width / (float)Screen.height;
			return ratio > 1.89f;
		}

		private static List<UnityEngine.Object> s_gda_list = new List<UnityEngine.Object>();
		private static Queue<Transform> s_gda_queue = new Queue<Transform>();
		/// <summary>
		/// Visits the tree breadth-first and sets every AspectRatioFitter to 2.2.
		/// GetComponentsInChildren at each queued node also returns deeper fitters, so a fitter is
		/// set once per ancestor, always to the same value.
		/// </summary>
		public static void ModifyAspectRatio(GameObject go)
		{
			var list = s_gda_list;
			list.Clear();

			var queue = s_gda_queue;
			queue.Clear();

			var aspects = new List<AspectRatioFitter>();

			queue.Enqueue(go.transform);

			while(queue.Count > 0)
			{
				var tr = queue.Dequeue();
				aspects.Clear();
				tr.GetComponentsInChildren<AspectRatioFitter>(aspects);
				for(int i=0;i<aspects.Count;i++)
				{
					var item = aspects[i];
					if(item)
					{
						item.aspectRatio = 2.2f;
					}
				}
				for(int i=0;i<tr.childCount;i++)
				{
					queue.Enqueue(tr.GetChild(i));
				}
			}
		}

		/// <summary>
		/// Only the root's own RectTransform is checked; when its offsetMax is zero it is inset 44
		/// units from the left and right edges.
		/// </summary>
		public static void ModifyInIphoneXPos(GameObject go)
		{
			var list = new List<RectTransform>();
			go.transform.GetComponents<RectTransform>(list);
			for(int i=0;i<list.Count;i++)
			{
				var item = list[i];
				if(item && item.offsetMax == Vector2.zero)
				{
					item.offsetMax = new Vector2(-44,0);
					item.offsetMin = new Vector2(44,0);
				}
			}
		}

		public bool IsShow
		{
			get
			{
				return _is_show;
			}
		}
		protected GameObject gameObject
		{
			get
			{
				return _go;
			}
		}
		protected Transform FindChild(string path)
		{
			return _t.Find(path);
		}
		/// <summary>
		/// Throws if the path is missing, because Find's result is used without a check.
		/// </summary>
		protected T FindChild<T>(string path) where T : Component
		{
			return _t.Find(path).GetComponent<T>();
		}
		/// <summary>
		/// With change_active, empty text hides the object parent_level levels above the label and
		/// leaves the old text in place, while non-empty text is set and that object shown; for
		/// example parent_level 1 toggles the label's parent.
		/// </summary>
		protected void SetText(string path, string text,
			bool change_active = false, int parent_level = 0)
		{
			var t = FindChild(path);
			bool has_text = !string.IsNullOrEmpty(text);
			if(has_text || !change_active)
			{
				t.GetComponent<Text>().text = text;
			}
			if(change_active)
			{
				while(parent_level-- > 0)
				{
					t = t.parent;
				}
				t.gameObject.SetActive(has_text);
			}
		}
	}
}
