/*
 * Drives a room camera either straight to the screen or, by default, into a RenderTexture shown on
 * a RawImage. Each LateUpdate measures the image on screen, rebuilds the texture when that size
 * changes, points the camera at it and calls OnLateUpdate. When the camera or image is missing or
 * hidden, it turns the camera off and frees the texture's memory. Subclasses call InitCamera
 * first, and HitTest and WorldToImageLocalPos then map between screen, image and texture
 * coordinates through ConvertPos.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Renders a camera into a RenderTexture shown on a RawImage, sized each frame from the image's
/// on-screen size; a scene camera instead draws straight to the screen and skips all of this.
/// </summary>
public abstract class GuiBaseRoom : CustomRoom
{
	private Camera _camera;
	private RenderTexture _rt;
	private int _rt_want_width, _rt_want_height;
	private RawImage _img;
    private RaycastHit _hit;
    private bool _is_scene_camera;

	protected GuiBaseRoom()
	{
	}

    public Camera RoomCamera
    {
        get { return _camera; }
    }

	public void SetImage(RawImage img)
	{
		_img = img;
	}

	/// <summary>
	/// With remain_rt the texture goes to the caller and is forgotten here, so a later
	/// ReleaseTexture will not destroy it; otherwise it stays owned here and null is returned.
	/// </summary>
	public RenderTexture UnsetImage(bool remain_rt)
	{
		_img = null;
		RenderTexture rt = null;
		if (remain_rt)
		{
			rt = _rt;
			_rt = null;
		}

		return rt;
	}

    public bool IsSceneCamera
    {
        get { return _is_scene_camera; }
        set
        {
            // This can only be set before InitCamera assigns a camera; after that the new value is
            // logged as an error and ignored.
            if (_camera == null)
            {
                _is_scene_camera = value;
            }
            else
            {
                Log.LogError("set_IsSceneCamera, 相机已经初始化, 无法修改!");
            }
        }
    }

    protected void InitCamera(Camera c, int cullingMask = -1)
    {
        ClearCamera();

        _camera = c;
        _camera.enabled = false;
        _camera.targetTexture = null;

        if (_is_scene_camera)
        {
            _camera.enabled = true;
        }

        // A mask with layer 31 set is negative, so it is skipped like the default -1 and the
        // camera keeps its own settings; any other mask gets a transparent background and a
        // 30-unit far plane.
        if (cullingMask >= 0)
        {
            _camera.clearFlags = CameraClearFlags.SolidColor;
            _camera.backgroundColor = Color.clear;
            _camera.farClipPlane = 30f;
            _camera.cullingMask = cullingMask;
        }

        var config = c.GetComponent<RoomConfig>();
        if (config == null)
        {
            AddDefaultRoomConfig(c);
        }
    }

    protected void ClearCamera()
	{
		ReleaseTexture();
		_camera = null;
	}

	private void CreateTexture(int width, int height)
	{
		ReleaseTexture();

		// The wanted size is stored unscaled so LateUpdate can compare it with the image size,
		// while the texture itself is 0.75 of it: 800x600 gives 600x450.
		_rt_want_width = width;
		_rt_want_height = height;

		_rt = Create("gui_room", width, height, true, 0.75f, false);
	}

	private void ReleaseTexture()
	{
		DisableTexture();

		if (_rt != null)
		{
			Destroy(_rt);
			_rt = null;
		}
	}

	private void EnableTexture()
	{
		if (_camera)
		{
			// Assigning a new target switches the camera off first, and the next check turns it
			// back on, so a present camera ends up enabled and rendering into _rt.
			if (_camera.targetTexture != _rt)
			{
				_camera.targetTexture = _rt;
				_camera.enabled = false;
			}
			
			if (!_camera.enabled)
			{
				_camera.enabled = true;
			}
		}

		if (_rt && !_rt.IsCreated())
		{
			_rt.Create();
		}
	}

	private void DisableTexture()
	{
		if (_camera)
		{
			_camera.enabled = false;
			_camera.targetTexture = null;
		}

		if (_rt != null && _rt.IsCreated())
		{
			// Release frees the GPU memory but keeps the object, which EnableTexture rebuilds with
			// Create.
			_rt.Release();
		}
	}

	protected virtual void OnDisable()
	{
		DisableTexture();
	}

	protected virtual void OnEnable()
	{
		if (_img)
		{
			_img.texture = _rt;
		}
	}

	// 危险了, 如果场景动画正在加载中, 要先中断, 在destroy这个GameObject
	public virtual void Destroy()
	{
		ClearCamera();
		Destroy(gameObject);
	}

	private void LateUpdate()
	{
        if (_is_scene_camera)
        {
            return;
        }

		// With nothing visible to render into, the camera stops and the texture memory is freed,
		// but the texture object is kept for reuse.
		if (_camera == null || _img == null || !_img.IsActive())
		{
			DisableTexture();
			return;
		}

		int width, height;
		CalclateRenderTextureSize(_img, out width, out height);

		if (width <= 0 || height <= 0)
		{
			DisableTexture();
			return;
		}

		bool size_changed = false;
		// Only a size change recreates the texture, and the image must be relinked because the old
		// texture was destroyed.
		if (_rt == null || _rt_want_width != width || _rt_want_height != height)
		{
			CreateTexture(width, height);
			if (_img)
			{
				_img.texture = _rt;
			}
			
			size_changed = true;
		}
		
		EnableTexture();

		OnLateUpdate(size_changed);
	}

	private static void CalclateRenderTextureSize(RawImage img, out int width, out int height)
	{
		width = height = 0;
		Vector2 size = img.GetScreenSize();
		// Size is clamped to the screen and rounded down to a multiple of 4: 1203x599 gives
		// 1200x596, and anything under 4 pixels gives 0 and turns rendering off.
		width = Mathf.Clamp((int)size.x, 0, Screen.width);
		height = Mathf.Clamp((int)size.y, 0, Screen.height);
		
		width = width / 4 * 4;
		height = height / 4 * 4;
	}


	protected class ViewPosInfo
	{
        public Vector3 view_pos;
		public Vector3? rotate;
		public Vector3 offset;
		public bool look_at_camera;

        public void Set(Vector3 view_pos, float distance, Vector3? rotate, float offset_y, bool look_at_camera)
		{
            // Viewport x and y run 0 to 1 across the camera, and z holds the distance in front of
            // it for ViewportToWorldPoint.
            this.view_pos = new Vector3(view_pos.x, view_pos.y, distance);
			this.rotate = rotate;
			this.offset = new Vector3(0, offset_y, 0);
			this.look_at_camera = look_at_camera;
		}
	}

	protected void SetViewPos(GameObject go, ViewPosInfo info)
	{
		// Position is set first, so LookAt faces the camera from the new position.
		go.transform.position = _camera.ViewportToWorldPoint(info.view_pos) + info.offset;

		if (info.rotate != null)
		{
			go.transform.localEulerAngles = info.rotate.Value;
		}

		if (info.look_at_camera)
		{
			go.transform.LookAt(_camera.transform);
		}
	}

	protected virtual void OnLateUpdate(bool size_changed)
	{
	}

	public RaycastHit GetLastHit()
	{
		return _hit;
	}

	public GameObject HitTest(Vector2 spos, int layer_mask)
	{
		if (_camera != null)
		{
			Ray ray = _camera.ScreenPointToRay(new Vector3(spos.x, spos.y, 0f));
			if (Physics.Raycast(ray, out _hit, _camera.farClipPlane, layer_mask))
			{
				return _hit.transform.gameObject;
			}
		}

		return null;
	}

	public GameObject HitTest(PointerEventData eventData, int layer_mask)
	{
        if (_is_scene_camera)
        {
            return HitTest(eventData.position, layer_mask);
        }

		if (_img != null && _img.IsActive() && _rt != null)
		{
			Vector2 pos;
			// Maps the pointer into the image's local rect, then scales it to texture pixels,
			// which are the camera's screen space because the camera renders into the texture.
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_img.rectTransform, eventData.position, eventData.pressEventCamera, out pos))
			{
				var rc1 = _img.rectTransform.rect;
				var rc2 = new Rect(0, 0, _rt.width, _rt.height);

				var new_pos = ConvertPos(pos, rc1, rc2);
				
				return HitTest(new_pos, layer_mask);
			}
		}
		
		return null;
	}

	// 把一个世界坐标转成相对于_image的本地坐标
	public Vector2 WorldToImageLocalPos(Vector3 pos)
	{
		if (_img != null && _img.IsActive())
		{
			// The camera's pixels are the texture's, which is scaled down from the image's size.
			var rc1 = _img.rectTransform.rect;
			var rc2 = new Rect(0, 0, _camera.pixelWidth, _camera.pixelHeight);
			
			Vector2 pos1 = _camera.WorldToScreenPoint(pos);
			return ConvertPos(pos1, rc2, rc1);
		}

		Log.LogError("WorldToImageLocalPos, invisible! _img:{0}, active:{1}", _img, _img != null ? _img.IsActive() : false);
		return Vector2.zero;
	}

    /// <summary>
    /// Maps a point linearly from rc1 to rc2: x 0 in a rect starting at -100 with width 200 maps to
    /// 300 in a rect starting at 0 with width 600.
    /// </summary>
    public static Vector2 ConvertPos(Vector2 pos1, Rect rc1, Rect rc2)
	{
		float x = rc2.xMin + (pos1.x - rc1.xMin) / rc1.width * rc2.width;
		float y = rc2.yMin + (pos1.y - rc1.yMin) / rc1.height * rc2.height;
		return new Vector2(x, y);
	}
	
	public static RenderTexture Create(string name, int width, int height, bool truecolor, float scale, bool pow_of_two)
	{
		if (!SystemInfo.supportsRenderTextures)
			return null;

		width = (int)(width * scale);
		height = (int)(height * scale);
		
		if (pow_of_two)
		{	
			// A width that is not a power of two becomes the next power of two of its half: 600
			// gives NextPowerOfTwo(300) = 512.
			if (!Mathf.IsPowerOfTwo(width))
				width = Mathf.NextPowerOfTwo(width / 2);

			if (!Mathf.IsPowerOfTwo(height))
				height = Mathf.NextPowerOfTwo(height / 2);
		}

		int depth = GetSupportedDepth();
		var format = GetSupportedFormat(truecolor);
		
		return new RenderTexture(width, height, depth, format)
		{
			name = name,
				autoGenerateMips = false,
		};
	}
	
	private static int GetSupportedDepth()
	{
		return 8;
	}
	
	private static RenderTextureFormat GetSupportedFormat(bool truecolor)
	{
		// With truecolor and ARGB32 supported, ARGB32 is used; otherwise ARGB4444 is tried first,
		// then ARGB32, then the platform default.
		if (truecolor && SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGB32))
			return RenderTextureFormat.ARGB32;
		
		var formats = new RenderTextureFormat[]
		{
			RenderTextureFormat.ARGB4444,
			RenderTextureFormat.ARGB32,
		};
		
		foreach (var format in formats)
		{
			if (SystemInfo.SupportsRenderTextureFormat(format))
			{
				return format;
			}
		}
		
		return RenderTextureFormat.Default;
	}
}
