/*
 * Login adapter that connects the SDK's static callback events to the game. OnAwake subscribes and
 * OnDestroy unsubscribes, and Login and Logout forward to the SDK manager singleton.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Vellatro;


public class LoginSDK_Vellatro : LoginSDKBase {

    public override void OnAwake()
    {
		VellatroCallback.LoginEvent += OnLogin;
        VellatroCallback.LogoutEvent += OnLogout;
		VellatroCallback.SwichAccountEvent += OnSwichAccount;
    }

    public override void OnDestroy()
    {
        VellatroCallback.LoginEvent -= OnLogin;
        VellatroCallback.LogoutEvent -= OnLogout;
        VellatroCallback.SwichAccountEvent -= OnSwichAccount;
    }

	public override void Login()
	{
        VellatroManager.instance.Login();
	}

	public override void Logout()
	{
		VellatroManager.instance.Logout ();
	}

    /// <summary>
    /// Reads id, name and data from the JSON in data.extra and stores the id and name on
    /// FirstInitData. It then posts the id, the verification data and the device identifier to the
    /// login URL as request 20001. A missing key throws before anything is sent.
    /// </summary>
    private void OnLogin(CallbackLoginData data)
    {
		Debug.Log("unity3d OnLogin(CallbackLoginData data) data.status=" + data.status);
		string jsonStr = data.extra;
		Debug.Log("unity3d OnLogin(CallbackLoginData data)  data.extra=" + data.extra);
		Dictionary<string, object> outerBoxInfo = Json.Deserialize(jsonStr) as Dictionary<string, object>;
		string sdkId = outerBoxInfo["id"].ToString();
        FirstInitData.instance.sdkUid = sdkId;
		string sdkName = outerBoxInfo["name"].ToString();
        FirstInitData.instance.sdkName = sdkName;
		string sdkVerifyData = outerBoxInfo["data"].ToString();
        string deviceName = SystemInfo.deviceUniqueIdentifier;
		Dictionary<string,object> sdkMsg = new Dictionary<string, object>();
		sdkMsg.Add("id" , sdkId);
		sdkMsg.Add("verifyData",sdkVerifyData);
		sdkMsg.Add ("deviceName", deviceName);

        HttpRequestControl.instance.SendRequestByUrl("20001", sdkMsg, true, AssetBundleLoadMgr.instance.serverSetting.GetLoginUrl());
    }

    /// <summary>
    /// Logout and account switch both end the local session through the factory.
    /// </summary>
    private void OnLogout(CallbackNormalData data)
    {
    	Debug.Log("unity3d OnLogout(CallbackNormalData data)");
    	factory.OnLogoutSuccess();
    }
    
    private void OnSwichAccount(CallbackNormalData data)
    {
    	Debug.Log("unity3d OnSwichAccount(CallbackNormalData data)");
    	factory.OnLogoutSuccess();
    }
}
