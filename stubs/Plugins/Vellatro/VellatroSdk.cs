// Stand-in for the Vellatro Android SDK (the Java side VellatroManager calls through the activity): sign-in answers with the player's account; a purchase answers unpaid (a test's own call may set it paid).
using System.Collections.Generic;
using UnityEngine;

namespace Vellatro
{
    public class VellatroSdk : MonoBehaviour
    {
        /// <summary>The account the user signs in with (the player's start argument).</summary>
        public static string account = string.Empty;

        /// <summary>Unpaid by default. Only a test's own call sets it (no run, setting or command line does): then a purchase is
        /// paid, and the payment service tells the game server so, as its notice does, before the pay dialog closes.</summary>
        public static bool paid;

        static readonly Queue<KeyValuePair<string, string>> answers = new Queue<KeyValuePair<string, string>>();
        static bool loginOpen;

        /// <summary>Takes the activity's Java calls; answers reach the "VellatroCallback" object a frame later, as UnitySendMessage does.</summary>
        public static void Install(string user)
        {
            account = user ?? string.Empty;
            AndroidJavaObject.javaSide = OnJavaCall;
            GameObject go = new GameObject("VellatroSdk");
            go.AddComponent<VellatroSdk>();
            DontDestroyOnLoad(go);
        }

        static void OnJavaCall(string target, string method, object[] args)
        {
            Debug.Log("Vellatro SDK: " + method);
            string op = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator;
            switch (method)
            {
                case "login":
                    // One sign-in dialog at a time: a second login call while it is open gets no second answer.
                    if (loginOpen) return;
                    loginOpen = true;
                    string token = System.Guid.NewGuid().ToString("N");
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    if (op == "102") { d["result"] = "1"; d["uid"] = account; d["session_id"] = token; }
                    else { d["status"] = "1"; d["UserId"] = account; d["Token"] = token; }
                    answers.Enqueue(new KeyValuePair<string, string>("OnLoginListener", MiniJSON.Json.Serialize(d)));
                    break;
                case "logout":
                    answers.Enqueue(new KeyValuePair<string, string>("OnLogoutListener", "{\"status\":\"1\"}"));
                    break;
                case "purchase":
                    if (paid)
                    {
                        // Operator 101's order: GameExtra "channel,orderId", Amount the price; the notice goes to the current game server.
                        Dictionary<string, object> order = MiniJSON.Json.Deserialize(args[0].ToString()) as Dictionary<string, object>;
                        string notice = "orderId=" + order["GameExtra"].ToString().Split(',')[1] + "&amount=" + order["Amount"];
                        using (System.Net.WebClient web = new System.Net.WebClient())
                            Debug.Log("Vellatro SDK: purchase paid, notice " + web.UploadString(new System.Uri(new System.Uri(MonoSingleton<ServiceManager>.instance.currentServiceData.httpUrl), "/pay/notify"), notice));
                        answers.Enqueue(new KeyValuePair<string, string>("OnPayProcessListener", "{\"result\":\"0\",\"status\":\"1\",\"msg\":\"paid\"}"));
                        break;
                    }
                    // Nothing is paid: the pay dialog closes with a failed result. For operators 101 and 102 the client
                    // takes any pay callback as the end of the dialog and asks the game server, which has no payment for
                    // the order.
                    Debug.Log("Vellatro SDK: purchase not paid");
                    answers.Enqueue(new KeyValuePair<string, string>("OnPayProcessListener", "{\"result\":\"1\",\"status\":\"0\",\"msg\":\"not paid\"}"));
                    break;
            }
        }

        void Update()
        {
            while (answers.Count > 0)
            {
                KeyValuePair<string, string> a = answers.Dequeue();
                if (a.Key == "OnLoginListener") loginOpen = false;
                GameObject callback = GameObject.Find("VellatroCallback");
                if (callback == null) Debug.LogError("Vellatro SDK: no VellatroCallback object for " + a.Key);
                else callback.SendMessage(a.Key, a.Value);
            }
        }
    }
}
