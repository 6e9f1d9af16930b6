/*
 * Login adapter for the iOS SDK. OnAwake subscribes to the login and account-switch events and
 * initializes the SDK manager; OnDestroy unsubscribes. Logout clears local session data before
 * asking the SDK to log out, while SwitchAccount only asks the SDK, and the later switch event
 * clears the session. OnLoginEvent builds an "ios" payload whose fields depend on the server
 * setting's Operator code and posts it to the login URL as request 20001.
 */
using System.Collections.Generic;
public class LoginSDK_iOS : LoginSDKBase {

	public override void OnAwake()
	{
		Vellatro.VellatroCallback_iOS.OnLoginEvent += OnLoginEvent;
		Vellatro.VellatroCallback_iOS.OnSwitchAccoutEvent += OnSwitchAccoutEvent;
		VellatroManager_iOS.instance.Init();
	}
	
	public override void OnDestroy()
	{
		Vellatro.VellatroCallback_iOS.OnLoginEvent -= OnLoginEvent;
		Vellatro.VellatroCallback_iOS.OnSwitchAccoutEvent -= OnSwitchAccoutEvent;
	}
	
	public override void Login()
	{
		VellatroManager_iOS.instance.Login();
	}

    public override void SwitchAccount()
    {
        VellatroManager_iOS.instance.Logout();
    }

	public override void Logout()
	{
		FirstInitData.instance.Logout();
		VellatroManager_iOS.instance.Logout();
	}
	
	private void OnLoginEvent(Vellatro.VellatroLoginData_iOS data)
	{
		
		Debuger.Log("--------------------------OnLoginEvent------------------- : "+ data.sessionId);
		// The Operator checks are separate ifs, but Operator holds one value, so at most one
		// request goes out, and any other code sends none. Operator 3 uses the SDK uid as openId
		// and the session id as ticket.
		if(AssetBundleLoadMgr.instance.serverSetting.Operator == "3"){
			Dictionary<string,object> outerBoxInfo = new Dictionary<string, object> ();
			Dictionary<string,object> iosboxInfo = new Dictionary<string, object> ();
			string sdkId = data.uid;
            FirstInitData.instance.sdkUid = sdkId;
			string deviceName = FirstInitData.instance.deviceNameIOS;
			iosboxInfo.Add ("openId", sdkId);
			iosboxInfo.Add ("ticket", data.sessionId);
			iosboxInfo.Add ("channelId", AssetBundleLoadMgr.instance.serverSetting.ios_ChannelId);
			iosboxInfo.Add ("deviceName", deviceName);
			outerBoxInfo.Add ("ios", iosboxInfo);
            HttpRequestControl.instance.SendRequestByUrl("20001", outerBoxInfo, true, AssetBundleLoadMgr.instance.serverSetting.GetLoginUrl());
		}
		// Operator 5 sends the session id itself as openId and adds no ticket field.
		if(AssetBundleLoadMgr.instance.serverSetting.Operator == "5"){
			Dictionary<string,object> outerBoxInfo = new Dictionary<string, object> ();
			Dictionary<string,object> iosboxInfo = new Dictionary<string, object> ();
			//如果返回UID无值,sdkId则为SessionID
			string sdkId = data.sessionId;
            FirstInitData.instance.sdkUid = sdkId;
			string deviceName = FirstInitData.instance.deviceNameIOS;
			iosboxInfo.Add ("openId", sdkId);
			iosboxInfo.Add ("channelId", AssetBundleLoadMgr.instance.serverSetting.ios_ChannelId);
			iosboxInfo.Add ("deviceName", deviceName);
			outerBoxInfo.Add ("ios", iosboxInfo);
            HttpRequestControl.instance.SendRequestByUrl("20001", outerBoxInfo, true, AssetBundleLoadMgr.instance.serverSetting.GetLoginUrl());
		}

		// Operators 4 and 6 build the same payload as Operator 3.
		if(AssetBundleLoadMgr.instance.serverSetting.Operator == "4" || AssetBundleLoadMgr.instance.serverSetting.Operator == "6"){
			Dictionary<string,object> outerBoxInfo = new Dictionary<string, object> ();
			Dictionary<string,object> iosboxInfo = new Dictionary<string, object> ();
			string sdkId = data.uid;
            FirstInitData.instance.sdkUid = sdkId;
			string deviceName = FirstInitData.instance.deviceNameIOS;
			iosboxInfo.Add ("openId", sdkId);
			iosboxInfo.Add ("ticket", data.sessionId);
			iosboxInfo.Add ("channelId",AssetBundleLoadMgr.instance.serverSetting.ios_ChannelId);
			iosboxInfo.Add ("deviceName", deviceName);
			outerBoxInfo.Add ("ios", iosboxInfo);
            HttpRequestControl.instance.SendRequestByUrl("20001", outerBoxInfo, true, AssetBundleLoadMgr.instance.serverSetting.GetLoginUrl());
		}

		// Operator 7 adds the appkey from server settings to the Operator 3 fields.
		if(AssetBundleLoadMgr.instance.serverSetting.Operator == "7"){
			Dictionary<string,object> outerBoxInfo = new Dictionary<string, object> ();
			Dictionary<string,object> iosboxInfo = new Dictionary<string, object> ();
			string sdkId = data.uid;
            FirstInitData.instance.sdkUid = sdkId;
			string deviceName = FirstInitData.instance.deviceNameIOS;
			iosboxInfo.Add ("openId", sdkId);
			iosboxInfo.Add ("ticket", data.sessionId);
			iosboxInfo.Add ("channelId",AssetBundleLoadMgr.instance.serverSetting.ios_ChannelId);
			iosboxInfo.Add ("appkey", AssetBundleLoadMgr.instance.serverSetting.Pkey);
			iosboxInfo.Add ("deviceName", deviceName);
			outerBoxInfo.Add ("ios", iosboxInfo);
            HttpRequestControl.instance.SendRequestByUrl("20001", outerBoxInfo, true, AssetBundleLoadMgr.instance.serverSetting.GetLoginUrl());
		}
	}
	
	/// <summary>
	/// Calls FirstInitData.Logout directly rather than going through the factory.
	/// </summary>
	private void OnSwitchAccoutEvent()
	{
		Debuger.Log("***************OnSwitchAccoutEvent");
		FirstInitData.instance.Logout ();
	}
}
