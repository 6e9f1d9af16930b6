/*
 * Loads the seven-day prize table and answers lookups by id, day and tab by scanning every row.
 * The public object lists and CurrentDay hold state that other code assigns and reads;
 * UpdateDailyBenefitsList marks entries in DailyBenefitsList as taken by setting state to "1".
 * GetInforByIdAndDay keeps the last matching row while GetTabName stops at the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenPrizeMgr : DataSingleton<SevenPrizeMgr>
{
    public List<object> DailyBenefitsList = new List<object>();

    public List<object> EMYJList = new List<object>();

    public List<object> TeamLevelList = new List<object>();

    public List<object> SelfPriceMallList = new List<object>();

    public List<object> VipMallList = new List<object>();

    public List<object> SevenRemind = new List<object>();

    public string CurrentDay = string.Empty;
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_SevenPrize.txt");

    }

    /// <summary>
    /// Every entry whose id matches is updated, not just the first; an entry that is not a
    /// Dictionary&lt;string, object&gt; becomes null and throws on indexing.
    /// </summary>
    public void UpdateDailyBenefitsList(string ids)
    {
        for (int i = 0; i < DailyBenefitsList.Count; i++)
        {
            var item = DailyBenefitsList[i] as Dictionary<string, object>;
            if (ids == item["id"].ToString())
            {
                item["state"] = "1";
            }
        }


    }

    public string GetInforByIdAndDay(string Id,string Day ,SevenPrizeKey key)
    {
        string temp = string.Empty;
        // No break, so when several rows share id and day the last enumerated one wins; empty
        // string if none match.
        foreach (var kv in IdDataDic)
        {
            if(kv.Value[SevenPrizeKey.id.ToString()] == Id && kv.Value[SevenPrizeKey.dayTime.ToString()] == Day)
            {
                temp = kv.Value[key.ToString()];
            }
        }
        return temp;
    }

    public string GetTabName(string tab, string Days)
    {
        string temp = string.Empty;
        foreach (var kv in IdDataDic)
        {
            // Stops at the first row matching both tab and day; returns empty string if none.
            if (kv.Value[SevenPrizeKey.tab.ToString()] == tab && kv.Value[SevenPrizeKey.dayTime.ToString()] == Days)
            {
                temp = kv.Value[SevenPrizeKey.name.ToString()];
                break;
            }
        }
        return temp;
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
