/*
 * Loads the sword reward table and tracks which sword reward stages have been collected, from
 * server payloads passed to SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SwordRewardMgr : DataSingleton<SwordRewardMgr>

{

    public object curData;
    public List<string> getRewardList = new List<string>();

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_sword_rewards.txt");

    }


    /// <summary>
    /// The payload must be a dictionary with a "data" dictionary; one containing "sword" adds that
    /// single stage without duplicates, while any other replaces the list with the "sword" value of
    /// each entry in "list".
    /// </summary>
    public void SetData(object datas)
    {
        curData = datas;
        Dictionary<string, System.Object> temp = curData as Dictionary<string, object>;
        Dictionary<string, System.Object> list = temp["data"] as Dictionary<string, System.Object>;
        if (list.ContainsKey("sword"))
        {
            string stage = list["sword"].ToString();
            if (!getRewardList.Contains(stage))
                getRewardList.Add(stage);
        }
        else
        {
            getRewardList.Clear();
            List<System.Object> lists = list["list"] as List<System.Object>;
            for (int i = 0; i < lists.Count; i++)
            {
                Dictionary<string, System.Object> listss = lists[i] as Dictionary<string, System.Object>;
                getRewardList.Add(listss["sword"].ToString());
            }
        }
    }

   
}
