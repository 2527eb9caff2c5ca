/*
 * Holds the shared static game loader and big loading controllers.
 */
using UnityEngine;
using loading;

public class MM
{
	public static GameLoaderControl game_loader = new GameLoaderControl();
	public static BigLoadingControl big_loading = new BigLoadingControl();
}
