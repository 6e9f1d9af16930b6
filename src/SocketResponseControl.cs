/*
 * Dispatches decoded socket messages by name. Awake loads a JSON object from the Resources text
 * asset JsonTxt/SocketProtocol that maps each protocol value to a method name, and creates the
 * SocketCallBack target. InvokeMethod looks up the incoming cmd string, finds that public method
 * on SocketCallBack by reflection, and calls it with the message dictionary as its only argument;
 * unmapped commands are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using MiniJSON;
using System.Reflection;

/// <summary>
/// socket消息接收
/// </summary>
public class SocketResponseControl : MonoSingleton<SocketResponseControl>
{
    Dictionary<string, string> protocol2Method = new Dictionary<string, string>();
    SocketCallBack callBack;

    public SocketResponseControl()
    {
      
    }

    void Awake()
    {
        InitProtocol();
        callBack = new SocketCallBack();
    }

    void InitProtocol()
    {
        TextAsset textAsset = Resources.Load("JsonTxt/SocketProtocol") as TextAsset;
        string str = textAsset.text;
        Dictionary<string, object> pro2method = Json.Deserialize(str) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> kvp in pro2method)
        {
            protocol2Method.Add(kvp.Key, kvp.Value.ToString());
        }
    }

    public void InvokeMethod(string cmd, Dictionary<object, object> values) 
     {
         string method = string.Empty;
         if (protocol2Method.ContainsKey(cmd))
         {
             method = protocol2Method[cmd];
         }

         if (string.IsNullOrEmpty(method))
         {
             return;
         }

         // The mapped name must match one public method taking one dictionary. A missing name
         // makes GetMethod return null so the call throws, and overloads make GetMethod throw
         // AmbiguousMatchException.
         MethodInfo methodInfo = typeof(SocketCallBack).GetMethod(method);
         methodInfo.Invoke(callBack, new object[] { values });
     }

    protected override void OnRelease()
    {
    }
}
