using UnityEngine;

// Does what the Unity player does at launch: makes the startup object with App on it, then runs
// frames until the time is up or the game asks to quit.
static class Program
{
	static int Main()
	{
		var go = new GameObject("App");
		go.AddComponent<App>();
		for (int i = 0; i < 300 && !Host.QuitRequested; i++)
		{
			Host.Step();
		}
		return 0;
	}
}
