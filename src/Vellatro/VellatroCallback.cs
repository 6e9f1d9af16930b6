/*
 * Receives string JSON payloads in listener methods, parses them with MiniJSON, and acts on them
 * depending on MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator. Init payloads
 * become CallbackNormalData passed to the static InitEvent, and pay payloads become
 * CallbackIAPData with status 1 passed to IAPEvent. Successful logins are not raised as events
 * here. Instead they are repackaged into a request dictionary under the key "android" and sent as
 * request "20001" to serverSetting.GetLoginUrl(). Logout and cancel paths set
 * FirstInitData.androidExitLogin and then call FirstInitData.Logout(), so the static events and
 * these singletons are the state shared with the rest of the program.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Vellatro
{
    /// <summary>
    /// The result codes below are distinct across all operations, numbered 1 to 27, so one int
    /// identifies both the operation and its outcome.
    /// </summary>
    public class VellatroCallback : MonoBehaviour
    {
        #region 可调用的回调值

        #region 初始化回调值

        //初始化正常
        public const int WX_Initialize_FLAG_NORMAL = 1;

        //初始化异常
        public const int WX_Initialize_FLAG_ERROR = 2;

        //超时强制关闭
        public const int WX_Initialize_FLAG_FORCE_CLOSE = 3;

        //未调用Init方法
        public const int WX_Initialize_NO_INIT = 4;

        #endregion


        #region 登陆回调值

        //取消登陆
        public const int WX_Login_USER_CANCEL = 5;

        //注销归来
        public const int WX_Login_USER_LOGOUT = 6;

        //登陆成功
        public const int WX_Login_USER_SUCCESS = 7;

        //登陆失败
        public const int WX_Login_USER_FAIL = 8;

        //未调用Init方法
        public const int WX_Login_NO_INIT = 9;

        #endregion


        #region 退出登录回调值

        //登出成功
        public const int WX_LogoutCallBack_OK = 10;

        //登出失败
        public const int WX_LogoutCallBack_ERROR = 11;

        #endregion


        #region 支付回调值

        //充值成功[14,15,16版本调用支付这个方法作为支付成功的回调]
        public const int WX_PayProcess_SUCCESS = 12;

        //充值失败
        public const int WX_PayProcess_FAILED = 13;

        //未登录
        public const int WX_PayProcess_NOT_LOGIN = 14;

        //等待结果
        public const int WX_PayProcess_WAIT_RESULTS = 15;

        #endregion

        #region ShowDashboard回调值

        public const int WX_ShowDashboard_OK = 16;

        public const int WX_ShowDashboard_ERROR = 17;

        #endregion


        #region 切换账号回调值

        //切换账号成功
        public const int WX_Switchingaccount_OK = 18;

        //切换账号取消
        public const int WX_Switchingaccount_LOGOUT = 19;

        //切换账号失败
        public const int WX_Switchingaccount_ERROR = 20;

        #endregion


        #region 提交用户信息回调值

        //提交成功
        public const int WX_SubmitUserInfo_SUCCESS = 21;

        //提交失败
        public const int WX_SubmitUserInfo_FAILURE = 22;

        #endregion


        #region KeyBack回调值

        //成功
        public const int WX_KeyBack_OK = 23;

        //退出失败
        public const int WX_KeyBack_ERROR = 24;

        #endregion


        #region Exit回调值

        //成功
        public const int WX_Exit_OK = 25;

        //退出失败
        public const int WX_Exit_ERROR = 26;

        //没有退出逻辑
        public const int WX_Exit_OK_NoView = 27;

        #endregion

        #endregion


        #region SDK初始化回调

        /// <summary>
        /// Static, so subscribers attach without an instance; a static delegate keeps each
        /// subscriber reachable until it unsubscribes.
        /// </summary>
        public static Action<CallbackNormalData> InitEvent;

        #endregion

        #region SDK登录回调

        public static Action<CallbackLoginData> LoginEvent;

        #endregion

        #region SDK登出回调

        public static Action<CallbackNormalData> LogoutEvent;

        #endregion

        #region SDK支付回调

        /// <summary>
        /// Raised only by OnPayProcessListener, always with status set to 1 and no other field set.
        /// </summary>
        public static Action<CallbackIAPData> IAPEvent;

        #endregion

        #region SDK切换账号回调

        public static Action<CallbackNormalData> SwichAccountEvent;

        #endregion


        /// <summary>
        /// AddToNormalEvent parses the payload even when InitEvent has no subscribers.
        /// </summary>
        void OnInitializeListener(string json)
        {
            Debuger.Log("OnInitializeListener:" + json);
            // InitEvent receives the payload's status and msg.
            AddToNormalEvent(json, InitEvent);
        }

        void OnLoginListener(string json)
        {
            Debuger.Log("unity3d  OnLoginListener");
	    // Operator "100" payloads carry result as "0", "1" or "2". Only "1" sends a login request;
	    // "0" and "2" just log, and any other value does nothing.
	    if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100") {
               	// ToString() lets the comparisons match whether result arrives as a JSON string or
               	// a number, since MiniJSON returns integers as long and 1L.ToString() is "1". A
               	// payload without result throws KeyNotFoundException, and a non-object payload
               	// makes the cast null.
               	string result = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>) ["result"].ToString();
                if (result == "0") {
                    Debug.Log ("登出  result=" + result);
                } else if (result == "1") {
                    // userinfo must be a nested object holding channelid, channeluserid and token.
                    // Each is read by key, so any missing one throws before a request is sent.
                    Dictionary<string, object> m_user = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>) ["userinfo"] as Dictionary<string, object>;
                    string sdk = m_user ["channelid"].ToString ();
                    string uin = m_user ["channeluserid"].ToString ();
                    string sess = m_user ["token"].ToString ();
                    Debug.Log ("OnLoginListener 登录成功   sdk=" + sdk + ";uin=" + uin);
                    // Example: userinfo {"channelid":"c","channeluserid":"u","token":"t"} yields
                    // req = {"android": {"sdk":"c","uin":"u","sess":"t","deviceName":device
                    // id,"channelId":ios_ChannelId}}.
                    Dictionary<string, System.Object> req = new Dictionary<string, System.Object> ();
                    Dictionary<string, System.Object> data = new Dictionary<string, System.Object> ();
                    string deviceName = SystemInfo.deviceUniqueIdentifier;
                    data.Add ("sdk", sdk);
                    data.Add ("uin", uin);
                    data.Add ("sess", sess);
                    data.Add ("deviceName", deviceName);
                    data.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
                    req.Add ("android", data);
                    // All three operator branches use the same request id, flag and login URL;
                    // only the field names inside "android" differ.
                    MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl ("20001", req, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl ());

                } else if (result == "2") {
                    Debug.Log ("登录失败！  result=" + result);
                }
            }

            // Operator "101" reads status instead of result, with flat keys UserId and Token sent
            // as openId and ticket rather than sdk, uin and sess.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101") {
                string status = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>) ["status"].ToString();
                if (status == "1") {
                    string uin = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["UserId"].ToString();
                    string sess = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["Token"].ToString();
                    Dictionary<string, System.Object> req = new Dictionary<string, System.Object>();
                    Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
                    string deviceName = SystemInfo.deviceUniqueIdentifier;
                    data.Add("openId", uin);
                    data.Add("ticket", sess);
                    data.Add("deviceName", deviceName);
                    data.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
                    req.Add ("android", data);
                    MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl ("20001", req, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl ());
                }else if (status == "0") {
                    Debug.Log ("登录失败！status=" + status);
                }else if (status == "2") {
                    Debug.Log ("取消登录！status=" + status);
                }
            }
            // Operator "102" reads result, uid and session_id. uid is stored in
            // FirstInitData.androd19GameUserId before the request, so it is set even if
            // SendRequestByUrl throws.
            if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102"){
                string result = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["result"].ToString();
                if (result == "1") {
                    string uid = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["uid"].ToString();
                    MonoSingleton<FirstInitData>.instance.androd19GameUserId=uid;
                    string sessionId = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["session_id"].ToString();
                    Dictionary<string, System.Object> req = new Dictionary<string, System.Object>();
                    Dictionary<string, System.Object> data = new Dictionary<string, System.Object>();
                    string deviceName = SystemInfo.deviceUniqueIdentifier;
                    data.Add("openId", uid);
                    data.Add("ticket", sessionId);
                    data.Add("deviceName", deviceName);
                    data.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
                    req.Add ("android", data);
                    MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl ("20001", req, true, MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.GetLoginUrl ());
                }else if(result == "0"){
                    Debug.Log ("登录失败！status=" + result);
                }else if (result == "2") {
                    Debug.Log ("取消登录！status=" + result);
                }
            }
        }

        /// <summary>
        /// Operator "100" logs out whatever the payload holds. "101" and "102" log out only when
        /// status is "1", and any other operator does nothing.
        /// </summary>
        void OnLogoutListener(string json)
        {
            Debuger.Log("OnLogoutListener:" + json);
            var dicInfo = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100"){
			MonoSingleton<FirstInitData>.instance.androidExitLogin=true;
			MonoSingleton<FirstInitData>.instance.Logout();
		}
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
            {
                // A missing status key skips the logout, but a non-object payload leaves dicInfo
                // null and throws here.
                if (dicInfo.ContainsKey("status"))
                {
                    var status = dicInfo["status"].ToString();
                    if (status == "1")
                    {
                        // For "102", submit19GameExitGame runs before the flag and Logout, the
                        // same call OnSwitchingaccountListener makes.
                        if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102"){
                            MonoSingleton<VellatroManager>.instance.submit19GameExitGame();
                        }
                        MonoSingleton<FirstInitData>.instance.androidExitLogin=true;
                        MonoSingleton<FirstInitData>.instance.Logout();
                    }
                }
            }
        }

        /// <summary>
        /// Ignores the payload and logs out for every operator, setting androidExitLogin before
        /// Logout as the other logout paths do.
        /// </summary>
        void OnCancelListener(string json)
        {
            MonoSingleton<FirstInitData>.instance.androidExitLogin=true;
            MonoSingleton<FirstInitData>.instance.Logout();
        }


        /// <summary>
        /// Operator "100" raises IAPEvent only when result is "0". "101" and "102" raise it for any
        /// payload without reading it, and other operators raise nothing.
        /// </summary>
        void OnPayProcessListener(string json)
        {
            Debug.Log("OnPayProcessListener json="+json);
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                var str = (MiniJSON.Json.Deserialize(json) as Dictionary<string, object>)["result"].ToString();
                if (str == "0")
                {
                    CallbackIAPData data = new CallbackIAPData();
                    data.status = 1;
                    // With no subscriber, the pay result is dropped; nothing is kept for a later
                    // subscriber.
                    if (IAPEvent != null)
                    {
                        Debug.Log("unity3d OnPayProcessListener111111 json="+json);
                        IAPEvent(data);
                    }
                }
            }

            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101")
            {
                CallbackIAPData data = new CallbackIAPData();
                data.status = 1;
                if (IAPEvent != null)
                {
                     Debug.Log("unity3d OnPayProcessListener111111 json="+json);
                    IAPEvent(data);
                }
            }

            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
            {
                CallbackIAPData data = new CallbackIAPData();
                data.status = 1;
                if (IAPEvent != null)
                {
                     Debug.Log("unity3d OnPayProcessListener111111 json="+json);
                    IAPEvent(data);
                }
            }
        }


        /// <summary>
        /// Reads nothing from the payload; only Operator "102" reacts, by calling
        /// submit19GameExitGame.
        /// </summary>
        void OnSwitchingaccountListener(string json)
        {
            if(MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102") {
                MonoSingleton<VellatroManager>.instance.submit19GameExitGame();
            }
        }

        /// <summary>
        /// Copies the payload's status and msg into the data; a payload without them throws
        /// (CallbackNormalData.SetNormalValue).
        /// </summary>
        private void AddToNormalEvent(string json,Action<CallbackNormalData> callbackNormalData)
        {
            var dicInfo = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            CallbackNormalData callbackData = new CallbackNormalData();
            callbackData.SetNormalValue(dicInfo);
            // The null check comes after SetNormalValue, so a payload missing status or msg throws
            // even with no subscriber.
            if (callbackNormalData != null) callbackNormalData(callbackData);
        }
    }
}
