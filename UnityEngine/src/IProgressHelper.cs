using UnityEngine;

public static class IProgressHelper
{
	/// <summary>
	/// Loaded over total, within 0..1; 0 while the total is unknown (0 or less).
	/// </summary>
	public static float GetRate(IProgress prog)
	{
		long total = prog.GetTotal();
		if (total <= 0)
		{
			return 0f;
		}
		return Mathf.Clamp01((float)prog.GetLoaded() / total);
	}
}
