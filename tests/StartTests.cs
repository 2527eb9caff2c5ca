namespace Tests;

using System.IO;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// The start, as the example runs it.
public class StartTests
{
	[Fact]
	public void AppRunsEachLaunchStep()
	{
		Host.Reset();
		Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// A launch starts with no loading panel made yet (other tests share the static one).
		MM.big_loading._panel = null;
		var go = new GameObject("App");
		go.AddComponent<App>();
		Host.Steps(10);
		foreach (var step in new[] { "player prefs", "config", "local language", "world config", "ui chain", "channel report", "sdk bridge", "loading things", "big loading" })
		{
			Assert.Contains(Host.Logs, l => l.Contains("App: " + step));
		}
		Assert.True(MM.big_loading.Visible);
		Assert.Equal(Time.time, AppTime.time);
		Assert.True(AppTime.time > 0);
	}
}
