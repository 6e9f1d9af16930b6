/*
 * Loads the broadcast table, starts NoticeMgr once loading completes, and picks random broadcast
 * ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BroadCastMgr : DataSingleton<BroadCastMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_broadcast.txt");
    }

    /// <summary>
    /// NoticeMgr.Init is called here so that it runs only after this table has finished loading.
    /// </summary>
    protected override void OnLoadFinish()
    {
        base.OnLoadFinish();
        NoticeMgr.instance.Init();
    }

    /// <summary>
    /// Draws uniformly among rows whose id is longer than two characters and whose level is "0";
    /// Random.Range's integer upper bound is exclusive, so every index in the list can be chosen.
    /// </summary>
    public int GetRandomId()
    {
        List<int> ls = new List<int>();
        foreach (var item in idDataDic.Values)
        {
            if (item["id"].Length >2 &&  item["level"] == "0")
            {
                ls.Add(int.Parse(item["id"].ToString()));
            }
        }

        return ls[UnityEngine.Random.Range(0, ls.Count)];
    }
}
