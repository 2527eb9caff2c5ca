/*
 * Copies Unity's frame timing values into static fields; they hold whatever the last Update call
 * read, so Update must run once per frame.
 */
using UnityEngine;
using System.Security.Cryptography;

public static class AppTime
{
	public static float time;
	public static float deltaTime;
	public static float realtimeSinceStartup;
	public static float unscaledTime;
	public static float unscaledDeltaTime;

	public static void Update()
	{
		time = Time.time;
		deltaTime = Time.deltaTime;
		realtimeSinceStartup = Time.realtimeSinceStartup;
		unscaledTime = Time.unscaledTime;
		unscaledDeltaTime = Time.unscaledDeltaTime;
	}
}
