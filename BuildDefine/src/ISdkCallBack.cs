/// <summary>
/// The game's side of the platform SDK: DefaultSdk.SetModelCallback hands it in, and the SDK passes each
/// platform answer on to it.
/// </summary>
public interface ISdkCallBack
{
	void GetSkuDetailSuc(string param);
	void OnDialogResult(string context, int btnIdx);
	void LoginSuccess(string a, string b, string c);
	void InheritLoginSuccess(string a, string b, string c);
	void FBLoginSuccess(string a, string b, string c);
	void GoogleLoginSuccess(string a, string b, string c);
	void getFacebookInfo(string param);
	void getsubmitGoogleCallback(string param);
	void AddFacebookFriendOk(string param);
	void LoginOut(string param);
	void getPromotionsBack(string a, string b, string c);
	void consumPromotionsOK(string a, string b, string c);
}
