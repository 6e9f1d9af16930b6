/*
 * Fills the bound context of the cumulative recharge reward page from the ActivityRewardMgr,
 * UserPayActivityMgr and LocalizationMgr singletons. OnAwake creates the context and subscribes to
 * two Messenger events. OnPreBringIn and the "UpDatePageCumulativeChargeData" event run
 * WBindLJCZData, which sets the header values and then calls BindData; the "ChangeLJCZReward"
 * event runs BindData only. BindData turns each reward record into a CumulativeChargeReward with
 * its items and state flags. It then trims surplus rows from the bound list and starts a coroutine
 * that copies the new rows in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PageCumulativeCharge : ChildTweenPage
{  
    /// <summary>
    /// Created once in OnAwake and bound to itemData; every later refresh writes into this same
    /// instance.
    /// </summary>
    private CumulativeChargeContext cumulativeChargeContext;
    public UIScrollView usv;
    public override void OnAwake()
    {
        base.OnAwake();
        cumulativeChargeContext = new CumulativeChargeContext();
        itemData.SetContext(cumulativeChargeContext);
        // Each listener added here has a matching RemoveListener in OnDestroy, so the destroyed
        // page stops receiving these events.
        Messenger<string>.AddListener("ChangeLJCZReward", ChangeLJCZReward);
        Messenger.AddListener("UpDatePageCumulativeChargeData", WBindLJCZData);
    }
    void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangeLJCZReward", ChangeLJCZReward);
        Messenger.RemoveListener("UpDatePageCumulativeChargeData", WBindLJCZData);
    }
    /// <summary>
    /// Rebuilds only the reward rows. The header values and activityId keep what the last
    /// WBindLJCZData set, and the id argument is not used.
    /// </summary>
    void ChangeLJCZReward(string RewardId)
    {
        BindData();
    }
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        WBindLJCZData();
    }
    void WBindLJCZData()
    {        
        string content = DataSingleton<UserPayActivityMgr>.instance.GetByID(DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID).descrip;
        // Set before BindData runs, because BindData copies this activityId into every reward row.
        cumulativeChargeContext.activityId = DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID;
        cumulativeChargeContext.ActivityContent = content;
        cumulativeChargeContext.RechargeRMB = DataSingleton<ActivityRewardMgr>.instance.TotalRecharge;
        // The label is the recharge amount followed by the localized money_type text, joined as
        // strings.
        cumulativeChargeContext.RechargeRMBLable = cumulativeChargeContext.RechargeRMB + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
        cumulativeChargeContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.LJCZActivityTime;
        BindData();
    }    

    void BindData()
    {
        List<CumulativeChargeReward> rewardlist = new List<CumulativeChargeReward>();
        List<object> datalist = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.LJCZRewardList);      
        for (int i = 0; i < datalist.Count; i++)
        {
            // Each record must be a string-keyed dictionary holding "id" and "state". Anything
            // else makes data null, and the next lines then throw.
            Dictionary<string, object> data = datalist[i] as Dictionary<string, object>;
            CumulativeChargeReward reward = new CumulativeChargeReward();
            reward.RewardId = data["id"].ToString();
            reward.activityId = cumulativeChargeContext.activityId;
            reward.RMBNumber = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.number.ToString());
            reward.RMBNumberLable = reward.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            string rewards = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.rewards.ToString());
            //解析 获取集合
            for (int j = 0; j < rewards.Split(';').Length; j++)
            {
                BaseItemContext item = new BaseItemContext();
                string cid = rewards.Split(';')[j].Split('&')[0];
                // Both sprite names take the last character of the item id, so an id ending in 3
                // gives "head_box031a" and "head_box03b".
                item.StepBorder = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
                item.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
                item.CID = cid;
                // Each ';' entry must contain '&' with the amount after it; an entry without one
                // throws IndexOutOfRangeException here.
                item.Amount = rewards.Split(';')[j].Split('&')[1];
                item.press = OnPressItem;
                item.pressUp = OnPressUpItem;
                reward.RewardList.Add(item);
            }
            // The state must parse as an int or this line throws. A numeric value other than "0"
            // to "3" passes here, but the switch below then sets none of the four flags.
            reward.CurrentState = int.Parse(data["state"].ToString());
            // Each known state makes exactly one flag true: "0" CanGetReward, "1" GotReward, "2"
            // NoGetReward, "3" ExpiredReward.
            switch (data["state"].ToString())
            {
                case "0":
                    reward.CanGetReward = true;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "1":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = true;
                    reward.ExpiredReward = false;
                    break;
                case "2":
                    reward.CanGetReward = false;
                    reward.NoGetReward = true;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "3":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = true;
                    break;
            }
            rewardlist.Add(reward);
        }
        int rewarddadtacount = rewardlist.Count;
        // Removes rows from the end until the bound list is no longer than the new one. With 5
        // bound rows and 3 new ones, indices 4 and 3 are removed, leaving 3.
        if (cumulativeChargeContext.RewardList.Count > rewarddadtacount)
        {
            int len = cumulativeChargeContext.RewardList.Count;
            int num = len - rewarddadtacount;
            for (int i = len - 1; i > rewarddadtacount - 1; i--)
            {
                cumulativeChargeContext.RewardList.Remove(cumulativeChargeContext.RewardList.GetItem(i));
            }
        }
        // The copy runs as a coroutine started on this page, so it is tied to this MonoBehaviour's
        // lifetime.
        StartCoroutine(Tools.DelayCopyContextList(rewardlist, cumulativeChargeContext.RewardList, 0));
        if (usv)
        {
            usv.ResetPosition();
        }
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}
