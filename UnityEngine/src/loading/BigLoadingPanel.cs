/*
 * Loading screen panel built from the "panels/big_loading" prefab. It shows a progress bar with a
 * moving effect marker, four text lines, a logo chosen by language, and optionally a live2d room
 * in place of the background. The text setters store values and redraw only when a value changes
 * while the panel is visible. OnShow redraws everything, so values set earlier appear at that
 * point. Progress and its formatter are polled every frame through OnUpdate.
 */
using UnityEngine;
using System;
using mygui2;
using UnityEngine.UI;


namespace loading {
	public class BigLoadingPanel : SimplePanel
	{
		public BigLoadingPanel() : base("panels/big_loading") { }

		public RawImage _bg_img;
		GameObject _go_prog_box;
		ClipSlider _cs_prog_bar;
		float bar_width;
		Text _txt_tip1, _txt_tip2, _txt_error, _txt_title;
		IProgress _prog_info;
		ProgressFormater _prog_fmt;

		string _error, _title, _tip1, _tip2;

		/// <summary>
		/// These properties are set-only. Comparing first means an unchanged value causes no
		/// redraw.
		/// </summary>
		public string Error {
			set {
				if(_error != value) {
					_error = value;
					UpdateUI();
				}
			}
		}

		public string Title {
			set {
				if(_title != value) {
					_title = value;
					UpdateUI();
				}
			}
		}


		public string Tip1 {
			set {
				if(_tip1 != value) {
					_tip1 = value;
					UpdateUI();
				}
			}
		}

		public string Tip2 {
			set {
				if(_tip2 != value) {
					_tip2 = value;
					UpdateUI();
				}
			}
		}

		/// <summary>
		/// Nothing is redrawn here; the next per-frame UpdateProg picks the new value up.
		/// </summary>
		public IProgress Progress {
			set {
				_prog_info = value;
			}
		}

		public ProgressFormater ProgressFormater {
			set {
				_prog_fmt = value;
			}
		}

		RawImage _live2d_raw;
		GameObject _live2d;
		GuiSceneBaseRoom live_room;
        private RectTransform eft;
        public bool showLive2d;
		protected override void OnInit ()
		{
             _bg_img = this.FindChild<RawImage>("back");

			_go_prog_box = FindChild("prog_bar").gameObject;
			_cs_prog_bar = this.FindChild<ClipSlider>("prog_bar/bar");
			// The bar width is read once at init and used to place the effect marker. At a rate of
			// 0.5 and a width of 400, the marker sits at x 200.
			bar_width = _cs_prog_bar.GetComponent<RectTransform>().sizeDelta.x;

			_txt_tip1 = this.FindChild<Text>("tip1");
			_txt_tip2 = this.FindChild<Text>("tip2");
			_txt_error = this.FindChild<Text>("error");
			_txt_title = this.FindChild<Text>("title");

			_live2d = FindChild("live2d").gameObject;
			_live2d_raw = this.FindChild<RawImage>("live2d/live_raw");
			// Stays hidden until ShowLive2d, which returns early unless showLive2d is true.
			_live2d.SetActive(false);
			eft = this.FindChild<RectTransform>("prog_bar/eft");

			AddLogo ();
            ShowLive2d();
		}

		public void HideLive2d()
		{
			if(live_room != null)
			{
				live_room.Destroy ();
				live_room = null;
			}

			_bg_img.gameObject.SetActive( true );
			_live2d.SetActive (false);
		}

		public void ShowLive2d()
		{
            if (!showLive2d)
            {
                return;
            }

            // The older room is destroyed first so only one room renders into the image.
            if (live_room != null)
			{
				live_room.Destroy ();
			}

			_bg_img.gameObject.SetActive (false);
			_live2d.SetActive (true);

			float width = _live2d_raw.rectTransform.rect.width;
			float w = width / 2.0f;
            // Shifts the image left by half its width, 44 units less on iPhone X. For example, a
            // width of 600 gives x -300, or -256.
            _live2d_raw.rectTransform.anchoredPosition = SimplePanel.IsIponeX() ? new Vector2(-w + 44, 0) : new Vector2(-w, 0);

			live_room = CustomRoom.CreateRoom<GuiSceneBaseRoom> ("big_loading");

			// The scene must hold a "LoadingThings" object with an "assets_loading" child;
			// otherwise Find returns null and the next line throws.
			GameObject hideRoot = GameObject.Find ("LoadingThings"); 
			live_room.InitScene(hideRoot.transform.Find("assets_loading").gameObject);
			live_room.SetImage(_live2d_raw);
		}

		void AddLogo()
		{
			var raw = FindChild<RawImage> ("logo");
			// The logo loads only while the image is empty. It tries the language bundle, then the
			// generic bundle, then the language texture and the generic texture from Resources.
			// Unload(false) frees each bundle but keeps the texture it loaded.
			if (raw != null && raw.texture == null) 
			{
				var raw_name = "--l" + BuilderConfig.lang_id;
				var ab_path = "icons/logo.ab";
				var ab_path2 = "icons/logo"+raw_name+".ab";
				var ab = LocalDataLoader.GetBundle(ab_path2);
				if(ab != null)
				{
                    raw.texture = ab.mainAsset as Texture2D;
                    ab.Unload(false);
                    return;
				}
				ab = LocalDataLoader.GetBundle(ab_path);
                if (ab != null)
                {
                    raw.texture = ab.mainAsset as Texture2D;
                    ab.Unload(false);
                    return;
                }

                var path = "images/loading/logo";
                var path2 = path + raw_name;
                UnityEngine.Object obj = Resources.Load(path2, typeof(Texture2D)) ?? Resources.Load(path, typeof(Texture2D));
				raw.texture = obj as Texture2D;
			}
		}

		protected override void OnShow ()
		{
			UpdateUI ();
			UpdateProg ();
		}

		protected override void OnUpdate ()
		{
			UpdateProg ();
		}

		void UpdateUI()
		{
			// Skipped while hidden; OnShow calls this again.
			if(Visible == false) { return; }

			_txt_tip1.text = GetTip1();
			_txt_tip2.text = _tip2;
			_txt_error.text = _error;
			_txt_title.text = _title;
		}

		void UpdateProg()
		{
			if (_prog_info != null)
			{
				_go_prog_box.SetActive(true);
				float v = IProgressHelper.GetRate(_prog_info);
				_cs_prog_bar.Value = v;
				// Tip1 is rewritten each frame so the formatted loaded and total count stays
				// current.
				_txt_tip1.text = GetTip1();

				eft.anchoredPosition = new Vector2 (bar_width * v, eft.anchoredPosition.y);
			}
			else
			{
				_go_prog_box.SetActive(false);
			}
		}

		string GetTip1()
		{
			string str = _tip1;
			if (_prog_fmt != null && _prog_info != null)
			{ 
				// For example, the tip "Loading" with formatter output "3/10" gives "Loading
				// 3/10".
				str += " " + _prog_fmt(_prog_info.GetLoaded(), _prog_info.GetTotal());
			}

			return str;
		}

		public override bool OnPressBack ()
		{
            return false;
		}

		protected override void OnClick (string id)
		{
		}
	}
}
