/*
 * Stores server and build settings as a ScriptableObject asset. Fields marked NonSerialized are
 * not saved in the asset, so they always start from the values written here. HideInInspector
 * fields are still saved but are not shown in the Inspector. The asset bundle and login URLs are
 * built by placing an address into the {0} slot of a pattern.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Net.Sockets;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

public class ServerSetting : ScriptableObject
{
    public bool IsBuilder = false;
    public  bool IsNeedXlua = false;
    public languageType language;
    [NonSerialized] public string ipPattern = "http://{0}:8080/va";
    [NonSerialized] public string loginIpPattern = "http://{0}:8080/va_cent/request";
    [NonSerialized] public string serverIp = "192.168.1.102";
    [NonSerialized] public string serverIpOut = "203.0.113.199";
    public string loginServerIp = "192.168.1.102";
    public string xluaConfigUrl = "http://www.xxx.com/xxx.txt";
    public string loginServerIpOut = "203.0.113.204";

    public string httpUrlSuffix = "/request";
    public string fileSuffix = "/usr.config/";

    public string assetBundleSuffix = "/files/android/";

    public string releaseVersion;
    public string gameName = "超能英雄";
    [HideInInspector]
    public string ios_ChannelId = "2000";
    public int Appcode = 1;
    [HideInInspector]
    public string appIcon = string.Empty;
    [HideInInspector]
    public string logoIcon = string.Empty;
    [HideInInspector]
    public string logoBg = string.Empty;
    [HideInInspector]
    public string Psite = string.Empty;
    [HideInInspector]
    public string Pkey = string.Empty;
    [HideInInspector]
    public string Paid = string.Empty;
    [HideInInspector]
    public string Operator = string.Empty;
    [HideInInspector]
    public string PproduceName = string.Empty;
    [HideInInspector]
    public string PbundleId = string.Empty;
    [HideInInspector]
    public string BagName = string.Empty;
    public bool IsDebug = true;
    string GetIpPrefix()
    {
        string Ip = string.Empty;
        Ip = string.Format(ipPattern, serverIpOut);
        Ip = string.Format(ipPattern, serverIp);
        return Ip;
    }
    /// <summary>
    /// Built from ipPattern filled with serverIp, followed by assetBundleSuffix.
    /// </summary>
    public string AssetbundleUrl
    {
        get
        {
            return GetIpPrefix() + assetBundleSuffix;
        }
    }
    string GetLoginIp()
    {
        return MonoSingleton<AndroidMgr>.instance.GetIp();
    }
    public string GetLoginUrl()
    {
        string Ip = GetLoginIp();
        // The replacement changes the loginIpPattern field itself, so the port segment ":8080"
        // stays removed for later calls; the address from AndroidMgr is then placed into {0}.
        if (IsBuilder)
        {
            loginIpPattern = loginIpPattern.Replace(":8080", string.Empty);
            Debuger.Log("loginIpPattern=" + loginIpPattern);
        }
        string strURL = string.Format(loginIpPattern, Ip);

        Debug.Log("url=" + strURL);

        return strURL;
    }
}
