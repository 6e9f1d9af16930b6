/*
 * Holds the game server list and chooses the current server. RequestServiceList sends a list
 * request and waits until hasGetServiceData is set by the response handler. ApplyServiceDatas
 * fills the list and index from the response entries and marks haveRole from roleServices, so
 * ApplyRoleServices must run before it. Unless the player opened the server list, it then
 * auto-selects a server and broadcasts OnSelectService. The getters at the end read
 * currentServiceData, so they need a server to have been selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ServiceData
{
    public string id;
    public string name;
    public ServiceState serviceState;
    public string httpUrl;
    public string fileUrl;
    /// <summary>
    /// Derived from fileUrl, which should end with a separator: a base of "A/" yields
    /// "A/files/android/".
    /// </summary>
    public string assetBundleUrl { get{ return fileUrl + "files/android/"; } }

    public bool isNew;
    public string socketHost;
    public int socketPort;
    public string configVersion;
    public bool isRecommend;
    public bool haveRole;
}

public class ServiceManager : MonoSingleton<ServiceManager>
{

    public ServiceData currentServiceData;

    public List<ServiceData> serviceList = new List<ServiceData>();

    public Dictionary<string, ServiceData> serviceDic = new Dictionary<string, ServiceData>();

    /// <summary>
    /// Ids of servers where the player has a role, tried first and in this order by auto-selection.
    /// </summary>
    public List<string> roleServices = new List<string>();

    /// <summary>
    /// Ids of recommended servers, tried after roleServices.
    /// </summary>
    public List<string> hotServices = new List<string>();

    public ServerSetting serverSetting;

    /// <summary>
    /// RequestServiceList sets this to false and keeps waiting until it becomes true.
    /// </summary>
    public bool hasGetServiceData = false;

    /// <summary>
    /// Only ever set to true, by HasGetServerVersion. After that, RequestServiceVersion returns at
    /// once.
    /// </summary>
    bool isGetServerVersion = false;

    void Awake()
    {
        // Shares the server setting object loaded by AssetBundleLoadMgr.
        serverSetting = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting;
    }

    void Start() {
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

    public void ApplyHotServices(List<object> datas)
    {
        hotServices.Clear();
        for (int i = 0; i < datas.Count; i++)
        {
            // Entries are stored as strings so they can be compared with ServiceData.id.
            hotServices.Add(datas[i].ToString());
        }
    }

    public void ApplyRoleServices(List<object> datas)
    {
        roleServices.Clear();
        for (int i = 0; i < datas.Count; i++)
        {
            roleServices.Add(datas[i].ToString());
        }
    }

    public void ApplyServiceDatas(List<object> datas)
    {
        serviceList.Clear();
        serviceDic.Clear();

        // Each entry must be a dictionary with name, httpUrl, fileUrl, socketHost, socketPort,
        // hot, state and id, while configVersion is optional. socketPort and state must parse as
        // integers.
        foreach (object item in datas)
        {
            Dictionary<string, object> obj = item as Dictionary<string, object>;
            ServiceData tempData = new ServiceData();
            tempData.name = obj["name"].ToString();
            tempData.httpUrl = obj["httpUrl"].ToString();
            tempData.fileUrl = obj["fileUrl"].ToString();
            tempData.socketHost = obj["socketHost"].ToString();
            tempData.socketPort = int.Parse(obj["socketPort"].ToString());
            // A hot value of "1" marks the server as recommended.
            tempData.isRecommend = obj["hot"].ToString() == "1";
            int state = int.Parse(obj["state"].ToString());
            if (obj.ContainsKey("configVersion"))
            {
                tempData.configVersion = obj["configVersion"].ToString();
            }
            tempData.serviceState = (ServiceState)state;
            tempData.id = obj["id"].ToString();
            tempData.haveRole = roleServices.Contains(tempData.id);
            serviceList.Add(tempData);
            // A duplicate id makes Dictionary.Add throw.
            serviceDic.Add(tempData.id, tempData);
        }
        // Auto-selection is skipped when the player opened the list.
        if (!MonoSingleton<FirstInitData>.instance.clickShowServers)
        {
            AutoSelectService();
        }
    }

    private ServiceData GetLastInService()
    {
        // Role servers are tried before hot ones. Servers in the maintain or close state are
        // skipped, and ids missing from serviceDic are ignored.
        for (int i = 0; i < roleServices.Count; i++)
        {
            ServiceData tempData;
            if (!serviceDic.TryGetValue(roleServices[i], out tempData)) continue;
            if (tempData.serviceState != ServiceState.maintain && tempData.serviceState != ServiceState.close)
            {
                Debug.Log("选择角色服务器");
                return tempData;
            }
        }
        for (int i = 0; i < hotServices.Count; i++)
        {
            ServiceData tempData;
            if (!serviceDic.TryGetValue(hotServices[i], out tempData)) continue;
            if (tempData.serviceState != ServiceState.maintain && tempData.serviceState != ServiceState.close)
            {
                Debug.Log("选择hot服务器:" + tempData.fileUrl);
                return tempData;
            }
        }
        return null;
    }



    void AutoSelectService()
    {
        // Falls back by state in the order green, yellow, red, close. For example, with no role or
        // hot match and only yellow and red servers, the last yellow server in the list is chosen.
        currentServiceData = GetLastInService();
        if (currentServiceData == null)
        {
            currentServiceData = GetServiceDataByState(ServiceState.green);
        }
        if (currentServiceData == null)
        {
            currentServiceData = GetServiceDataByState(ServiceState.yellow);
        }
        if (currentServiceData == null)
        {
            currentServiceData = GetServiceDataByState(ServiceState.red);
        }
        if (currentServiceData == null)
        {
            currentServiceData = GetServiceDataByState(ServiceState.close);
        }
        // The broadcast happens even when nothing matched, in which case currentServiceData is
        // null.
        Messenger.Broadcast("OnSelectService");
    }

    ServiceData GetServiceDataByState(ServiceState state)
    {
        if (serviceList.Count > 0)
        {
            // Scanning from the end means the last matching server in the list wins. This method
            // also writes currentServiceData itself.
            for (int i = serviceList.Count - 1; i >= 0; i--)
            {
                ServiceData tempData = serviceList[i];
                if (tempData.serviceState == state)
                {
                    currentServiceData = tempData;
                    Debug.Log("选择单前服:" + currentServiceData);
                    return currentServiceData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 请求服务器列表
    /// </summary>
    public IEnumerator RequestServiceList()
    {
        hasGetServiceData = false;
        Dictionary<string, object> requestDic = new Dictionary<string, object>();
        // isDevelop is always sent as 1.
        int isDevelopVersion = 1;
        Debug.Log("serverSetting.ios_ChannelId=" + serverSetting.ios_ChannelId);
        requestDic.Add("isDevelop",isDevelopVersion);
        requestDic.Add("puid", MonoSingleton<FirstInitData>.instance.sdkUid);
        requestDic.Add("channelid", serverSetting.Appcode);
        // The response handler, not this method, must set hasGetServiceData; until it does, the
        // loop below keeps yielding every frame.
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("20000", requestDic, true, serverSetting.GetLoginUrl());

        while (!hasGetServiceData)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 请求服务器资源版本号
    /// </summary>
    public IEnumerator RequestServiceVersion()
    {
        Dictionary<string, object> requestDic = new Dictionary<string, object>();
        string version = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.releaseVersion;
        string gameName = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.gameName;
        requestDic.Add("fpdlmVersion", version);
        requestDic.Add("fpdlmName", gameName);
        requestDic.Add("channelId", serverSetting.ios_ChannelId);
        // The loop below ends only after HasGetServerVersion is called.
        MonoSingleton<HttpRequestControl>.instance.SendRequestByUrl("10002", requestDic, true, serverSetting.GetLoginUrl());

        while (!isGetServerVersion)
        {
            yield return null;
        }
    }
    
    public void HasGetServerVersion()
    {
        isGetServerVersion = true;
    }

    public string GetHttpUrl()
    {
        // These getters need a selected server and throw a NullReferenceException when
        // currentServiceData is null.
        return currentServiceData.httpUrl;
    }

    public string GetSocketHost()
    {
        return currentServiceData.socketHost;
    }

    public int GetSocketPort()
    {
        return currentServiceData.socketPort;
    }

    public string GetFileUrl()
    {
        return currentServiceData.fileUrl;
    }

    public string GetConfigVersion()
    {
        return currentServiceData.configVersion;
    }
}
