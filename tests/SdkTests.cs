/*
 * Checks DefaultSdk, which passes calls to the Android activity and turns the platform's
 * SendMessage answers into ISdkCallBack calls. Launch resets the host, gives it a new persistent
 * data folder and adds DefaultSdk to an object named App, where the answers are sent. The activity
 * calls are read back from the host log, and environment variables set through WithSetting choose
 * what the activity reports. Answers that arrive before SetModelCallback reach no callback.
 */
namespace Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// DefaultSdk against the stand-in Android activity; the platform answers by SendMessage to the
// SDK's object, "App".
public class SdkTests
{
	class Callback : ISdkCallBack
	{
		/// <summary>
		/// Records each callback and its arguments as one string, in arrival order.
		/// </summary>
		public readonly List<string> got = new List<string>();
		public void GetSkuDetailSuc(string param) => got.Add("GetSkuDetailSuc " + param);
		public void OnDialogResult(string context, int btnIdx) => got.Add("OnDialogResult " + context + " " + btnIdx);
		public void LoginSuccess(string a, string b, string c) => got.Add($"LoginSuccess {a} {b} {c}");
		public void InheritLoginSuccess(string a, string b, string c) => got.Add($"InheritLoginSuccess {a} {b} {c}");
		public void FBLoginSuccess(string a, string b, string c) => got.Add($"FBLoginSuccess {a} {b} {c}");
		public void GoogleLoginSuccess(string a, string b, string c) => got.Add($"GoogleLoginSuccess {a} {b} {c}");
		public void getFacebookInfo(string param) => got.Add("getFacebookInfo " + param);
		public void getsubmitGoogleCallback(string param) => got.Add("getsubmitGoogleCallback " + param);
		public void AddFacebookFriendOk(string param) => got.Add("AddFacebookFriendOk " + param);
		public void LoginOut(string param) => got.Add("LoginOut " + param);
		public void getPromotionsBack(string a, string b, string c) => got.Add($"getPromotionsBack {a} {b} {c}");
		public void consumPromotionsOK(string a, string b, string c) => got.Add($"consumPromotionsOK {a} {b} {c}");
	}

	/// <summary>What App does at launch: DefaultSdk on the startup object, then Init.</summary>
	static DefaultSdk Launch()
	{
		Host.Reset();
		Host.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		var sdk = new GameObject("App").AddComponent<DefaultSdk>();
		sdk.Init();
		return sdk;
	}

	static string[] AndroidCalls()
	{
		// From each log line containing "android: ", keeps the text after those nine characters,
		// in log order.
		return Host.Logs.Where(l => l.Contains("android: ")).Select(l => l.Substring(l.IndexOf("android: ") + 9)).ToArray();
	}

	static void WithSetting(string name, string value, Action action)
	{
		// The old value, null if the variable was unset, is restored in finally even when the
		// action's assert throws, so a setting never carries into another test.
		string old = Environment.GetEnvironmentVariable(name);
		Environment.SetEnvironmentVariable(name, value);
		try
		{
			action();
		}
		finally
		{
			Environment.SetEnvironmentVariable(name, old);
		}
	}

