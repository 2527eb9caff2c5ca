/*
 * Connects the game to a native Android SDK through the current Unity player activity. Outgoing
 * requests call Java methods by name on that activity, which Init obtains, so Init must run before
 * any other outgoing call. Results come back as single-string calls to the public handlers here:
 * each splits the payload and forwards it to the ISdkCallBack registered with SetModelCallback,
 * and results arriving before registration are only logged. The class also declares P/Invoke entry
 * points into native code linked into the iOS player.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class DefaultSdk : MonoBehaviour , ISdk {
	/// <summary>
	/// These values go through the same btn_idx parameter as real dialog button indices, so the
	/// receiver can tell an inherit-password or user-code result apart only by these numbers.
	/// </summary>
	public const int GetInheritPwdOK_index = 10;
	public const int GetUsercodeOK_index = 11;
	
	/// <summary>
	/// Stays null until SetModelCallback runs. Every handler checks it, so a result that arrives
	/// earlier is logged and then dropped.
	/// </summary>
	private ISdkCallBack m_sdkcontrol = null;
	/// <summary>
	/// Null until Init. Outgoing calls made before Init throw, except in the CallSDKFunc variants,
	/// which catch the exception and log it.
	/// </summary>
	private AndroidJavaObject m_activity = null;

	/// <summary>
	/// These targets are public and static so they can be assigned from outside before the matching
	/// dialog is shown. OnDialogResult only reads them.
	/// </summary>
	public static string DownloadAppUrl = null;
	public static string FacebookUrl = null;
	public static string GDPR_Url = null;

	/// <summary>
	/// Only OnDialogResult sets these, in the "open_gdpr" branch, and nothing here clears them
	/// again.
	/// </summary>
	public static bool isGdprDialogOkClicked = false;
	public static bool isGdprDialogCancelClicked = false;

	#region 
	/// <summary>
	/// "__Internal" binds to symbols linked statically into the iOS player, so each signature must
	/// match its native function exactly.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void IOSInitSDk();

	[DllImport ("__Internal")]
	public static extern void IOSLogin();

	[DllImport ("__Internal")]
	public static extern void IOSLogout();

	[DllImport ("__Internal")]
	public static extern void IOSInitServerID(string id);

	[DllImport ("__Internal")]
	public static extern void IOSPayByAppstore (string productid, string orderid, int count, int price);

	[DllImport ("__Internal")]
	public static extern void IOSSetKunlunLang(string lang);

	[DllImport ("__Internal")]
	public static extern void IOSSetKunlunLocation(string location);

	[DllImport ("__Internal")]
	public static extern string IOSGetSysteLocation ();

	[DllImport ("__Internal")]
	public static extern string IOSGetKunlunLocation ();

	[DllImport ("__Internal")]
	public static extern string IOSGetSysteLang ();

	[DllImport ("__Internal")]
	public static extern void IOSShowDialog(string title, string message, string btn1, string btn2, string btn3, string mark);

	[DllImport ("__Internal")]
	public static extern void IOSPasteString(string text);

	[DllImport ("__Internal")]
	public static extern int getBattery();

	[DllImport ("__Internal")]
	public static extern bool IOSPrepare();

	[DllImport ("__Internal")]
	public static extern bool IOSPlay(string fullpath);

	[DllImport ("__Internal")]
	public static extern bool IOSRecorderStart(string fullpath, string alertwords, string agree);

	[DllImport("__Internal")]
	public static extern bool IOSRecorderStop();

	[DllImport ("__Internal")]
	public static extern bool IOSRecorderCancel();

	[DllImport ("__Internal")]
	public static extern bool IOSResetAudioDevice();

	[DllImport ("__Internal")]
	public static extern int IOSGetAudioStatus();

	[DllImport ("__Internal")]
	public static extern int IOSGetVolumeLevel();

	[DllImport ("__Internal")]
	public static extern string IOSGetIDFAString();

	[DllImport ("__Internal")]
	public static extern void IOSShowUserCenter();
	
	[DllImport ("__Internal")]
	public static extern void IOSSubmitRoleData(string data);

	[DllImport ("__Internal")]
	public static extern void IOSShowFacebookFloat(string roleid);

	[DllImport ("__Internal")]
	public static extern void IOSHideFacebookFloat();

	[DllImport ("__Internal")]
	public static extern void IOSFacebookShare(string name , string caption , string description , string link , string pic_link);

	[DllImport ("__Internal")]
	public static extern void IOSFacebookInvite(string mesage);

	[DllImport ("__Internal")]
	public static extern void IOSGetMyfacebookInfo();

	[DllImport ("__Internal")]
	public static extern void IOSFacebookLogout();
	
	[DllImport ("__Internal")]
	public static extern void IOSFacebookLogin();

	[DllImport ("__Internal")]
	public static extern void IOSShowWeburl(string url);

	[DllImport ("__Internal")]
	public static extern void IOSShowFAQs();

	[DllImport ("__Internal")]
	public static extern void IOSShowNewFAQs();

	[DllImport ("__Internal")]
	public static extern void IOSShowNaverCafe();
	
	[DllImport ("__Internal")]
	public static extern void IOSPurchaseByPlatform(string orderid);

	[DllImport ("__Internal")]
	public static extern void IOSThirdCallback(string amount);

	[DllImport ("__Internal")]
	public static extern void IOSSendUserinfoToAppsflyer(string data);
	
	[DllImport ("__Internal")]
	public static extern void IOSAutoLogin();
	
	[DllImport ("__Internal")]
	public static extern void IOSGetUserCode();
	
	[DllImport ("__Internal")]
	public static extern void IOSGetInheritPwd(string code);
	
	[DllImport ("__Internal")]
	public static extern void IOSSetInheritByPwd(string code,string password);

	[DllImport ("__Internal")]
	public static extern void IOSSetInheritByPwdOnly(string code);

	[DllImport ("__Internal")]
	public static extern void IOSAppsflyerTrackFP();
	
	[DllImport ("__Internal")]
	public static extern void IOSAppsflyerTrackClick();
	
	[DllImport ("__Internal")]
	public static extern int IOSGetIndulgeTime();
	
	[DllImport ("__Internal")]
	public static extern int IOSQuit();
	
	[DllImport ("__Internal")]
	public static extern void IOSCall(string opcode,string param1,string param2,string param3,string param4);
	#endregion

	#region 

	/// <summary>
	/// Reads the static currentActivity field of UnityPlayer, passes the device identifier to the
	/// native setBugglyData, then starts native initialization. In IsWorld builds that last step is
	/// skipped, and initSDK stays public so it can be called separately.
	/// </summary>
	public void Init ()
	{
		Log.LogInfo ("DefaultSdk.Init");

		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		if (jc != null) {
			m_activity = jc.GetStatic <AndroidJavaObject> ("currentActivity");
		}

		// Uses the activity at once, so Init needs a running Android player.
		m_activity.Call ("setBugglyData", "deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
		if(!BuilderConfig.IsWorld){
			initSDK();
		}
		
	}

	public void initSDK(){
		// AndroidJavaObject.Call looks up the Java method by its exact name, so the spelling
		// "initSDk" must match the native side.
		m_activity.Call("initSDk");
	}

	// google
	public void GetSkuDetailSuc(string param){
		Log.LogInfo("GetSkuDetailSuc:{0}",param);
		if (m_sdkcontrol  != null){
			m_sdkcontrol.GetSkuDetailSuc(param);
		}
	}
	
	/// <summary>
	/// The password travels as the context string and the fixed index marks what kind of result it
	/// is.
	/// </summary>
	public void GetInheritPwdOK(string password){
		Log.LogInfo("GetInheritPwdOK");
		if (m_sdkcontrol  != null){
			m_sdkcontrol.OnDialogResult(password, GetInheritPwdOK_index);
		}
	}

	public void GetUsercodeOK(string picname){
		Log.LogInfo("GetUsercodeOK:{0}",picname);
		if (m_sdkcontrol  != null){
			m_sdkcontrol.OnDialogResult(picname,GetUsercodeOK_index);
		}
	}

	/// <summary>
	/// The payload is comma-separated and needs at least three fields; fewer throws
	/// IndexOutOfRangeException. The first two fields change places when forwarded. For example,
	/// "a,b,c" becomes LoginSuccess("b","a","c"). Because the split is on commas, a field can never
	/// contain a comma.
	/// </summary>
	public void LoginSuccess(string param){
		string[] loginInfo = param.Split (',');
		Log.LogInfo ("login sucess :{0}  {1}",loginInfo[0], loginInfo[1], loginInfo[2]);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.LoginSuccess(loginInfo[1],loginInfo[0],loginInfo[2]);
		}
	}

	/// <summary>
	/// Uses the same three-field layout and field swap as LoginSuccess.
	/// </summary>
	public void InheritLoginSuccess(string param){
		string[] loginInfo = param.Split (',');
		Log.LogInfo ("InheritLoginSuccess:{0}  {1}",loginInfo[0], loginInfo[1]);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.InheritLoginSuccess(loginInfo[1],loginInfo[0],loginInfo[2]);
		}
	}

	/// <summary>
	/// Uses the same three-field layout and swap as LoginSuccess, forwarded to FBLoginSuccess.
	/// </summary>
	public void FacebookLoginSuccess(string param){
		string[] loginInfo = param.Split (',');
		Log.LogInfo ("FacebookLoginSuccess :{0}  {1}",loginInfo[0], loginInfo[1], loginInfo[2]);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.FBLoginSuccess(loginInfo[1],loginInfo[0],loginInfo[2]);
		}
	}

	/// <summary>
	/// Uses the same three-field layout and swap, forwarded to GoogleLoginSuccess.
	/// </summary>
	public void GoogleLoginSuccess(string param){
		string[] loginInfo = param.Split (',');
		Log.LogInfo ("GoogleLoginSuccess :{0}  {1}",loginInfo[0], loginInfo[1], loginInfo[2]);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.GoogleLoginSuccess(loginInfo[1],loginInfo[0],loginInfo[2]);
		}
	}

	public void getFacebookInfo(string param){
		Log.LogInfo ("getFacebookInfo:"+param);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.getFacebookInfo(param);
		}
	}

	public void getsubmitGoogleCallback(string param){
		Log.LogInfo ("getsubmitGoogleCallback:"+param);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.getsubmitGoogleCallback(param);
		}
	}

	public void AddFacebookFriendOk(string param){
		Log.LogInfo ("AddFacebookFriendOk:"+param);
		if (m_sdkcontrol != null) {
			m_sdkcontrol.AddFacebookFriendOk(param);
		}
	}



	/// <summary>
	/// The payload is "context|index", for example "open_facebook|1". If the index is not numeric,
	/// Convert.ToInt32 throws. The three known contexts are handled here and never forwarded; any
	/// other context goes to the callback.
	/// </summary>
	public void OnDialogResult(string param){
		string[] parr = param.Split ('|');
		string context = parr[0];
		int btn_idx = Convert.ToInt32(parr[1]);
		Log.LogInfo ("OnDialogResult, context:{0}, btn_idx:{1}", context, btn_idx);
		if (context == "download_app") {
			// Both branches quit the app. Button 1 opens DownloadAppUrl first.
			if (btn_idx == 1){
				Application.OpenURL(DownloadAppUrl);
				Application.Quit();
			}else{
				Application.Quit();
			}
		} else if (context == "open_facebook") {
			// Button 1 opens FacebookUrl and keeps the app running. Any other index quits.
			if (btn_idx == 1){
				Application.OpenURL(FacebookUrl);
			}else{
				Application.Quit();
			}
		} else if (context == "open_gdpr") {
			// Button 1 opens GDPR_Url and sets the Cancel flag. Any other index saves
			// "GDPR"="true" in PlayerPrefs and sets the Ok flag.
			if (btn_idx == 1) {
				Application.OpenURL(GDPR_Url);
				isGdprDialogCancelClicked = true;
			} else {
				PlayerPrefs.SetString("GDPR", "true");
				isGdprDialogOkClicked = true;
			}

		} else {
			if (m_sdkcontrol != null){
				m_sdkcontrol.OnDialogResult(context,btn_idx);
			}
		}
	}

	public void LoginOut(string loginoutStr){
		if (m_sdkcontrol != null){
			m_sdkcontrol.LoginOut(loginoutStr);
		}
	}
	/// <summary>
	/// The payload is pipe-separated with at least three fields, which are forwarded in order.
	/// </summary>
	public void getPromotionsBack(string promotionstring){
		string[] promotionInfo = promotionstring.Split ('|');
		if (m_sdkcontrol != null) {
			m_sdkcontrol.getPromotionsBack(promotionInfo[0],promotionInfo[1],promotionInfo[2]);
		}
	}
	
	/// <summary>
	/// Same layout as getPromotionsBack.
	/// </summary>
	public void consumPromotionsOK(string promotionstring){
		string[] promotionInfo = promotionstring.Split ('|');
		if (m_sdkcontrol != null) {
			m_sdkcontrol.consumPromotionsOK(promotionInfo[0],promotionInfo[1],promotionInfo[2]);
		}
	}
	#endregion

	#region
	/// <summary>
	/// Replaces any earlier receiver. Passing null turns forwarding off again.
	/// </summary>
	public void SetModelCallback(ISdkCallBack sdkcontrol){
		m_sdkcontrol = sdkcontrol;

	}

	public void Login(){
		m_activity.Call ("Login");
	}

	public void ReLogin(){
		m_activity.Call("Relogin");
	}

	public void InitServerId(string id){
		m_activity.Call("SetKunlunServerId", id);
	}

	public void Quit(string title,string canceltext,string suretext){
		m_activity.Call("Quit",title,canceltext,suretext);
	}

	/// <summary>
	/// Always true, whatever the device or state.
	/// </summary>
	public bool IsSupported{
		get{
			return true;
		}
	}
	
	public int GetBattery(){
		return m_activity.Call<int>("GetBattery");
	}
	
	/// <summary>
	/// "wifi" maps to Wifi, "sTwoG" or "TwoG" to TwoG, and "sThreeG" or "lThreeG" to ThreeG. Any
	/// other string, including null, maps to None.
	/// </summary>
	public NetType GetNetType(){
		string netType = m_activity.Call<string>("GetNetType");
		if (netType == "wifi"){
			return NetType.Wifi;
		}else if(netType == "sTwoG" || netType == "TwoG"){
			return NetType.TwoG;
		}else if(netType == "sThreeG" || netType == "lThreeG"){
			return NetType.ThreeG;
		}
		return NetType.None;
	}
	
	public byte[] getBytes(string path){
		return m_activity.Call<byte[]>("getBytes",path);
	}
	
	/// <summary>
	/// Calls any Java method by name with the given arguments. Errors such as a missing method or a
	/// null activity are logged and not rethrown, so the caller never sees them.
	/// </summary>
	public void CallSDKFunc(string funcname,params object[] args){
		try {
			m_activity.Call(funcname,args);
		} catch (System.Exception e) {
			Log.LogError("funcname:{0} exception:{1} ", funcname,e.ToString());
		}
	}
	
	/// <summary>
	/// Returns 0 on failure, which looks the same as a real 0 result.
	/// </summary>
	public int CallSDKFuncInt(string funcname,params object[] args){
		try {
			return m_activity.Call<int>(funcname, args);
		} catch (System.Exception e) {
			Log.LogError("funcname:{0} exception:{1} ", funcname,e.ToString());
			return 0;
		}
	}
	
	/// <summary>
	/// Returns string.Empty on failure.
	/// </summary>
	public string CallSDKFuncString(string funcname,params object[] args){
		try {
			return m_activity.Call<string>(funcname, args);
		} catch (System.Exception e) {
			Log.LogError("funcname:{0} exception:{1} ", funcname,e.ToString());
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Returns false on failure, which cannot be told apart from a real false.
	/// </summary>
	public bool CallSDKFuncBool(string funcname,params object[] args){
		try {
			return m_activity.Call<bool>(funcname, args);
		} catch (System.Exception e) {
			Log.LogError("funcname:{0} exception:{1} ", funcname,e.ToString());
			return false;
		}
	}
	#endregion
}
