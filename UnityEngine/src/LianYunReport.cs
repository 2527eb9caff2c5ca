/*
 * Sends phase reports once per device for a single build channel. Init hooks an update callback
 * that steps an iterator, ReportPhase queues forms, and the iterator posts them one at a time. A
 * Done phase queues a null marker that stores a PlayerPrefs flag, so later launches skip
 * reporting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public static class LianYunReport
{
	const string KEY_REPORT_OK = "LianYunReport_ok";
	const string REPORT_URL = "http://stats.game.example/channel_report.php";
	
	static Queue<WWWForm> _report_list;
	static IEnumerator _report_fn;

	public static void Init()
	{
		if (BuilderConfig.ly_name == "huawei")
		{
			var report_ok = PlayerPrefs.GetInt(KEY_REPORT_OK, 0);
			if (report_ok == 0)
			{
				_report_list = new Queue<WWWForm>();
				_report_fn = _ReportLoop();

				App.UpdateEvent += OnUpdate;
			}
		}
	}

	static void OnUpdate()
	{
		if (_report_fn != null)
		{
			// Once the iterator ends, the queue is dropped and the hook removed, so later
			// ReportPhase calls do nothing.
			if (!_report_fn.MoveNext())
			{
				_report_fn = null;
				_report_list = null;
				
				App.UpdateEvent -= OnUpdate;
			}
		}
	}

	public static void ReportPhase(LianYunPhase phase)
	{
		if (_report_list == null)
		{
			return;
		}

		if (phase == LianYunPhase.Done)
		{
			_report_list.Enqueue(null);
		}
		else
		{
			WWWForm form = new WWWForm();
			form.AddField("guid", SystemInfo.deviceUniqueIdentifier);
			form.AddField("phase", phase.ToString().ToLower());
			form.AddField("phase_num", (int)phase);
			form.AddField("version", BuilderConfig.GetVersionAndLianYun());

			_report_list.Enqueue(form);
		}
	}

	static IEnumerator _ReportLoop()
	{
		while (true)
		{
			yield return null;

			if (_report_list.Count == 0)
			{
				continue;
			}

			var form = _report_list.Dequeue();
			if (form == null)
			{
				PlayerPrefs.SetInt(KEY_REPORT_OK, 1);
				PlayerPrefs.Save();

				break;
			}

			var loader = new WWWLoader(REPORT_URL, null, form);
			while (!loader.IsDone)
			{
				yield return null;
			}
			
			// On failure the loop ends without setting the flag, so reporting starts over on the
			// next launch and the rest of the queue is discarded.
			if (loader.HasError)
			{
				Log.LogError("send report failed!");
				yield break;
			}
		}
	}
}