	[Fact]
	public void CallsGoThroughTheActivityAndTheLoginAnswerReachesTheCallback()
	{
		var sdk = Launch();
		var callback = new Callback();
		sdk.SetModelCallback(callback);
		sdk.Login();
		sdk.ReLogin();
		sdk.InitServerId("7");
		sdk.Quit("Quit?", "No", "Yes");
		var file = Path.Combine(Host.persistentDataPath, "data.bin");
		// The file is written after the calls; getBytes reads it back below.
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });

		// Login and ReLogin each bring back one LoginSuccess answer carrying token, 10001 and
		// sign.
		Assert.Equal(new[] { "LoginSuccess token 10001 sign", "LoginSuccess token 10001 sign" }, callback.got);
		Assert.Equal(new byte[] { 1, 2, 3 }, sdk.getBytes(file));
		Assert.Equal(100, sdk.GetBattery());
		Assert.Equal(NetType.Wifi, sdk.GetNetType());
		// Init logs setBugglyData with the device id, then initSDk. After that, each call appears
		// once, in the order it was made.
		Assert.Equal(new[] { "setBugglyData(deviceUniqueIdentifier, " + SystemInfo.deviceUniqueIdentifier + ")", "initSDk()",
			"Login()", "Relogin()", "SetKunlunServerId(7)", "Quit(Quit?, No, Yes)", "getBytes(" + file + ")", "GetBattery()", "GetNetType()" }, AndroidCalls());
	}

	[Theory]
	[InlineData("sTwoG", NetType.TwoG)]
	[InlineData("lThreeG", NetType.ThreeG)]
	[InlineData("Wifi", NetType.None)]
	public void NetTypeNamesMatchExactly(string reported, NetType expected)
	{
		var sdk = Launch();
		// Each reported name maps to one NetType: sTwoG to TwoG, lThreeG to ThreeG, and Wifi
		// through this setting to None.
		WithSetting("ANDROID_NET_TYPE", reported, () => Assert.Equal(expected, sdk.GetNetType()));
	}

	[Fact]
	public void EachPlatformMessageReachesTheCallbackOnceItIsSet()
	{
		var sdk = Launch();
		var go = GameObject.Find("App");
		// Sent before any callback is set, "dropped" reaches nothing and is not recorded.
		go.SendMessage("LoginOut", "dropped");
		var callback = new Callback();
		sdk.SetModelCallback(callback);
		foreach (var (message, value) in new[] { ("InheritLoginSuccess", "a,b,c"), ("FacebookLoginSuccess", "a,b,c"),
			("GoogleLoginSuccess", "a,b,c"), ("GetInheritPwdOK", "pwd"), ("GetUsercodeOK", "code.png"), ("GetSkuDetailSuc", "sku"),
			("getFacebookInfo", "fb"), ("getsubmitGoogleCallback", "g"), ("AddFacebookFriendOk", "f"), ("LoginOut", "out"),
			("getPromotionsBack", "p|q|r"), ("consumPromotionsOK", "p|q|r") })
		{
			// Comma answers arrive with their first two parts swapped, so a,b,c becomes b a c.
			// Pipe answers are split in order. The pwd and user code answers become OnDialogResult
			// calls with DefaultSdk's index for each.
			go.SendMessage(message, value);
		}

		Assert.Equal(new[] { "InheritLoginSuccess b a c", "FBLoginSuccess b a c", "GoogleLoginSuccess b a c",
			"OnDialogResult pwd " + DefaultSdk.GetInheritPwdOK_index, "OnDialogResult code.png " + DefaultSdk.GetUsercodeOK_index,
			"GetSkuDetailSuc sku", "getFacebookInfo fb", "getsubmitGoogleCallback g", "AddFacebookFriendOk f", "LoginOut out",
			"getPromotionsBack p q r", "consumPromotionsOK p q r" }, callback.got);
	}

	[Fact]
	public void DialogResultsQuitOpenPagesStoreGdprOrReachTheCallback()
	{
		// The static URLs and GDPR flags are set once, before the loop. Each pass relaunches the
		// SDK.
		DefaultSdk.DownloadAppUrl = "http://download";
		DefaultSdk.FacebookUrl = "http://facebook";
		DefaultSdk.GDPR_Url = "http://gdpr";
		DefaultSdk.isGdprDialogOkClicked = DefaultSdk.isGdprDialogCancelClicked = false;
		// answer -> (page opened, quit asked)
		foreach (var (answer, url, quit) in new[] { ("download_app|1", "http://download", true), ("download_app|2", null, true),
			("open_facebook|1", "http://facebook", false), ("open_facebook|2", null, true), ("open_gdpr|1", "http://gdpr", false) })
		{
			Launch();
			// Each answer is a context and a button. Button 1 opens the page. download_app asks to
			// quit on either button, open_facebook only on button 2.
			GameObject.Find("App").SendMessage("OnDialogResult", answer);
			Assert.Equal(url == null ? new string[0] : new[] { url }, Host.OpenedURLs);
			Assert.Equal(quit, Host.QuitRequested);
		}
		// After open_gdpr|1, only the cancel flag is set and no GDPR preference is saved.
		Assert.True(DefaultSdk.isGdprDialogCancelClicked);
		Assert.False(DefaultSdk.isGdprDialogOkClicked);
		Assert.Equal("", PlayerPrefs.GetString("GDPR"));

		var sdk = Launch();
		var callback = new Callback();
		sdk.SetModelCallback(callback);
		// open_gdpr|2 saves "true" under GDPR and sets the ok flag without calling the callback.
		// An unknown context such as rate_us is passed on with its button number.
		GameObject.Find("App").SendMessage("OnDialogResult", "open_gdpr|2");
		GameObject.Find("App").SendMessage("OnDialogResult", "rate_us|2");
		Assert.Equal("true", PlayerPrefs.GetString("GDPR"));
		Assert.True(DefaultSdk.isGdprDialogOkClicked);
		Assert.Equal(new[] { "OnDialogResult rate_us 2" }, callback.got);
	}

	[Fact]
	public void ACallTheActivityLacksIsLoggedAndGivesTheDefault()
	{
		var sdk = Launch();
		// A call the activity has returns its value, here the battery level of 37 set through the
		// environment.
		WithSetting("ANDROID_BATTERY", "37", () => Assert.Equal(37, sdk.CallSDKFuncInt("GetBattery")));
		sdk.CallSDKFunc("ShowFAQs");
		// Calls the activity lacks log a NoSuchMethodError and return 0, an empty string or false.
		Assert.Equal(0, sdk.CallSDKFuncInt("GetIndulgeTime"));
		Assert.Equal("", sdk.CallSDKFuncString("GetKunlunLocation", "x"));
		Assert.False(sdk.CallSDKFuncBool("IsRecording"));

		// Each name is taken after "funcname:", skipping those nine characters, up to the next
		// space. There is one name per missing call, in call order.
		Assert.Equal(new[] { "ShowFAQs", "GetIndulgeTime", "GetKunlunLocation", "IsRecording" },
			Host.Logs.Where(l => l.Contains("exception:") && l.Contains("NoSuchMethodError")).Select(l => l.Substring(l.IndexOf("funcname:") + 9).Split(' ')[0]));
	}
}
