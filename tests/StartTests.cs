namespace Tests;

using System.IO;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// J01: the start, as the example runs it.
public class StartTests
{
	[Fact]
	public void AppRunsEachLaunchStep()
	{
		Host.Reset();
		Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		var go = new GameObject("App");
		go.AddComponent<App>();
		Host.Steps(10);
		foreach (var step in new[] { "player prefs", "config", "local language", "world config", "ui chain", "channel report" })
		{
			Assert.Contains(Host.Logs, l => l.Contains("App: " + step));
		}
		Assert.True(AppTime.time > 0);
	}
}
