/*
 * Creates off-screen "rooms" under one shared root placed far from the scene, each room being a
 * component of type T on its own GameObject. The root and a directional light under it are made
 * lazily by the first CreateRoom and persist across scene loads. Every room is placed on a grid
 * slot derived from its position in a static list, which is compacted of destroyed rooms each time
 * one is added. Subclasses attach children with AddGameObject and can give a camera a RoomConfig
 * pointing at the shared light.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public abstract class CustomRoom : MonoBehaviour
{
	public GameObject AddGameObject(string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(transform, false);
		return go;
	}

	static GameObject _root;
	static Light _light;
	static List<CustomRoom> _list = new List<CustomRoom>();

	public static T CreateRoom<T>(string name) where T : CustomRoom
	{
		if (_root == null)
		{
			_root = new GameObject("Custom Room Root");
			_root.transform.position = new Vector3(1000, 1000, 1000);
			_root.transform.rotation = Quaternion.identity;
			GameObject.DontDestroyOnLoad(_root);
			InitLight();
		}
		var go = new GameObject(name);
		go.transform.SetParent(_root.transform, false);

		var room = go.AddComponent<T>();
		_list.Add(room);

		RepackList();
		return room;
	}

	/// <summary>
	/// Splits the index into three 4-bit fields, so only its low 12 bits matter: index 18 (0x012)
	/// gives x=2, y=1, z=0, a local position of (2000, 1000, 0).
	/// </summary>
	static Vector3 GetPos(int index)
	{
		int z = (index >> 8) & 0xF;
		int y = (index >> 4) & 0xF;
		int x = (index >> 0) & 0xF;
		return new Vector3(x * 1000, y * 1000, z * 1000);
	}
	/// <summary>
	/// Destroyed rooms compare equal to null through Unity's overloaded operator and are dropped;
	/// the survivors get consecutive slots, so a room may move when an earlier one is gone.
	/// </summary>
	static void RepackList()
	{
		var new_list = new List<CustomRoom>();
		foreach(var item in _list)
		{
			if(item == null)continue;
			new_list.Add(item);
			item.transform.localPosition = GetPos(new_list.Count - 1);
		}
		_list = new_list;
	}

	static readonly Vector3 LIGHT_ROTATE = new Vector3(356, 325, 55);
	static readonly Color LIGHT_COLOR = new Color32(102, 156, 219, 255);
	static readonly float LIGHT_INTENSITY = 1.23f;
	static readonly Color AMBIENT_COLOR = new Color32(255, 223, 230, 255);
	static void InitLight()
	{
		_light = CreateDefaultLight("light", _root.transform);
	}
	protected void AddDefaultRoomConfig(Camera c)
	{
		RoomConfig config = c.gameObject.AddComponent<RoomConfig>();
		config.settings = new MyRenderSettings()
		{
			ambientLight = Color.white,
		};
		config.activeWhenRender = _light.gameObject;
	}

	/// <summary>
	/// The light object starts inactive, so it lights nothing until something activates it.
	/// </summary>
	public static Light CreateDefaultLight(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.eulerAngles = LIGHT_ROTATE;
		go.SetActive(false);

		var light = go.AddComponent<Light>();
		light.type = LightType.Directional;
		light.color = LIGHT_COLOR;
		light.intensity = LIGHT_INTENSITY;

		return light;
	}
}
