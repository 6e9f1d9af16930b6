/*
 * Tracks the growth fund: whether the player has bought it and which levels' rewards have been
 * claimed. InitData loads the type_growupFund.txt table through LoadDataSyn. SetData takes a
 * server response and either records one newly claimed level or rebuilds the whole claimed list.
 * Buy applies a purchase response to the user's properties and to the stored purchase flag. Both
 * methods read that flag through UserMgr, so SetData reflects the latest value that Buy wrote.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GrowupFundMgr : DataSingleton<GrowupFundMgr>
{
    public object curData;
    public bool isBuy;
    public List<string> getRewardList = new List<string>();
    public string CurActivityId = string.Empty;

    public GrowupFundMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_growupFund.txt");
    }

    /// <summary>
    /// 记录已领取奖励的等级
    /// </summary>
    public void SetData(object datas)
    {
        curData = datas;
        // Any stored value other than "0" counts as bought, including an empty string.
        isBuy = DataSingleton<UserMgr>.instance.GetValue(UserKey.isBuyGrowupFund.ToString()) != "0";

        Dictionary<string, object> dicData = curData as Dictionary<string, object>;
        object rewardData = dicData["data"];

        // A single object under "data" is one new claim and is appended only if its level is not
        // already listed; a list is the full claim set and replaces the current contents.
        if (rewardData is Dictionary<string, object>)
        {
            Dictionary<string, object> dicReward = rewardData as Dictionary<string, object>;
            string lv = dicReward["lv"].ToString();
            if (!getRewardList.Contains(lv))
            {
                getRewardList.Add(lv);
            }
        }
        else
        {
            getRewardList.Clear();
            List<object> lstReward = rewardData as List<object>;
            foreach (object oReward in lstReward)
            {
                Dictionary<string, object> dicReward = oReward as Dictionary<string, object>;
                getRewardList.Add(dicReward["lv"].ToString());
            }
        }
    }

    /// <summary>
    /// 购买成长基金
    /// </summary>
    public void Buy(object datas)
    {
        Dictionary<string, object> dicData = datas as Dictionary<string, object>;
        Dictionary<string, object> data = dicData["data"] as Dictionary<string, object>;

        DataSingleton<UserMgr>.instance.UpdateUserProperty(data);
        string succ = data["succ"].ToString();
        DataSingleton<UserMgr>.instance.SetValue(UserKey.isBuyGrowupFund.ToString(), succ, true);

        isBuy = succ == "1";
        if (isBuy)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功！"));
        }
    }
}
