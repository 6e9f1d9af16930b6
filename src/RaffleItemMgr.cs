/*
 * Holds the raffle item table from type_raffleitem.txt, whose rows carry id, bags, item and rate
 * columns, along with player raffle state such as the ids already drawn. Bag queries scan every
 * row of IdDataDic, and where several rows match a single-value lookup the last one enumerated
 * wins. FirstOrTenthGetReward builds a weighted candidate list and rolls against the summed rates.
 * The candidates come either from the bag minus ids already in LuckDrawIDs or from a guaranteed
 * bag. IsNed10GetReward picks between the two by checking LuckDrawIDs, so earlier draws must be
 * recorded through SetLuckDrawIDs or AddLuckDrawIDS before drawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaffleItemMgr : DataSingleton<RaffleItemMgr>
{
    /// <summary>
    /// 招财猫的数目
    /// </summary>
    public int CDataNumber;
    /// <summary>
    /// 储值抽奖的数目
    /// </summary>
    public int RechargetLDNumber;
    /// <summary>
    /// 随机出来的奖励
    /// (当Bags相同时)
    /// </summary>
    public string rewardData = string.Empty;
    /// <summary>
    /// 抽取的IDS
    /// </summary>
    public List<string> LuckDrawIDs = new List<string>();
    /// <summary>
    /// 充值
    /// </summary>
    public string DailyRecharget = string.Empty;
    /// <summary>
    /// 时间
    /// </summary>
    public string ActivityLuckDrawTime = string.Empty;
    /// <summary>
    /// 抽奖记录
    /// </summary>
    public List<object> LuckDrawRecordList = new List<object>();
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_raffleitem.txt");
    }
    /// <summary>
    /// 得到一个List
    /// </summary>
    public List<object> GetRewardDataByBag(string bags)
    {
        // Each matching row goes in as its own column dictionary boxed as object, and callers cast
        // it back to Dictionary<string, string>; an unknown bag gives an empty list.
        List<object> rewardData = new List<object>();
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValuePair in this.IdDataDic)
        {
            if (keyValuePair.Value[RaffleItemKey.bags.ToString()] == bags)
            {
                rewardData.Add(keyValuePair.Value);
            }
        }
        return rewardData;
    }
    /// <summary>
    /// 设置获取到的ids
    /// </summary>
    public void SetLuckDrawIDs(List<object> datas)
    {
        // Appends without clearing, so repeated calls accumulate and duplicate ids are kept.
        for (int i = 0; i < datas.Count; i++)
        {
            LuckDrawIDs.Add(datas[i].ToString());
        }
    }
    public void AddLuckDrawIDS(string Ids)
    {
        LuckDrawIDs.Add(Ids);
    }
    public List<string> GetItemsByBags(string bags)
    {
        List<string> itemList = new List<string>();
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValuePair in this.IdDataDic)
        {
            if (keyValuePair.Value[RaffleItemKey.bags.ToString()] == bags)
            {
                itemList.Add(keyValuePair.Value[RaffleItemKey.item.ToString()]);
            }
        }
        return itemList;
    }
    /// <summary>
    /// 随机的Id
    /// </summary>
    public List<string> GetRandomItemsByBags(string bags)
    {
        List<string> itemList = GetItemsByBags(bags);
        List<string> itemRandomList = new List<string>();
        int totalNum = itemList.Count;
        for (int i = 0; i < totalNum; i++)
        {

            // Unity's integer Random.Range excludes its upper bound, so the index always falls
            // among the items still left; with 3 items the picks come from 0..2, then 0..1, then
            // 0, giving a random permutation.
            int index = UnityEngine.Random.Range(0, totalNum - i);
            itemRandomList.Add(itemList[index]);
            // Remove drops the first equal string; with duplicate items that is still an equal
            // value, so each occurrence appears once in the output.
            itemList.Remove(itemList[index]);
        }
        return itemRandomList;
    }
    public string GetRateBystr(string Str, string bags)
    {
        string rate = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValuePair in this.IdDataDic)
        {
            // Matches when the item text merely contains Str; the last matching row's rate is
            // returned, or an empty string if none match.
            if (keyValuePair.Value[RaffleItemKey.item.ToString()].Contains(Str) && keyValuePair.Value[RaffleItemKey.bags.ToString()] == bags)
            {
                rate = keyValuePair.Value[RaffleItemKey.rate.ToString()];
            }
        }
        return rate;
    }
    /// <summary>
    /// 根据包和物品，获得Id
    /// </summary>
    string GetRewardIdByBagsAndItems(string Bags, string Items)
    {
        string id = string.Empty;
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValuePair in this.IdDataDic)
        {
            // Both columns must match exactly; the result is the last matching id, or an empty
            // string when that item has no row in the bag.
            if (keyValuePair.Value[RaffleItemKey.bags.ToString()] == Bags && keyValuePair.Value[RaffleItemKey.item.ToString()] == Items)
            {
                id = keyValuePair.Value[RaffleItemKey.id.ToString()];
            }
        }

        return id;
    }
    /// <summary>
    /// 是否十连抽
    /// </summary>
    public bool IsNed10GetReward()
    {
        bool temp = true;

        // Both bag names come from the raffle activity's row in RaffleMgr, looked up by its
        // activity id.
        string activityID = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_raffle").activityId;
        string Bags1 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityID, RaffleKey.bags1.ToString());
        string Bags2 = DataSingleton<RaffleMgr>.instance._GetValueByPropertyName(activityID, RaffleKey.bags2.ToString());

        List<string> ListID = new List<string>();
        // ListID maps each Bags2 item to the id of the Bags1 row holding the same item, so it
        // lists the Bags1 ids whose items also appear in Bags2.
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValuePair in this.IdDataDic)
        {
            if (keyValuePair.Value[RaffleItemKey.bags.ToString()] == Bags2)
            {
                ListID.Add(GetRewardIdByBagsAndItems(Bags1, keyValuePair.Value[RaffleItemKey.item.ToString()]));
            }
        }
        // Any recorded draw found in ListID makes the result false; with no draws recorded it
        // stays true.
        for (int i = 0; i < LuckDrawIDs.Count; i++)
        {
            for (int j = 0; j < ListID.Count; j++)
            {
                if (LuckDrawIDs[i] == ListID[j])
                {
                    temp = false;
                }
            }

        }
        return temp;
    }
    /// <summary>
    /// 得到一次Reward
    /// 如果是十连抽有低保证则必定出
    /// </summary>
    public string FirstOrTenthGetReward(string Bags, string Bags1, bool IsFirst = true)
    {

        string id = string.Empty;
        List<object> rewardDatasList = GetRewardDataByBag(Bags);
        List<LuckDrawModel> luckDrawModelList = new List<LuckDrawModel>();
        // The ordinary pool is used only for a non-first draw after a guaranteed id was drawn; a
        // first draw, or any draw while no guaranteed id is recorded, uses the guaranteed pool
        // below.
        if (!IsFirst && !IsNed10GetReward())
        {
            for (int i = 0; i < rewardDatasList.Count; i++)
            {
                Dictionary<string, string> rewardData = rewardDatasList[i] as Dictionary<string, string>;
                bool Temp = false;
                // Rows whose id is already in LuckDrawIDs are left out, so this pool never offers
                // an id twice.
                for (int j = 0; j < LuckDrawIDs.Count; j++)
                {
                    if (rewardData[RaffleItemKey.id.ToString()] == LuckDrawIDs[j])
                    {
                        Temp = true;
                    }
                }
                if (!Temp)
                {
                    LuckDrawModel luckDrawModel = new LuckDrawModel();
                    // int.Parse throws FormatException when the rate column is not a whole number.
                    luckDrawModel.RewardRate = int.Parse(rewardData[RaffleItemKey.rate.ToString()]);
                    luckDrawModel.RewardID = rewardData[RaffleItemKey.id.ToString()];
                    luckDrawModelList.Add(luckDrawModel);
                }
            }
        }
        else
        {
            string bag1 = Bags1;
            // When Bags1 is "0" the guaranteed pool falls back to Bags itself.
            if (Bags1 == "0")
            {
                bag1 = Bags;
            }
            rewardDatasList = GetRewardDataByBag(bag1);

            // At most the first ten rows in enumeration order become candidates; a bag with 4 rows
            // gives 4.
            int CertainCount = 10;
            if (rewardDatasList.Count < CertainCount)
            {
                CertainCount = rewardDatasList.Count;
            }
            for (int i = 0; i < CertainCount; i++)
            {
                Dictionary<string, string> rewardData = rewardDatasList[i] as Dictionary<string, string>;
                if (rewardData[RaffleItemKey.bags.ToString()].ToString() == bag1)
                {
                    LuckDrawModel luckDrawModel = new LuckDrawModel();
                    luckDrawModel.RewardRate = int.Parse(rewardData[RaffleItemKey.rate.ToString()]);
                    // The weight comes from the bag1 row but the id from the Bags row with the
                    // same item, so the result is a main-bag id, empty if Bags lacks that item.
                    luckDrawModel.RewardID = GetRewardIdByBagsAndItems(Bags, rewardData[RaffleItemKey.item.ToString()]);
                    luckDrawModelList.Add(luckDrawModel);
                }
            }
        }
        int RewardRate = 0;
        for (int i = 0; i < luckDrawModelList.Count; i++)
        {
            RewardRate = RewardRate + luckDrawModelList[i].RewardRate;
        }
        // Rolls an integer from 0 up to but not including the summed rate; for rates 5, 3 and 2
        // the roll lies in 0..9.
        int CurrenctRate = UnityEngine.Random.Range(0, RewardRate);

        int DelaTemp = 0;

        // Walks running totals and stops at the first one the roll does not exceed: a roll of 7
        // passes 5, stops at 8 and returns the second id. With no candidates nothing is picked and
        // the id stays empty.
        for (int i = 0; i < luckDrawModelList.Count; i++)
        {
            DelaTemp = DelaTemp + luckDrawModelList[i].RewardRate;
            if (CurrenctRate <= DelaTemp)
            {
                id = luckDrawModelList[i].RewardID;
                break;
            }
        }

        return id;
    }
    public bool IsGoldDiamond(string id)
    {
        return id == "28";
    }
}
