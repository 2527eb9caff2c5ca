using System;
using System.IO;
using UnityEngine;
using mygui2;

/// <summary>
/// Script of the startup object, the one class the engine calls at launch. It owns what the rest
/// of the game asks of the app (skin, frame and GUI events, asset path) and runs the launch steps.
/// </summary>
public class App : MonoBehaviour
{
	static GUISkin _skin;
	public static GUISkin skin
	{
		get
		{
			if (_skin == null)
			{
				_skin = new GUISkin();
			}
			return _skin;
		}
	}

	public static event Action UpdateEvent;
	public static event Action OnGUIEvent2;

	/// <summary>
	/// Folder of the files that are downloaded or updated after install; they take precedence over
	/// the built-in copies.
	/// </summary>
	public static string GetAssetPath()
	{
		return Application.persistentDataPath;
	}

	public static string GetHealthGameTip()
	{
		return LocalLang.GetLang("health_game_tip");
	}

	void Awake()
	{
		AppTime.Update();

		Log.LogGameState("App: player prefs");
		MyPlayerPrefs.Load(Path.Combine(GetAssetPath(), "player_prefs.txt"));

		Log.LogGameState("App: config");
		var config = gameObject.GetOrCreateComponent<Config>();
		config.Init();
		config.LoadConfig();

		Log.LogGameState("App: local language");
		LocalLang.Load();

		Log.LogGameState("App: world config");
		WorldConfig.Load(true);

		Log.LogGameState("App: ui chain");
		UnityEngine.UI.List.item_cache = new UnityEngine.UI.ListItemCache();
		UIChain.Init();

		Log.LogGameState("App: channel report");
		LianYunReport.Init();
		LianYunReport.ReportPhase(LianYunPhase.Start);

		Log.LogGameState("App: sdk bridge");
		ISdk sdk = gameObject.AddComponent<DefaultSdk>();
		sdk.Init();

		// The loading screen's Live2D room takes its scene from this object, which the scene
		// would hold.
		Log.LogGameState("App: loading things");
		var things = Instantiate(Resources.Load("LoadingThings") as GameObject);
		things.name = "LoadingThings";

		Log.LogGameState("App: big loading");
		LianYunReport.ReportPhase(LianYunPhase.Loading);
		MM.big_loading.ShowBigLoading(LocalLang.GetLang("loading_start"));
	}

	void Update()
	{
		AppTime.Update();
		if (UpdateEvent != null)
		{
			UpdateEvent();
		}
	}

	void OnGUI()
	{
		if (OnGUIEvent2 != null)
		{
			OnGUIEvent2();
		}
	}
}
