/// <summary>
/// What the game asks of the platform SDK; the platform's answers come back through the
/// ISdkCallBack given to SetModelCallback.
/// </summary>
public interface ISdk
{
	void Init();
	void SetModelCallback(ISdkCallBack sdkcontrol);
	void Login();
	void ReLogin();
	void InitServerId(string id);
	void Quit(string title, string canceltext, string suretext);
	int GetBattery();
	NetType GetNetType();
	byte[] getBytes(string path);
	void CallSDKFunc(string funcname, params object[] args);
	int CallSDKFuncInt(string funcname, params object[] args);
	string CallSDKFuncString(string funcname, params object[] args);
	bool CallSDKFuncBool(string funcname, params object[] args);
}
