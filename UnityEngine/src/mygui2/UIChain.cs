/*
 * Keeps the ordered list of shown panels and maps it onto one orthographic UI camera, each panel
 * having its own screen-space canvas. List order, sorted by depth, sets each canvas's distance,
 * sibling index and raycast priority, with later entries on top. Init must run first: it builds
 * the camera, root, event system and a seed canvas that later canvases are cloned from. ShowPanel
 * and HidePanel edit the list and then recompute order and alpha. UpdateAlpha walks from the top
 * down, lets panels fade those beneath them, and decides whether the 3D scene should be hidden,
 * raising HideSceneChangeEvent when that changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace mygui2
{
	public static class UIChain
	{
		static int _layer;
		public static int Layer
		{
			get
			{
				return _layer;
			}
		}

		static Vector3 _root_pos;
		public static Vector3 RootPos
		{
			get
			{
				return _root_pos;
			}
		}

		static Vector3 _hide_pos;
		public static Vector3 HidePos
		{
			get
			{
				return _hide_pos;
			}
		}

		public static event Action HideSceneChangeEvent;
		static bool _hide_scene;
		public static bool HideScene
		{
			get
			{
				return _hide_scene;
			}
		}

		static bool _hide_ui;
		static List<PanelInfo> _list;
		public static List<PanelInfo> PanelList
		{
			get
			{
				return _list;
			}
		}

		static Camera _camera;
		static RectTransform _panel_root;
		static UnityEngine.EventSystems.EventSystem _esys;
		public static Camera RootCamera
		{
			get
			{
				return _camera;
			}
		}
		public static RectTransform PanelRoot
		{
			get
			{
				return _panel_root;
			}
		}
		public static UnityEngine.EventSystems.EventSystem EventSystem
		{
			get
			{
				return _esys;
			}
		}

		public static void Init()
		{
			_layer = LayerMask.NameToLayer("UI");
			_root_pos = new Vector3(0, -5000, 0);
			_hide_pos = _root_pos + Vector3.back * 1000f;

			_list = new List<PanelInfo>();

			CreateCamera();
			CreatePanelRoot();
			CreateEventSystem();
			// The seed is built after the camera exists and while _panel_info_seed is still null,
			// so it takes the branch that sets up the Canvas; it is never added to the list.
			_panel_info_seed = CreatePanelInfo("EmptyPanel", new EmptyPanel());

			UnityEngine.EventSystems.PointerInputModule.OnPointerDownEvent += OnPointerDown;
		}
		static void CreateCamera()
		{
			var go = new GameObject("UI Camera");
			go.transform.position = _root_pos;
			_camera = go.AddComponent<Camera>();
			_camera.cullingMask = -1;
			// Clearing only depth draws the UI over whatever earlier cameras rendered.
			_camera.clearFlags = CameraClearFlags.Depth;
			_camera.depth = UIDefs.CAMERA_DEPTH_100;
			_camera.nearClipPlane = UIDefs.CAMERA_NEAR;
			_camera.farClipPlane = UIDefs.CAMERA_FAR;
			_camera.orthographic = true;
			_camera.orthographicSize = UIDefs.CAMERA_SIZE;
		}
		static void CreatePanelRoot()
		{
			var go = new GameObject("UI Root", typeof(RectTransform));
			go.layer = _layer;
			_panel_root = go.transform as RectTransform;
		}
		static void CreateEventSystem()
		{
			var go = new GameObject("UI EventSystem");
			_esys = go.AddComponent<UnityEngine.EventSystems.EventSystem>();
			_esys.pixelDragThreshold = GUIScale.Scale(5);
			go.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
			go.AddComponent<UnityEngine.EventSystems.TouchInputModule>();
		}

		static PanelInfo _panel_info_seed;
		/// <summary>
		/// Clones of the seed keep its Canvas settings and components, so the GetOrCreate calls add
		/// components only when missing. The PanelInfoBehaviour copied from the seed is repointed
		/// at the new info.
		/// </summary>
		public static PanelInfo CreatePanelInfo(string name, IPanel panel)
		{
			GameObject go;
			Canvas canvas;
			string go_name = name + " canvas";
			if(_panel_info_seed != null)
			{
				go = GameObject.Instantiate(_panel_info_seed.go);
				go.name = go_name;
				canvas = go.GetComponent<Canvas>();
			}
			else
			{
				go = new GameObject(go_name, typeof(RectTransform));
				go.layer = _layer;

				canvas = go.AddComponent<Canvas>();
				canvas.renderMode = RenderMode.ScreenSpaceCamera;
				canvas.worldCamera = _camera;
				canvas.planeDistance = 10;
				canvas.pixelPerfect = false;
			}

			var rt = go.transform as RectTransform;
			var scaler = go.GetOrCreateComponent<CanvasScaler>();
			var gr = go.GetOrCreateComponent<CanvasGroup>();
			var ray = go.GetOrCreateComponent<GraphicRaycaster>();
			ray.enabled = panel.mouseEnabled;

			PanelInfo info = new PanelInfo()
			{
				go = go,
				rt = rt,
				canvas = canvas,
				group = gr,
				scaler = scaler,
				ray = ray,
				panel = panel,
			};
			var behaviour = go.GetOrCreateComponent<PanelInfoBehaviour>();
			behaviour.info = info;
			return info;
		}
		static PanelInfo FindInfoByGo(GameObject go)
		{
			if (go == null)
			{
				return null;
			}
			var behaviour = go.GetComponentInParentEx<PanelInfoBehaviour>();
			if (behaviour == null)
			{
				return null;
			}
			return behaviour.info;
		}

		public static bool HideUI
		{
			get
			{
				return _hide_ui;
			}
			set
			{
				if (_hide_ui != value)
				{
					_hide_ui = value;
					// Turning the camera off hides all canvases at once; UpdateAlpha then clears
					// the hide-scene state, because hidden UI never hides the scene.
					_camera.enabled = !_hide_ui;
					UpdateAlpha();
				}
			}
		}
		/// <summary>
		/// Accumulates distance from the top entry downward, so the top panel is nearest the
		/// camera. With entries [A thickness 2, B thickness 1], B sits at 1*PANEL_DISTANCE and A at
		/// 3*PANEL_DISTANCE; the raycast priority is 1 for B and 2 for A.
		/// </summary>
		public static void UpdateOrders()
		{
			float tickness_sum = 0;
			int count = _list.Count;
			for (int i = count - 1; i >= 0 ; i--)
			{
				var info = _list[i];
				var p = info.panel;
				var canvs = info.canvas;
				var rt = info.rt;

				float tickness = p.thickness * UIDefs.PANEL_DISTANCE;
				tickness_sum += tickness;
				canvs.planeDistance = tickness_sum;

				var pos = rt.localPosition;
				pos.z = tickness_sum;
				rt.localPosition = pos;

				rt.SetSiblingIndexIfNeed(i);

				info.ray.priority = count - i;
			}
		}
		/// <summary>
		/// Re-sorts a listed panel after its depth changes; panels not in the list are ignored.
		/// </summary>
		public static void UpdateOrder(PanelInfo info)
		{
			if (_list.Remove(info))
			{
				AddToList(info);
				UpdateOrders();
			}
		}
		/// <summary>
		/// hide_rate_sum starts at 1, and each HideUI panel met from the top removes its share. A
		/// top panel with hideAlpha 0.5 leaves 0.5, so lower panels draw at half their own alpha;
		/// another panel with hideAlpha 1 then drops the rate to 0, and every canvas beneath it is
		/// disabled.
		/// </summary>
		public static void UpdateAlpha()
		{
			float hide_rate_sum = 1f;
			bool hide_scene = false;

			for (int i = _list.Count - 1; i >= 0 ; i--)
			{
				var info = _list[i];
				var p = info.panel;
				var gr = info.group;

				float self_alpha = Mathf.Clamp01(p.selfAlpha);
				float alpha = hide_rate_sum * self_alpha;

				if(p.ignore_hide_ui)
				{
					alpha = self_alpha;
				}
				if(alpha > 0.999f)
				{
					alpha = 1f;
				}

				gr.alpha = alpha;
				info.canvas.enabled = alpha > 0;
				// A partly faded panel still has its raycaster on, but it accepts input only at
				// full self alpha.
				info.ray.enabled = p.mouseEnabled && self_alpha > 0;
				info.ray.can_input = p.mouseEnabled && self_alpha >= 1f;

				var hide_flag = p.hideFlag;
				if(hide_flag != HideFlag.None)
				{
					float hide_alpha = Mathf.Clamp01(p.hideAlpha);
					if(hide_alpha > 0)
					{
						if((hide_flag & HideFlag.HideUI) != 0)
						{
							float trans_alpha = hide_rate_sum * hide_alpha;
							hide_rate_sum -= trans_alpha;
							if(hide_rate_sum < 0.001f)
							{
								hide_rate_sum = 0;
							}
						}
						// Only a panel with hideAlpha exactly 1 can hide the scene, and only when
						// it ends up fully visible after the fading from panels above it.
						if((hide_flag & HideFlag.HideScene) != 0 && hide_alpha == 1f)
						{
							if(alpha == 1f)
							{
								hide_scene = true;
							}
							//若自己不可见(透明或被其他面板遮住)，但是下一界面自己可见，则要隐藏场景
							else if(self_alpha == 1f && ((hide_flag & HideFlag.HideScene_IgnoreUpPanels) != 0))
							{
								hide_scene = true;
							}
						}
					}
				}
			}
			// While the whole UI is hidden, the scene is always left visible.
			if(_hide_ui)
			{
				hide_scene = false;
			}

			if(hide_scene != _hide_scene)
			{
				_hide_scene = hide_scene;
				if(HideSceneChangeEvent != null)
				{
					HideSceneChangeEvent();
				}
			}
		}
		public static void UpdateAlpha(PanelInfo info)
		{
			if (_list.Contains(info))
			{
				UpdateAlpha();
			}
		}
		/// <summary>
		/// Only a listed panel is affected. Without destroy, the canvas is disabled and detached
		/// with its world position kept, which is how ShowPanel re-adds a panel that is already
		/// shown.
		/// </summary>
		public static void HidePanel(PanelInfo info, bool destroy)
		{
			if (_list.Remove(info))
			{
				var go = info.go;
				if (go != null)
				{
					if (destroy)
					{
						GameObject.Destroy(go);
					}
					else
					{
						info.canvas.enabled = false;
						go.transform.SetParent(null, true);
					}
				}
				UpdateAlpha();
			}
		}
		public static void ShowPanel(PanelInfo info)
		{
			// Removing first stops a panel from being listed twice and moves it to the top of its
			// depth band.
			HidePanel(info, false);
			AddToList(info);

			info.rt.SetParent(_panel_root, true);
			UpdateOrders();
			UpdateAlpha();
		}

		/// <summary>
		/// Scans from the end for the last entry whose depth is at most the new one and inserts
		/// after it, so equal depths keep the newest on top. With depths [1000, 3000, 3000, 5000],
		/// a new 3000 goes to index 3, just before 5000.
		/// </summary>
		static void AddToList(PanelInfo info)
		{
			int depth = info.panel.depth;
			int i;
			for (i = _list.Count - 1; i >= 0; i--)
			{
				int depth2 = _list[i].panel.depth;
				if (depth >= depth2)
					break;
			}
			i++;

			_list.Insert(i, info);
		}

		/// <summary>
		/// Returns the topmost enabled panel that is modal or hides UI; ordinary panels above it
		/// are skipped.
		/// </summary>
		public static IPanel FindTopOnlyActive()
		{
			for (int i = _list.Count - 1; i >= 0; i--)
			{
				var info = _list[i];
				if (IsTopOnlyActiveSelf(info))
				{
					return info.panel;
				}
			}
			return null;
		}
		static bool IsTopOnlyActiveSelf(PanelInfo info)
		{
			if (!info.canvas.enabled)
				return false;
			var panel = info.panel;
			if (panel.showMode == ShowMode.Modal)
			{
				return true;
			}
			var hide_flag = panel.hideFlag;
			if ((hide_flag & HideFlag.HideUI) != 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Holds why the last IsTopActive call returned its result: 0 when the panel is on top, 1
		/// for a null panel, 2 when it has no info, 3 when it is not listed, 4 when its canvas is
		/// disabled, and 5 when a modal or UI-hiding panel sits above it.
		/// </summary>
		public static int IsTopActive_ret
		{
			get;
			private set;
		}
		public static bool IsTopActive(IPanel p)
		{
			if (p == null)
			{
				UIChain.IsTopActive_ret = 1;
				return false;
			}
			var info = p.info;
			if (info == null)
			{
				UIChain.IsTopActive_ret = 2;
				return false;
			}
			int pos = _list.IndexOf(info);
			if (pos < 0)
			{
				UIChain.IsTopActive_ret = 3;
				return false;
			}

			if (!info.canvas.enabled)
			{
				UIChain.IsTopActive_ret = 4;
				return false;
			}
			// Only entries above the panel count.
			pos++;
			for (; pos < _list.Count; pos++)
			{
				var info2 = _list[pos];
				if (IsTopOnlyActiveSelf(info2))
				{
					UIChain.IsTopActive_ret = 5;
					return false;
				}
			}

			UIChain.IsTopActive_ret = 0;
			return true;
		}

		/// <summary>
		/// Every panel above the one that was hit gets OnClickBelow with the hit object's name. The
		/// snapshot array keeps the loop valid if a handler hides panels.
		/// </summary>
		private static void OnPointerDown(GameObject go)
		{
			var info = FindInfoByGo(go);
			if(info == null)return;

			int pos = UIChain._list.IndexOf(info);
			if(pos >= 0)
			{
				string id = go.name;
				var will_hide_list = UIChain._list.Skip(pos + 1).ToArray();
				foreach(var item in will_hide_list)
				{
					item.panel.OnClickBelow(id);
				}
			}
		}

		/// <summary>
		/// Back goes only to the topmost blocking panel; when that panel declines, false is
		/// returned so the caller can handle the press.
		/// </summary>
		public static bool OnPressBack()
		{
			var tp = FindTopOnlyActive();
			if(tp != null)
			{
				if(tp.OnPressBack())
				{
					Log.LogInfo("UIChain.OnPressBack, panel:{0}", tp);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The added Button makes the panel root clickable. Modal modes make the root graphic catch
		/// every raycast, adding an EmptyImage when there is none, so clicks cannot reach lower
		/// panels; Normal panels are forced back to the default, and other modes are left as they
		/// are.
		/// </summary>
		public static void InitMouseEnabled(GameObject go, ShowMode show_mode)
		{
			var b = go.GetOrCreateComponent<Button>();
			b.transition = Selectable.Transition.None;
			if(show_mode == ShowMode.Modal || show_mode == ShowMode.ModalEffect)
			{
				var g = go.GetComponent<Graphic>();
				if (g == null)
				{
					g = go.AddComponent<EmptyImage>();
				}
				g.raycastType = RaycastType.Always;
			}
			else if (show_mode == ShowMode.Normal)
			{
				var g = go.GetComponent<Graphic>();
				if (g && g.raycastType == RaycastType.Always)
				{
					Log.LogError("非模态界面不能使用 RaycastType.Always, 请把 _show_mode 改为 Model 或 ModelEffect. go:{0}", go.name);
					g.raycastType = RaycastType.Default;
				}
			}
		}

		private static List<Text> s_text_list = new List<Text>();
		public static void SetFonts(GameObject go, Font font)
		{
			// Includes inactive children; the shared list is cleared afterwards so it holds no
			// references between calls.
			go.GetComponentsInChildren<Text>(true, s_text_list);
			foreach(var t in s_text_list)
			{
				t.font = font;
			}
			s_text_list.Clear();
		}
	}
}
