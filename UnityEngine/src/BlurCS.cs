/*
 * Switches the Blur component on this GameObject on or off, looking it up once on first use.
 */
using UnityEngine;

#pragma warning disable 0219

public class BlurCS : MonoBehaviour
{
	private Blur blur;

	public void Enable(bool enable)
	{
		if (blur == null) {
			blur = GetComponent<Blur>();
		}

		blur.enabled = enable;
	}
}
