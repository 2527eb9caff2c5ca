using UnityEngine;

/// <summary>
/// Starts the web request when made (a post of the form); the caller polls IsDone each frame.
/// </summary>
public class WWWLoader
{
	WWW _www;

	public WWWLoader(string url, object arg2, WWWForm form)
	{
		_www = new WWW(url, form);
	}

	public bool IsDone
	{
		get { return _www.isDone; }
	}

	public bool HasError
	{
		get { return !string.IsNullOrEmpty(_www.error); }
	}
}
