/*
 * Holds the in-app purchase table and maps each purchase id to the store product id for the
 * current iOS channel. Once loading finishes, OnLoadFinish calls RequestIOSProductList, whose body
 * is empty here. GetIosIdList collects one product id per table row through getIosId.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class IAPMgr : DataSingleton<IAPMgr>
{
    public List<object> HappyHurchaseData = new List<object>();

    public IAPMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_iap.txt");
    }

    protected override void OnLoadFinish()
    {
        base.OnLoadFinish();

        RequestIOSProductList();
    }

    public string getIosId(string iapId)
    {
        string iosProductId = string.Empty;
        string channelIds = _GetValueByPropertyName(iapId, IAPKey.iosProductId);
        string channelId = MonoSingleton<ServiceManager>.instance.serverSetting.ios_ChannelId;

        // The iosProductId cell is a comma-separated list of channel&productId pairs, so the cell
        // "a&p1,b&p2" with channel "b" yields "p2". If several pairs match the channel, the last
        // one wins.
        for (int i = 0; i < channelIds.Split(',').Length; i++)
        {
            string channel = channelIds.Split(',')[i].Split('&')[0];
            if (channel == channelId)
            {
                iosProductId = channelIds.Split(',')[i].Split('&')[1];
            }
        }

        if (string.IsNullOrEmpty(iosProductId))
        {
            Debug.Log("iap表填写错误 iapId=" + iapId + ";channelId=" + channelId);
        }

        return iosProductId;
    }

    public void RequestIOSProductList()
    {
    }

    List<string> GetIosIdList()
    {
        List<string> idList = new List<string>();

        foreach (Dictionary<string, string> dic in idDataDic.Values)
        {


            string iosProductId = getIosId(dic[IAPKey.id.ToString()]);
            idList.Add(iosProductId);
            Debuger.Log("ios id : " + iosProductId);

        }

        return idList;
    }
}
