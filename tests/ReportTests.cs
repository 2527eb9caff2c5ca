namespace Tests;

using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// The channel report: a launch on the huawei channel posts its phases through HTTP_PROXY to the
// stand-in stats server on this machine.
public class ReportTests
{
	static readonly StatsServer Server;

	/// <summary>.NET reads HTTP_PROXY at the first request: it is set before any test here launches the game.</summary>
	static ReportTests()
	{
		Server = new StatsServer(0);
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Server.Port);
	}

	/// <summary>
	/// BuilderConfig holds the build's settings: a huawei build is this build with ly_name changed, so
	/// the test changes it and puts it back.
	/// </summary>
	static void OnHuawei(Action action)
	{
		string old = BuilderConfig.ly_name;
		BuilderConfig.ly_name = "huawei";
		try
		{
			action();
		}
		finally
		{
			BuilderConfig.ly_name = old;
		}
	}

	static void Launch(string dataPath)
	{
		Host.Reset();
		Host.persistentDataPath = dataPath;
		new GameObject("App").AddComponent<App>();
	}

	/// <summary>Frames run at wall-clock pace while the post is on its way.</summary>
	static void StepUntil(Func<bool> done, double seconds = 10)
	{
		var end = DateTime.UtcNow.AddSeconds(seconds);
		while (!done() && DateTime.UtcNow < end)
		{
			Host.Step();
			Thread.Sleep(5);
		}
	}

	static bool Reported()
	{
		return PlayerPrefs.GetInt("LianYunReport_ok", 0) == 1;
	}

	[Fact]
	public void LaunchPostsStartThenLoadingUntilDone()
	{
		OnHuawei(() =>
		{
			int before = Server.Posts.Length;
			Launch(Directory.CreateTempSubdirectory().FullName);
			StepUntil(() => Server.Posts.Length == before + 2);
			LianYunReport.ReportPhase(LianYunPhase.Done);
			StepUntil(Reported);

			string form = "http://stats.game.example/channel_report.php guid=" + SystemInfo.deviceUniqueIdentifier
				+ "&phase={0}&phase_num={1}&version=" + BuilderConfig.GetVersionAndLianYun();
			Assert.Equal(new[] { string.Format(form, "start", 1), string.Format(form, "loading", 2) }, Server.Posts.Skip(before));
			Assert.True(Reported());
		});

		// On the default channel a launch posts nothing.
		int posts = Server.Posts.Length;
		Launch(Directory.CreateTempSubdirectory().FullName);
		StepUntil(() => false, 0.3);
		Assert.Equal(posts, Server.Posts.Length);
	}

	[Fact]
	public void AfterDoneALaterLaunchReportsNothing()
	{
		OnHuawei(() =>
		{
			string first = Directory.CreateTempSubdirectory().FullName;
			Launch(first);
			LianYunReport.ReportPhase(LianYunPhase.Done);
			StepUntil(Reported);

			// The next launch finds the files the first one saved.
			string second = Directory.CreateTempSubdirectory().FullName;
			foreach (var file in Directory.GetFiles(first))
			{
				File.Copy(file, Path.Combine(second, Path.GetFileName(file)));
			}
			int before = Server.Posts.Length;
			Launch(second);
			StepUntil(() => false, 0.3);
			Assert.Equal(before, Server.Posts.Length);
		});
	}

	[Fact]
	public void AFailedPostEndsTheLoopWithoutTheFlag()
	{
		OnHuawei(() =>
		{
			int before = Server.Posts.Length;
			Server.Status = 500;
			try
			{
				Launch(Directory.CreateTempSubdirectory().FullName);
				LianYunReport.ReportPhase(LianYunPhase.Done);
				StepUntil(() => Host.Logs.Any(l => l.Contains("send report failed!")));
				StepUntil(() => false, 0.3);
			}
			finally
			{
				Server.Status = 200;
			}
			Assert.Single(Server.Posts.Skip(before));
			Assert.False(Reported());
		});
	}
}
