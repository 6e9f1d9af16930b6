/*
 * Loads the store table and draws a weighted random item from all rows whose id starts with a
 * given prefix. GetItemsByIdString collects those rows, and GetRandomIdByIdString sums their rate
 * column, rolls once and returns "itemId&num&rate", with the rate taken from RaffleItemMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreMgr : DataSingleton<StoreMgr>
{
    public string TurnNumber = string.Empty;
    public string TurnMaxNumber = string.Empty;
    public string SmashGoldEggNumber = string.Empty;
    string smashMaxGoldEggNumber;
    /// <summary>
    /// The setter logs each value it stores.
    /// </summary>
    public string SmashMaxGoldEggNumber
    {
        get
        {
            return smashMaxGoldEggNumber;
        }
        set
        {
            smashMaxGoldEggNumber = value;
            Debug.Log("设置:" + value);
        }
    }
    
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_store.txt");

    }

    /// <summary>
    /// Returns column sk of every row whose id starts with IdStr, in dictionary enumeration order.
    /// </summary>
    public List<string> GetItemsByIdString(string IdStr, StoreKey sk = StoreKey.item)
    {
        List<string> tempValue = new List<string>();
        //获取id以IdStr开头的item
        foreach (var item in IdDataDic)
        {
            if (item.Value[StoreKey.id.ToString()].IndexOf(IdStr)==0)
            {
                tempValue.Add(item.Value[sk.ToString()]);
            }
        }
        return tempValue;
    }
    
    public string GetRandomIdByIdString(string IdStr, string bags)
    {
        string temp= string.Empty;
        //获取类型为boss宝箱的item
        List<string>itemList=  GetItemsByIdString(IdStr,StoreKey.id);
        int length = itemList.Count;
        int total=0;
        //循环取出该类型的宝箱总概率
        for (int i = 0; i < length; i++)
        {
             // Total weight is the sum of integer rate values.
             total += int.Parse(_GetValueByPropertyName(itemList[i], StoreKey.rate));
        }

        // Weighted draw: rates 10, 30 and 60 give total 100 and a roll from 0 to 99; a roll of 35
        // passes the cumulative 10 and stops at 40, choosing the second row.
        int rondom=  UnityEngine.Random.Range(0, total);
        int tCounter = 0;
        //循环随机宝箱概率
        for (int i = 0; i < length; i++)
        {
            tCounter += int.Parse(_GetValueByPropertyName(itemList[i], StoreKey.rate));
            if (rondom < tCounter)
            {
               
                temp = itemList[i];
                break;
            }
        }
        // The item column holds "itemId&num".
        string itemId = _GetValueByPropertyName(temp, StoreKey.item).Split('&')[0];
        string num = _GetValueByPropertyName(temp, StoreKey.item).Split('&')[1];
        string rate = DataSingleton<RaffleItemMgr>.instance.GetRateBystr(IdStr, bags);

        // Item ids starting with "13" are swapped for the id that PackageMgr.GetTargetThingId
        // returns.
        if (itemId.IndexOf("13") == 0)
        {
            itemId = PackageMgr.instance.GetTargetThingId(itemId);
        }
            
        temp = itemId + "&" + num + "&" + rate;
        
        return temp;

    }
}
