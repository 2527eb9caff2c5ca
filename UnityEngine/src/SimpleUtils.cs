using System.Collections;
using UnityEngine;

public static class SimpleUtils
{
	/// <summary>
	/// Clones the prefab at a Resources path into the scene, active or not, and returns its T;
	/// a missing prefab is logged and gives null.
	/// </summary>
	public static T CreateFromResource<T>(string path, bool active) where T : Component
	{
		var prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			Log.LogError("CreateFromResource, no prefab:{0}", path);
			return null;
		}
		var go = Object.Instantiate(prefab);
		go.SetActive(active);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Plays the named clip and, unless no_wait, ends when it has finished; without an Animation
	/// it ends at once.
	/// </summary>
	public static IEnumerator PlayAnim(Animation anim, string name, bool no_wait)
	{
		if (anim == null)
		{
			yield break;
		}
		anim.Play(name);
		while (!no_wait && anim.isPlaying)
		{
			yield return null;
		}
	}
}
