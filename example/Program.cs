using System.Threading;
using UnityEngine;

// Does what the Unity player does at launch: makes the startup object with App on it, then runs
// frames at the player's pace (about 60 a second, so a web request can end in between) until the
// time is up or the game asks to quit.
static class Program
{
	static int Main()
	{
		var go = new GameObject("App");
		go.AddComponent<App>();
		for (int i = 0; i < 300 && !Host.QuitRequested; i++)
		{
			Host.Step();
			Thread.Sleep(16);
		}
		return 0;
	}
}
