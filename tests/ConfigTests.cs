/*
 * Exercises version parsing, the server config table, ini files, MyPlayerPrefs and the Config
 * component against a fresh engine state. Every test starts with Host.Reset. Tests that touch
 * files go through NewWorld, so persistentDataPath points at an empty temporary folder.
 * MyPlayerPrefs is used through static calls and Config.res_url is static, so a test loads its own
 * prefs file before use and puts static values back when it ends.
 */
namespace Tests;

using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// Versions, the server config table, ini files, player prefs and Config.
public class ConfigTests
{
	/// <summary>A fresh engine world whose files go to a new folder; returns the folder.</summary>
	internal static string NewWorld()
	{
		// Reset runs before the path is assigned, so the folder chosen below is the one the rest
		// of the test sees.
		Host.Reset();
		// The assignment's value is the new folder path, so callers can build file paths under it;
		// each call makes a distinct folder.
		return Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	[Fact]
	public void VersionNumParsesAndCompares()
	{
		Host.Reset();
		var v = new VersionNum("2.5.x");
		Assert.Equal("2.5.0.0", v.ToString());
		Assert.Equal("0.0.0.0", new VersionNum(null).ToString());
		var w = new VersionNum("2.5.7.1");
		Assert.True(v.IsMajorMinorEqual(w));
		Assert.True(v.IsRevisionLess(w));
		Assert.False(v.IsMajorMinorLess(w));
		// Both a lower major (1.9) and a lower minor with the same major (2.4) come before 2.5,
		// while 3.0 does not.
		Assert.True(new VersionNum("1.9").IsMajorMinorLess(v));
		Assert.True(new VersionNum("2.4").IsMajorMinorLess(v));
		Assert.False(new VersionNum("3.0").IsMajorMinorLess(v));
	}

	[Fact]
	public void ParseConfigPicksTheEntryOfTheArea()
	{
		Host.Reset();
		// Keys are area ranges "lo-hi", single areas or "default". Values are either a query form
		// "path=...&os=ver" or a comma form "path,ver". The test expects the "x-2" key, whose low
		// bound is not a number, never to be chosen for area 2.
		var dict = new Dictionary<string, string>
		{
			["default"] = "path=cfg/def&android=1.0",
			["x-2"] = "cfg/never.txt,0.1",
			["1-4"] = "path=cfg/a&kl-android=2.2&android=2.1",
			["5"] = "cfg/b.txt,3.0",
			["6-9"] = "path=cfg/c&ios=9.9",
			["10"] = "cfg/short",
		};
		string ver, path;
		// Area 2 falls in 1-4; the build reads as android, and the "kl-android" version 2.2 wins
		// over the plain "android" 2.1.
		Assert.True(ConfigFileUtils.ParseConfig(2, dict, out ver, out path));
		Assert.Equal(("2.2", "cfg/a"), (ver, path));
		// In the comma form the path comes before the comma and the version after it.
		Assert.True(ConfigFileUtils.ParseConfig(5, dict, out ver, out path));
		Assert.Equal(("3.0", "cfg/b.txt"), (ver, path));
		// no version for this OS: the default's is used
		Assert.True(ConfigFileUtils.ParseConfig(7, dict, out ver, out path));
		Assert.Equal(("1.0", "cfg/c"), (ver, path));
		// "cfg/short" has no version, so it is logged as a value error and the default's path and
		// version answer instead.
		Assert.True(ConfigFileUtils.ParseConfig(10, dict, out ver, out path));
		Assert.Equal(("1.0", "cfg/def"), (ver, path));
		Assert.Contains(Host.Logs, l => l.Contains("val error:cfg/short"));
		// No key covers area 20, so the default entry is used.
		Assert.True(ConfigFileUtils.ParseConfig(20, dict, out ver, out path));
		Assert.Equal(("1.0", "cfg/def"), (ver, path));

		// Without a default entry, an area no key covers makes the call return false.
		dict.Remove("default");
		Assert.False(ConfigFileUtils.ParseConfig(20, dict, out ver, out path));
		// With only the plain android key left in 1-4, its version 2.1 is taken.
		dict["1-4"] = "path=cfg/a&android=2.1";
		Assert.True(ConfigFileUtils.ParseConfig(1, dict, out ver, out path));
		Assert.Equal("2.1", ver);
	}

	[Fact]
	public void GetOldestVersionReadsTheOsEntry()
	{
		Host.Reset();
		// Same query form without a path: the android value is read, and a key absent from the
		// table returns null.
		var dict = new Dictionary<string, string> { ["oldest"] = "ios=1.1.0&android=1.2.0" };
		Assert.Equal("1.2.0", ConfigFileUtils.GetOldestVersion(dict, "oldest"));
		Assert.Null(ConfigFileUtils.GetOldestVersion(dict, "none"));
	}

	[Fact]
	public void IniFilesLoadAndSave()
	{
		// Loading a missing file leaves every value null and creates no file. Each setter writes
		// to disk straight away: a second instance loading the same path sees both values with no
		// explicit save.
		var path = Path.Combine(NewWorld(), "ver.txt");
		var ini = new LocalIniFile();
		ini.Load(path);
		Assert.Null(ini.GetDllVer());
		Assert.False(File.Exists(path));
		ini.SetDllVer("1.2");
		ini.SetFlistVer("base", "7");
		var again = new LocalIniFile();
		again.Load(path);
		Assert.Equal(("1.2", "7"), (again.GetDllVer(), again.GetFlistVer("base")));

		// Remote values are read from the server table under the key "[version]<path>/<os>".
		var config = new Dictionary<string, string> { ["[version]res/android"] = "dll=3&flist=5" };
		var remote = new RemoteIniFile();
		remote.Load("res", config);
		Assert.Equal(("3", "5"), (remote.GetDllVer(), remote.GetFlistVer()));
		Assert.Null(remote.GetValue("other"));
		// A path with no matching key logs the key it tried and keeps the values already loaded,
		// so dll stays 3.
		remote.Load("lost", config);
		Assert.Contains(Host.Logs, l => l.Contains("RemoteIniFile.Load failed! path:lost, key:[version]lost/android"));
		Assert.Equal("3", remote.GetDllVer());
	}

	/// <summary>
	/// One field of each kind the object helpers meet: int, bool, float, a leading-underscore
	/// field, a string, and an int named with a "snd" prefix.
	/// </summary>
	class Opts
	{
		public int count = 1;
		public bool on = true;
		public float rate = 0.5f;
		public int _hidden = 2;
		public string name = "a";
		public int snd_vol = 3;
	}

	[Fact]
	public void PlayerPrefsKeepTypedValuesAndObjects()
	{
		var path = Path.Combine(NewWorld(), "prefs.txt");
		MyPlayerPrefs.Load(path);
		MyPlayerPrefs.SetInt("n", 5);
		MyPlayerPrefs.SetLong("l", 1L << 40);
		MyPlayerPrefs.SetFloat("f", 1.5f);
		MyPlayerPrefs.SetBoolean("b", true);
		MyPlayerPrefs.SetString("s", "two\nlines");
		// Saved under "opts.<field>"; the asserts below show underscore-prefixed and string fields
		// are skipped.
		MyPlayerPrefs.SaveObject("opts", new Opts { count = 7, on = false, rate = 2f, _hidden = 9, name = "b" });
		MyPlayerPrefs.Save();

		// Reloading the saved file checks that each typed value survives, including a long past
		// int range (2^40) and a string containing a newline.
		MyPlayerPrefs.Load(path);
		Assert.Equal(5, MyPlayerPrefs.GetInt("n", 0));
		Assert.Equal(1L << 40, MyPlayerPrefs.GetLong("l", 0));
		Assert.Equal(1.5f, MyPlayerPrefs.GetFloat("f", 0));
		Assert.True(MyPlayerPrefs.GetBoolean("b", false));
		Assert.Equal("two\nlines", MyPlayerPrefs.GetString("s", null));
		Assert.Equal(42, MyPlayerPrefs.GetInt("none", 42));
		MyPlayerPrefs.Remove("l"); // a removal alone is saved
		MyPlayerPrefs.Save();
		MyPlayerPrefs.Load(path);
		Assert.Equal(7, MyPlayerPrefs.GetLong("l", 7));
		// A string stored under an int key does not parse, so GetInt returns the default.
		MyPlayerPrefs.SetString("n", "x");
		Assert.Equal(-1, MyPlayerPrefs.GetInt("n", -1));

		var back = new Opts();
		// LoadObject only overwrites fields that were saved: _hidden and name keep 2 and "a" from
		// the fresh Opts.
		MyPlayerPrefs.LoadObject("opts", back);
		Assert.Equal((7, false, 2f, 2, "a"), (back.count, back.on, back.rate, back._hidden, back.name));
		Assert.Null(MyPlayerPrefs.GetString("opts._hidden", null));
		Assert.Null(MyPlayerPrefs.GetString("opts.name", null));

		// With the "snd" prefix only fields starting with it are written, so p.snd_vol is stored
		// and p.count is not.
		MyPlayerPrefs.SaveObject("p", new Opts { count = 8, snd_vol = 6 }, "snd");
		Assert.Equal(6, MyPlayerPrefs.GetInt("p.snd_vol", 0));
		Assert.Null(MyPlayerPrefs.GetString("p.count", null));
	}

	[Fact]
	public void ConfigInitLoadSaveAndUrls()
	{
		// Config reads and writes through MyPlayerPrefs, so a fresh prefs file is loaded first.
		MyPlayerPrefs.Load(Path.Combine(NewWorld(), "prefs.txt"));
		var config = new GameObject("cfg").AddComponent<Config>();
		config.trace_ui = true;
		config.trace_obj_model = true;
		// Init turns game-state and net tracing on and ui and obj-model tracing off, whatever was
		// set before. It also copies preview_version from BuilderConfig.
		config.Init();
		Assert.Null(config._ly_name);
		Assert.True(config.trace_game_state && config.trace_net);
		Assert.False(config.trace_ui || config.trace_obj_model || config._use_local_res_url);
		Assert.Equal(BuilderConfig.preview_version, config.preview_version);

		config.tex_quality = 2;
		config.trace_ui = true;
		// SaveConfig persists tex_quality and trace_ui, and a second Config reads them back
		// through LoadConfig.
		config.SaveConfig();
		var other = new GameObject("cfg2").AddComponent<Config>();
		other.LoadConfig();
		Assert.Equal(2, other.tex_quality);
		Assert.True(other.trace_ui);

		// The URLs append fixed segments and the OS folder to res_url, which ends in a slash;
		// res_url is static, so it is cleared afterwards.
		Config.res_url = "http://r.game.example/";
		Assert.Equal("http://r.game.example/share_assetbundles/android/", Config.ShareAssetbundlesUrl);
		Assert.Equal("http://r.game.example/p/android/", Config.PrivateAssetbundlesUrl("p"));
		Assert.Equal("http://r.game.example/config.txt", Config.ServerVersionConfigUrl);
		Config.res_url = null;
	}
}
