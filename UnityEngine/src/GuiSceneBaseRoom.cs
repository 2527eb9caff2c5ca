/*
 * Hosts a loaded scene object under this room and renders it through its first child camera, using
 * the base room's texture handling. InitScene replaces any previous scene, sets up the camera and
 * then raises OnRoomLoadEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

// 面板上的相机, 加载场景的
public class GuiSceneBaseRoom : GuiBaseRoom
{
	public event Action OnRoomLoadEvent;
	
	private string _res_name;
	private Task _load_task;

	private GameObject _scene;
	private Camera _camera;

	public GuiSceneBaseRoom()
	{
	}
	
	void Awake()
	{
		_load_task = new Task(true);
	}

	public override void Destroy()
	{
		_load_task.Stop();
		ClearScene();
		OnRoomLoadEvent = null;

		base.Destroy();
	}

	public GameObject GetSceneRoot()
	{
		return _scene;
	}

	public Camera GetSceneCamera()
	{
		return _camera;
	}

	public bool IsLoading
	{
		// True while the load task runs and no scene has been set yet.
		get { return _load_task.IsRunning && _scene == null; }
	}

	public GameObject FindObject(string name)
	{
		if (_scene == null)
		{
			return null;
		}

		var t = _scene.transform.Find(name);
		return t != null ? t.gameObject : null;
	}

	public virtual void InitScene(GameObject go)
	{
		ClearScene();

		_scene = go;
		go.transform.SetParent(this.transform, false);
		go.SetActive(true);

		_camera = go.GetComponentInChildren<Camera>();
		InitCamera(_camera);

		if (OnRoomLoadEvent != null)
		{
			OnRoomLoadEvent();
		}
	}

	protected void ClearScene()
	{
		if (_camera != null)
		{
			_camera = null;
			ClearCamera();
		}

		if (_scene != null)
		{
			// Unity's Destroy takes effect at the end of the frame, so unparenting first removes
			// the old scene from this room's hierarchy at once.
			_scene.transform.parent = null;
			Destroy(_scene);
		}
	}
}
