/*
 * Keeps one loading panel, creates and shows it on demand, and passes title, error, progress and
 * tip text to it while logging each change. Call ShowBigLoading first: every setter does nothing
 * while no panel exists, and HideBigLoading calls the panel without a null check.
 */
using UnityEngine;
using System;
using loading;

public class BigLoadingControl
{
	public BigLoadingControl() { }

	public loading.BigLoadingPanel _panel;
	string _last_error;

	public bool Visible
	{
		get { return _panel != null && _panel.Visible; }
	}

	public void ShowBigLoading(string title)
	{
		Log.LogGameState("ShowBigLoading, title:{0}", title);
		bool showLive=false;
		// A new panel is made when none exists or the current one is not showing. Only the very
		// first panel gets the live2d flag, so later reopenings show the plain background.
		if (_panel == null || !_panel.IsShow)
		{
			showLive = _panel == null ? true : false;
			_panel = new loading.BigLoadingPanel();
			_panel.showLive2d = showLive;
			_panel.Show();
		}
		SetLoadingTitle(title);
	}

	public void HideBigLoading()
	{
		Log.LogGameState("HideBigLoading");
		_panel.Hide();
		// Clearing progress afterwards stops the hidden panel from polling the old progress
		// object.
		SetProgress(null, null);
	}

	public void SetLoadingTitle(string title)
	{
		Log.LogGameState("SetLoadingTitle, title:{0}", title);
		if (_panel != null)
		{
			_panel.Tip1 = title;
		}
	}

	public void HideLive2d()
	{
		Log.LogGameState("HideLive2d");
		if (_panel != null)
		{
			_panel.HideLive2d();
		}
	}

	public void SetErrorTitle(string error)
	{
		Log.LogGameState("SetErrorTitle, title:{0}", error);
		// An error is logged only when it differs from the last one, so setting the same error
		// every frame logs it once. Null or empty clears the text without logging.
		if (_last_error != error)
		{
			_last_error = error;
			if (!string.IsNullOrEmpty(error)) Log.LogError(error);
		}

		if (_panel != null)
		{
			_panel.Error = error;
		}
	}

	public void SetProgress(IProgress prog, ProgressFormater formater)
	{
		if (_panel != null)
		{
			_panel.Progress = prog;
			_panel.ProgressFormater = formater;
		}
	}

	public void ShowSceneTip(string tip)
	{
		if (_panel != null)
		{
			_panel.Title = tip;
		}
	}

	public void ShowHealthGame(bool bShow)
	{
		Log.LogGameState("ShowHealthGame, bShow:{0}", bShow);
		// The health tip is allowed only for lang ids "cn" and "cn1"; any other language forces it
		// off.
		if (BuilderConfig.lang_id != "cn" && BuilderConfig.lang_id != "cn1")
		{
			bShow = false;
		}
		if (_panel != null)
		{
			if (bShow)
			{
				_panel.Tip2 = App.GetHealthGameTip();
			} else
			{
				_panel.Tip2 = null;
			}
		}
	}
}
