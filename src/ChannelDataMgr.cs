/*
 * Loads channel.txt and returns a callback URL for a package id. Once loading is done, operator
 * setting "3" or "4" from AssetBundleLoadMgr calls LoginGameServer on the VellatroManager_iOS
 * singleton.
 */
using System.Collections.Generic;
using UnityEngine;
public class ChannelDataMgr : DataSingleton<ChannelDataMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("channel.txt");
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3" || MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "4")
        {
            MonoSingleton<VellatroManager_iOS>.instance.LoginGameServer();
        }
    }

    public string GetNotifyURLByChannelIDs(string ChanelID)
    {
        string ret = string.Empty;
        // Scans every row without stopping, so when several rows share a package id the last one
        // enumerated wins; no match returns an empty string.
        foreach (KeyValuePair<string, Dictionary<string, string>> item in IdDataDic)
        {
            if (item.Value[ChannelDataKey.packageId.ToString()] == ChanelID)
            {
                ret = item.Value[ChannelDataKey.callbackUrl.ToString()];
            }
        }
        return ret;
    }

    void Start()
    {
     
    }

    void Update()
    {

    }
}
