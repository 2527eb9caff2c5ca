using UnityEngine;

/// <summary>
/// IMGUI sizes are designed for a screen 720 pixels high and scale with the screen's height.
/// </summary>
public static class GUIScale
{
	public static int Scale(int value)
	{
		return (int)(value * Screen.height / 720f + 0.5f);
	}
}
