/*
 * Receives iOS string callbacks: GetIDFA and GetVerdorid store non-empty identifiers in
 * FirstInitData, and OnLoginSuccess turns a login payload into VellatroLoginData_iOS for
 * OnLoginEvent. OnSwitchAccout raises OnSwitchAccoutEvent. The "__Internal" imports bind to native
 * code linked into the iOS app itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace Vellatro
{
    public class VellatroLoginData_iOS
    {

        public string uid;
        public string sessionId;
        public string account;

    }
    public class VellatroCallback_iOS : MonoBehaviour
    {


        public static Action<VellatroLoginData_iOS> OnLoginEvent;

        public static Action OnLogoutEvent;

        public static Action OnSwitchAccoutEvent;



        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _GetIDFA();
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _GetVerdorid();
        /// <summary>
        /// A null or empty value returns early, leaving any earlier idfaIOS in place; GetVerdorid
        /// does the same for deviceNameIOS.
        /// </summary>
        public void GetIDFA(String str)
        {
            if (String.IsNullOrEmpty(str))
            {
                Debuger.Log("IDFA is NULL");
                return;
            }
            Debuger.Log("GetIDFA ======= " + str);
            MonoSingleton<FirstInitData>.instance.idfaIOS = str;
        }

        public void GetVerdorid(String str)
        {
            if (String.IsNullOrEmpty(str)) {
                Debuger.Log("Verdorid is NULL");
                return;
            }
            Debuger.Log("GetVerdorid ======= " + str);
            MonoSingleton<FirstInitData>.instance.deviceNameIOS = str;
        }

        void Awake()
        {
        }

        void OnLoginSuccess(string json)
        {
            // Operators "3", "4", "6" and "7" read userId and ticket from a JSON object and leave
            // account unset. A missing key throws before the event is raised.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "4" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "6" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "7")  {
                Debuger.Log("渠道登录成功回调 login");
                var dicInfo = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
                VellatroLoginData_iOS callbackData = new VellatroLoginData_iOS();
                callbackData.uid = dicInfo["userId"].ToString();
                callbackData.sessionId = dicInfo["ticket"].ToString();
                if (OnLoginEvent != null) OnLoginEvent(callbackData);
            }
            // Operator "5" passes the whole raw payload as sessionId without parsing it, so uid
            // stays null.
            if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "5")  {
                Debuger.Log("iapppay login");
                VellatroLoginData_iOS callbackData = new VellatroLoginData_iOS();
                callbackData.sessionId = json;
                if (OnLoginEvent != null) OnLoginEvent(callbackData);
            }
        }

        /// <summary>
        /// The argument is ignored, and the event carries no data.
        /// </summary>
        void OnSwitchAccout(string str)
        {
            Debuger.Log("OnSwitchAccout");
            if (OnSwitchAccoutEvent != null) OnSwitchAccoutEvent();
        }

    }
}
