/*
 * Connects the game to an Android platform layer by two routes: native entry points that take the
 * activity's raw JNI reference, and AndroidJavaObject.Call on the current activity. Each call
 * picks its route at run time by comparing AssetBundleLoadMgr's serverSetting.Operator with fixed
 * strings such as "100", "101" and "102". Awake must run first, because it caches the activity
 * that every other method uses. The role reports read player and server data from the UserMgr,
 * ServiceManager, VipMgr and FirstInitData singletons, serialize it with MiniJSON and push it to
 * the platform. Update routes the Escape key into Exit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Vellatro
{
    /// <summary>
    /// Every method reads the activity field, so each depends on Awake having run. Called before
    /// that, activity is null and the first activity.Call or GetRawObject throws a
    /// NullReferenceException.
    /// </summary>
    public class VellatroManager :MonoSingleton<VellatroManager>
    {

		public string channelId;
        #region Android callJava dll
        #region DLLs
        /// <summary>
        /// Each native entry point takes the activity's raw JNI object reference as its first
        /// argument, read with activity.GetRawObject() at the call site; the string arguments are
        /// marshalled by P/Invoke.
        /// </summary>
        [DllImport("gangaOnlineUnityHelper")]
        private static extern void login(System.IntPtr context, string customParams);

        [DllImport("gangaOnlineUnityHelper")]
        private static extern void logout(System.IntPtr context, string customParams);

        [DllImport("gangaOnlineUnityHelper")]
        private static extern void exit(System.IntPtr context, string gameObject, string listener);

        /// <summary>
        /// Takes a scene object name and a method name as plain strings; Login passes the pair the
        /// platform uses to report the login result.
        /// </summary>
        [DllImport("gangaOnlineUnityHelper")]
        private static extern void setLoginListener(System.IntPtr context, string gameObject, string listener);

        /// <summary>
        /// Called only from AndroidPurchase, with values parsed from its JSON argument; unitPrice
        /// and count are ints, and the other arguments are strings.
        /// </summary>
        [DllImport("gangaOnlineUnityHelper")]
        private static extern void pay(System.IntPtr context, string gameObject, int unitPrice, string unitName, int count, string callBackInfo, string callBackUrl,string payResultListener);

        /// <summary>
        /// Called by submitPurchaseStartData; all five role fields are passed as strings, roleLevel
        /// included.
        /// </summary>
        [DllImport("gangaOnlineUnityHelper")]
        private static extern void setRoleData(System.IntPtr context, string roleId, string roleName, string roleLevel, string zoneId, string zoneName);

        /// <summary>
        /// A generic key and value channel. The create-role, level-up and enter-server reports each
        /// pass a fixed key ("createrole", "levelup", "enterServer") with a MiniJSON string.
        /// </summary>
        [DllImport("gangaOnlineUnityHelper")]
        private static extern void setData(System.IntPtr context, string key, string value) ;

        #endregion  
        #endregion

        /// <summary>
        /// The running Unity player activity, fetched once in Awake; the Java method calls and the
        /// raw references for the native calls both come from it.
        /// </summary>
        private AndroidJavaObject activity;
        private int buttonW = 200;
        private int buttonH = 100;


        /// <summary>
        /// Caches the activity before anything else, then starts a login at once when Operator is
        /// "100", "101" or "102"; for any other value no login starts here.
        /// </summary>
        private void Awake()
        {
            VellatroCallback callBack = GameObject.FindObjectOfType<VellatroCallback>();
            // UnityPlayer.currentActivity is the static field through which Unity exposes the
            // running Android activity.
            AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            activity = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            // The three checks are separate ifs on the same value, so at most one of them fires.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                Debug.Log("Awake Login()");
                Login();
            }

            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101")
            {
                Debug.Log("Awake Login()");
                Login();
            }

            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
            {
                Debug.Log("Awake Login()");
                Login();
            }
        }

        #region login

        /// <summary>
        /// For Operator "100", the native login starts and the listener is registered next. Every
        /// other value goes to the Java activity's own login method, including "101" and "102" when
        /// reached from Awake.
        /// </summary>
        public void Login()
        {
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
               {
                    login(activity.GetRawObject(), "Login");
                Debug.Log(" login   activity.GetRawObject()");
                    // The result is delivered by name, so a scene object called "VellatroCallback"
                    // with an "OnLoginListener" method must exist. Renaming either one silently
                    // drops the login result.
                    setLoginListener(activity.GetRawObject(), "VellatroCallback", "OnLoginListener");
                Debug.Log(" login   setLoginListener(activity.GetRawObject()");
            }
			else
			{
				activity.Call("login");
				Debug.Log(" activity.Call login");
			}

        }

        /// <summary>
        /// Runs Login only for Operator "101". Since Login's native branch needs "100", this call
        /// always ends in activity.Call("login").
        /// </summary>
        public void NLogin()
        {
           
                if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "101")
               {
                    Debug.Log("Awake Login()22222");
                    Login();
                }
            


        }
        #endregion
	
        #region  往java层传值

        /// <summary>
        /// For Operator "100", parses iapInfor as a MiniJSON object and hands its fields to the
        /// native pay call. For other values, the raw string goes unchanged to the Java purchase
        /// method.
        /// </summary>
        public void AndroidPurchase(string iapInfor)
        {
            Debug.Log("unity3d AndroidPurchase iapInfor=" + iapInfor);
            Debug.Log("unity3d Vellatro AndroidPurchase iapInfor=" + iapInfor);
            
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                Debug.Log("AndroidPurchase iapInfor=" + iapInfor);
                // MiniJSON returns a Dictionary only for a JSON object; for an array or invalid
                // text the as-cast yields null, and the first lookup throws a
                // NullReferenceException. A missing key throws KeyNotFoundException.
                Dictionary<string, object> jsonObject = MiniJSON.Json.Deserialize(iapInfor) as Dictionary<string, object>;

                string unitName = jsonObject["unitName"].ToString();
                // Values go through ToString and then int.Parse, so a JSON number 6 and a string
                // "6" both work. A fractional 6.5 becomes "6.5", and int.Parse throws a
                // FormatException.
                int unitPrice = int.Parse(jsonObject["unitPrice"].ToString());
                int count = int.Parse(jsonObject["count"].ToString());
                string callBackInfo = jsonObject["callBackInfo"].ToString();
                string callBackUrl = jsonObject["callBackUrl"].ToString();
                string gameObject = jsonObject["gameObject"].ToString();
                string payResultListener = jsonObject["payResultListener"].ToString();

                Debug.Log("ytk pay unitName=" + unitName + ";unitPrice=" + unitPrice + ";count=" + count +
                        ";callBackInfo=" + callBackInfo + ";callBackUrl=" + callBackUrl + ";NgameObject=" + gameObject + ";payResultListener=" + payResultListener);

                // The native signature puts gameObject before unitPrice and unitName after it;
                // these arguments must follow that declaration, not the order of the JSON fields.
                pay(activity.GetRawObject(), gameObject, unitPrice, unitName, count, callBackInfo, callBackUrl, payResultListener);
			}
			else
			{
				activity.Call("purchase",iapInfor);
			}
			
        }

        /// <summary>
        /// 提交 用户角色相关信息
        /// </summary>
        /// <param name="UserRoleInfor">User role infor.</param>
        public void AndroidSubUserRoleInfor(string UserRoleInfor)
        {
            Debug.Log("unity3d Vellatro AndroidPurchase iapInfor=" + UserRoleInfor);
            activity.Call("purchase", UserRoleInfor);

        }

        /// <summary>
        /// For Operator "100", reads roleId, roleName, roleLevel, zoneId and zoneName from jsonStr
        /// and passes them to the native setRoleData. For any other value the JSON is only written
        /// to the log.
        /// </summary>
        public void submitPurchaseStartData(string jsonStr)
        {
            Debuger.Log("-----------------------------------submitPurchaseStartData--------------------------------------   : "+jsonStr);
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                Debug.Log("submitPurchaseStartData jsonStr=" + jsonStr);
                Dictionary<string, object> jsonObject = MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;

                string roleId = jsonObject["roleId"].ToString();
                string roleName = jsonObject["roleName"].ToString();
                string roleLevel = jsonObject["roleLevel"].ToString();
                string zoneId = jsonObject["zoneId"].ToString();
                string zoneName = jsonObject["zoneName"].ToString();

                setRoleData(activity.GetRawObject(), roleId, roleName, roleLevel, zoneId, zoneName);
			}
        }

        /// <summary>
        /// Builds a role snapshot from the player and server singletons and sends it to the native
        /// setData under the "createrole" key. Unlike the methods guarded by Operator checks, this
        /// one runs for every Operator value.
        /// </summary>
        public void submitCreateUserRoleData()
        {
            
            Dictionary<string, object> d1 = new Dictionary<string, object>();

            d1.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("roleLevel", DataSingleton<UserMgr>.instance.GetLevel());
            d1.Add("zoneId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("zoneName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);

            d1.Add("balance", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge));
            // A null or empty guild name is replaced by a fixed placeholder string, so partyName
            // never carries an empty value.
            d1.Add("partyName", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)) ? "无帮派" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)));
            
            // regtime holds a millisecond timestamp as a decimal string. When it is empty, both
            // time fields stay string.Empty; a non-numeric value makes long.Parse throw.
            string createTime = DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime);
            string RoleCTime = string.Empty;
            if (!string.IsNullOrEmpty(createTime))
            {
                // Elapsed seconds since registration, measured by server time. A regtime 90
                // minutes before the server clock gives 5400 seconds, sent as "5400"; the cast to
                // long drops any fractional second.
                TimeSpan _time = Tools.GetServerDateTime() - Tools.GetDateTimeByMilliseconds(long.Parse(createTime));
                RoleCTime = ((long)_time.TotalSeconds).ToString();
            }
            //角色创建时间，单位（秒）
            d1.Add("roleCTime", RoleCTime);
            //角色等级变化时间, 单位（秒）
            d1.Add("roleLevelMTime", RoleCTime);


            string json = MiniJSON.Json.Serialize(d1);
            
            Debug.Log("submitCreateUserRoleData json=" + json);
            setData(activity.GetRawObject(), "createrole", json);

        }


        /// <summary>
        /// Sends the same keys as submitCreateUserRoleData, rebuilt from the current values, under
        /// the "levelup" key; roleLevel is whatever GetLevel returns at the moment of the call.
        /// </summary>
        public void submitYunTiankongLevelUp()
        {

            Dictionary<string, object> d1 = new Dictionary<string, object>();

            d1.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("roleLevel", DataSingleton<UserMgr>.instance.GetLevel());
            d1.Add("zoneId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("zoneName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("balance", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge));
            d1.Add("partyName", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)) ? "无帮派" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)));

            string createTime = DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime);
            string RoleCTime = string.Empty;
            if (!string.IsNullOrEmpty(createTime))
            {
                TimeSpan _time = Tools.GetServerDateTime() - Tools.GetDateTimeByMilliseconds(long.Parse(createTime));
                RoleCTime = ((long)_time.TotalSeconds).ToString();
            }
            //角色创建时间，单位（秒）
            d1.Add("roleCTime", RoleCTime);
            //角色等级变化时间, 单位（秒）
            d1.Add("roleLevelMTime", RoleCTime);

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("submitYunTiankongLevelUp json=" + json);
            setData(activity.GetRawObject(), "levelup", json);
        }

        /// <summary>
        /// Sends the same keys again under "enterServer", except that an empty regtime gives "1" in
        /// both time fields instead of string.Empty.
        /// </summary>
        public void submitYunTiankongSelectServer()
        {
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("roleId", DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            d1.Add("roleLevel", DataSingleton<UserMgr>.instance.GetLevel());
            d1.Add("zoneId", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("zoneName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("balance", DataSingleton<UserMgr>.instance.GetValue(UserKey.recharge));
            d1.Add("partyName", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)) ? "无帮派" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)));

            string createTime = DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime);
            string RoleCTime = "1";
            if (!string.IsNullOrEmpty(createTime))
            {
                TimeSpan _time = Tools.GetServerDateTime() - Tools.GetDateTimeByMilliseconds(long.Parse(createTime));
                RoleCTime = ((long)_time.TotalSeconds).ToString();
            }
            //角色创建时间，单位（秒）
            d1.Add("roleCTime", RoleCTime);
            //角色等级变化时间, 单位（秒）
            d1.Add("roleLevelMTime", RoleCTime);

            string json = MiniJSON.Json.Serialize(d1);

            Debug.Log("submitYunTiankongSelectServer json=" + json);
            setData(activity.GetRawObject(), "enterServer", json);
        }

        /// <summary>
        /// Sends four values to the Java selectServer method: the user id from FirstInitData, the
        /// current server's id and name, and gameName from serverSetting. Unlike
        /// Get19GameSubmitData, an empty user id is sent as it is.
        /// </summary>
        public void submit19GameSelectServerData()
        {
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("uid", MonoSingleton<FirstInitData>.instance.androd19GameUserId);
            d1.Add("serciceid", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("serviceName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("gameName", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.gameName);
            string json = MiniJSON.Json.Serialize(d1);


            Debug.Log("submit19GameSelectServerData selectServer json=" + json);
            activity.Call("selectServer", json);
        }

        /// <summary>
        /// Builds the shared payload for the four submit19 methods, so a key added here reaches
        /// createRole, enterGame, exitGame and levelChange alike. Empty string fields fall back to
        /// a fixed placeholder. A new dictionary is built on each call, so the values are a
        /// snapshot of the moment it runs.
        /// </summary>
        public Dictionary<string, object> Get19GameSubmitData()
        {
            Dictionary<string, object> d1 = new Dictionary<string, object>();
            d1.Add("uid", (string.IsNullOrEmpty(MonoSingleton<FirstInitData>.instance.androd19GameUserId)) ? "无" : MonoSingleton<FirstInitData>.instance.androd19GameUserId);
            d1.Add("serviceid", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
            d1.Add("serviceName", MonoSingleton<ServiceManager>.instance.currentServiceData.name);
            d1.Add("roleId", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))) ? "无" : DataSingleton<UserMgr>.instance.GetValue(UserKey.uid));
            d1.Add("roleName", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname))) ? "无" : DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
            // level is turned into a string here, while the setData reports add GetLevel's value
            // directly.
            d1.Add("level", DataSingleton<UserMgr>.instance.GetLevel().ToString());
            d1.Add("partyName", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)) ? "无帮派" : DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)));
            d1.Add("gameName", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.gameName);
            d1.Add("roleType", "战士");
            // The VIP level gets the literal prefix "vip", so level 3 is sent as "vip3".
            d1.Add("vip", "vip"+DataSingleton<VipMgr>.instance.VipLevel());
            d1.Add("gamemoney", (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam))) ? "无" : DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));

            // An empty regtime leaves both time fields at "1"; otherwise they carry the elapsed
            // seconds, computed as in submitCreateUserRoleData.
            string createTime = DataSingleton<UserMgr>.instance.GetValue(UserKey.regtime);
            string RoleCTime = "1";
            if (!string.IsNullOrEmpty(createTime))
            {
                TimeSpan _time = Tools.GetServerDateTime() - Tools.GetDateTimeByMilliseconds(long.Parse(createTime));
                RoleCTime = ((long)_time.TotalSeconds).ToString();
            }
            //角色创建时间，单位（秒）
            d1.Add("roleCTime", RoleCTime);
            //角色等级变化时间, 单位（秒）
            d1.Add("rolechangeTime", RoleCTime);

            return d1;
            
        }

        /// <summary>
        /// Serializes a fresh Get19GameSubmitData snapshot and passes it to the Java createRole
        /// method.
        /// </summary>
        public void submit19CreateRole()
        {
            string json = MiniJSON.Json.Serialize(Get19GameSubmitData());

            Debug.Log("submit19CreateRole createRole json=" + json);
            activity.Call("createRole", json);
        }


        /// <summary>
        /// Sends the same kind of snapshot to the Java enterGame method.
        /// </summary>
        public void submit19GameEnterGame()
        {
            
            string json = MiniJSON.Json.Serialize(Get19GameSubmitData());

            Debug.Log("submit19GameEnterGame enterGame json=" + json);
            activity.Call("enterGame", json);
        }

        /// <summary>
        /// Sends the same kind of snapshot to the Java exitGame method.
        /// </summary>
        public void submit19GameExitGame()
        {
           
            string json = MiniJSON.Json.Serialize(Get19GameSubmitData());
            Debug.Log("submit19GameEnterGame exitGame json=" + json);
            activity.Call("exitGame", json);
        }

        /// <summary>
        /// Sends the same kind of snapshot to levelChange, so level reflects GetLevel at call time.
        /// </summary>
        public void submit19GameLevelUp()
        {
            

            string json = MiniJSON.Json.Serialize(Get19GameSubmitData());
            Debug.Log("submit19GameLevelUp levelChange json=" + json);
            activity.Call("levelChange", json);
        }

        /// <summary>
        /// Expects datas to be a dictionary whose optional "data" entry is itself a dictionary
        /// holding orderId; if either key is missing, orderId is sent as an empty string. The gold
        /// figures come from the player's current diamond count and from the IAP row for
        /// IAPFactory's current iapId, not from datas.
        /// </summary>
        public void submitPurchaseSucceededData(object datas)
        {
            // If datas is not a Dictionary<string, object>, the as-cast yields null and
            // ContainsKey throws a NullReferenceException; the same happens if "data" holds
            // something other than a dictionary.
            Dictionary<string, object> dicDatas = datas as Dictionary<string, object>;
            string orderID = string.Empty;
            string pId = string.Empty;
            if (dicDatas.ContainsKey("data"))
            {
                Dictionary<string, object> DicDatas = dicDatas["data"] as Dictionary<string, object>;
                if (DicDatas.ContainsKey("orderId"))
                {
                    orderID = DicDatas["orderId"].ToString();
                }
                if (DicDatas.ContainsKey("productId"))
                {
                    pId = DicDatas["productId"].ToString();
                }
                
            }
            string gold = DataSingleton<UserMgr>.instance.GetDiam().ToString();
            // diamond and firstGet are both looked up by the same iapId, so IAPFactory.iapId must
            // still name the purchased item when this runs.
            string incomeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(MonoSingleton<IAPFactory>.instance.iapId, IAPKey.diamond);
            string freeGold = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(MonoSingleton<IAPFactory>.instance.iapId, IAPKey.firstGet);
            
            Dictionary<string, object> purchaseSucceededDatas = new Dictionary<string, object>();
            purchaseSucceededDatas.Add("orderId", orderID);
            purchaseSucceededDatas.Add("gold", gold);
            purchaseSucceededDatas.Add("incomeGold", incomeGold);
            purchaseSucceededDatas.Add("freeGold", freeGold);
            string successData = MiniJSON.Json.Serialize(purchaseSucceededDatas);
            Debuger.Log("------------------------------submitPurchaseSucceededData------------------------------ orderID :  " + orderID + "   gold : " + gold + "   incomegold : " + incomeGold + "   freegold : " + freeGold);
            activity.Call("submitPurchaseSucceededData", successData);

        }


        /// <summary>
        /// For Operator "100" or "102", logout is handled in game code: FirstInitData.Logout runs
        /// first, and then androidExitLogin is set to true. All other values go to the Java logout
        /// method.
        /// </summary>
        public void Logout()
        {
			if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100"
				|| MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "102")
			{
				Debug.Log("Logout()111111 AssetBundleLoadMgr.instance.serverSetting.Operator ="+MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator);
				MonoSingleton<FirstInitData>.instance.Logout();
				MonoSingleton<FirstInitData>.instance.androidExitLogin = true;
			}
			else
			{
				activity.Call("logout");
			}
            
        }

        /// <summary>
        /// Forwards to the Java switchingAccount method with no arguments, for every Operator
        /// value.
        /// </summary>
        public void SwitchingAccount()
        {
            activity.Call("switchingAccount");
        }

        /// <summary>
        /// Forwards to the Java showDashboard method, whatever the Operator value.
        /// </summary>
        public void ShowDashboard()
        {
            activity.Call("showDashboard");
        }

        /// <summary>
        /// Serializes userInfo with its ToJson method and writes the result to the log through
        /// Debuger.
        /// </summary>
        public void SubmitUserInfo(VellatroUserInfo userInfo)
        {
            Debuger.Log("-------------------------Vellatro SubmitUserInfo------------------------- roleid : " + userInfo.roleId + " roleName: " + userInfo.roleName + " roleLevel: " + userInfo.roleName + " zoneld: " + userInfo.zoneId + " zoneName: " + userInfo.zoneName + " balance: " + userInfo.balance + " vip: " + userInfo.vip + " partyName : " + userInfo.partyName);
            string str = userInfo.ToJson();
            Debuger.Log("SubmitUserInfo:" + str);
        }
        #endregion
        #region  exit And BackKey
        /// <summary>
        /// For Operator "100", calls the native exit with the object name "Main Camera" and the
        /// listener "ExitResult", matched as strings just like the login listener; other values go
        /// to the Java exit method.
        /// </summary>
        public void Exit()
        {
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "100")
            {
                exit(activity.GetRawObject(), "Main Camera", "ExitResult");
                Debug.Log("exit activity.GetRawObject()");

            }
			else
			{
				activity.Call("exit");
			}



        }

        /// <summary>
        /// Forwards to the Java keyback method, whatever the Operator value.
        /// </summary>
        public void Keyback()
        {
            activity.Call("keyback");
        }
        #endregion
        /// <summary>
        /// On Android, Unity reports the system back button as KeyCode.Escape, so each back press
        /// calls Exit; GetKeyDown fires once per press, not while the key is held.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Exit();
            }
        }
    }
}
