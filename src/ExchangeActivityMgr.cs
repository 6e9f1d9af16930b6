/*
 * Exchange activity rows from type_exchange_activity.txt, grouped by their signId column. Tabs
 * take one row per signId, the detail list takes all rows of one signId, and the red-point check
 * tests membership in haveRedPointIds, which is filled from outside.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 专属兑换
/// </summary>
public class ExchangeActivityMgr : DataSingleton<ExchangeActivityMgr>
{
    //服务器返回红点列表签名ID
    public List<string> haveRedPointIds = new List<string>();

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_exchange_activity.txt");
    }

    /// <summary>
    /// 获取标签列表
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> GetTabList()
    {
        Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();
        // The first row enumerated for each signId stands for the tab; later rows with that signId
        // are skipped.
        foreach (var item in idDataDic.Values)
        {
            if (!dic.ContainsKey(item[ExchangeActivityKey.signId + string.Empty]))
            {
                dic.Add(item[ExchangeActivityKey.signId + string.Empty], item);
            }
        }
        return dic;
    }

    /// <summary>
    /// 获取兑换活动信息列表
    /// </summary>
    public List<Dictionary<string, string>> GetInfoList(string signId)
    {
        List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

        // Rows keep dictionary enumeration order; an unknown signId gives an empty list.
        foreach (var item in idDataDic.Values)
        {
            if (item[ExchangeActivityKey.signId + string.Empty] == signId)
            {
                list.Add(item);
            }
        }

        return list;
    }

    /// <summary>
    ///  是否有红点
    /// </summary>
    public bool HaveRedPoint(string signId)
    {
        return haveRedPointIds.Contains(signId);
    }
}
