/*
 * Loads the rank reward table and maps a player's rank to the value in the requested column of one
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankRewardMgr : DataSingleton<RankRewardMgr>
{
    public List<object> MaxPowerList = new List<object>();
    public string Pvp50State = string.Empty;
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_rankRewards.txt");
    }
    /// <summary>
    /// 得到排行榜(战力，等级)
    /// </summary>
    public string GetRankingReward(int MyRank, RankRewardKey rrKey)
    {
        string reward = string.Empty;
        int rankCont = 0;
        List<object> rewardData = new List<object>();
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in this.IdDataDic)
        {
            rewardData.Add(keyValue.Value);
            // rankCont counts rows whose rank threshold is below the player's rank and then serves
            // as a list position, which selects the intended row only when rows enumerate in
            // ascending rank order. With thresholds 1, 10 and 50, rank 20 gives 2, the third row.
            if (MyRank > int.Parse(keyValue.Value[RankRewardKey.rank.ToString()]))
            {
                rankCont = rankCont + 1;
            }
        }
        // A rank beyond every threshold makes the count equal the row total, and the result is
        // "0".
        if (rewardData.Count > rankCont)
        {
            Dictionary<string, string> pairData = rewardData[rankCont] as Dictionary<string, string>;
            reward = pairData[rrKey.ToString()].ToString();
        }
        else
        {
            reward = "0";
        }
        return reward;
    }
    /// <summary>
    /// 得到目标奖励排名
    /// </summary>
    public string GetTargetRankReward(int myRank, RankRewardKey rrKey)
    {
        string reward = string.Empty;
        int rankCont = 0;
        List<object> rewardData = new List<object>();
        foreach (KeyValuePair<string, Dictionary<string, string>> keyValue in this.IdDataDic)
        {
            rewardData.Add(keyValue.Value);
            if (myRank  > int.Parse(keyValue.Value[RankRewardKey.rank.ToString()]))
            {
                rankCont = rankCont + 1;
            }
        }
        // Steps back one row to the highest threshold already passed, so rank 20 with thresholds
        // 1, 10 and 50 reads the second row; a rank of 1 or less passes none and reads the first
        // row.
        if (rankCont != 0)
        {
            Dictionary<string, string> pairData = rewardData[rankCont - 1] as Dictionary<string, string>;
            reward = pairData[rrKey.ToString()].ToString();
        }
        else
        {
            Dictionary<string, string> pairData = rewardData[rankCont] as Dictionary<string, string>;
            reward = pairData[rrKey.ToString()].ToString();
        }

        return reward;
    }
}
