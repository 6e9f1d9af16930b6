/*
 * Turns server responses for paid and event activities into client state and UI actions. Each
 * handler takes a response object that must be a string-keyed dictionary. It reads the nested
 * "data" dictionary and copies the keys it knows into singleton managers such as
 * ActivityRewardMgr, RaffleItemMgr, StoreMgr, StaffLevelUpMgr and IAPMgr. Most handlers also
 * refresh a red-point flag through UserPayActivityMgr.SetRedPoint. They then choose one outcome:
 * broadcast a Messenger event, open the outer pay-activity page, or open the activity's own child
 * page. For most reward activities the choice goes in this order: a claim key ("id", or "day" for
 * login) means a claim result; otherwise a matching UserPayActivityMgr.waitRequestId opens the
 * outer page; otherwise the child page is brought up. Granted items under "rewards" go to
 * UserMgr.UpdateAndShowRewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HttpCallBack
{
    #region 获取活动信息
    /// <summary> 获取每日充值活动数据 </summary>
    public void GetActivityMRCZData(object datas)
    {
        // Precondition: datas must be a Dictionary<string, object>, because the as-cast gives null
        // for any other type. A response without "data" skips every state update and goes straight
        // to the heartbeat at the end of the method.
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("curOpenDay"))
            {
                // int.Parse needs curOpenDay to be an integer string; a value such as "3" stores 3
                // as the current day of the daily recharge activity.
                DataSingleton<ActivityRewardMgr>.instance.MRCZActivityCurDay = int.Parse(diData["curOpenDay"].ToString());
                Debug.Log("现在进行天数:" + DataSingleton<ActivityRewardMgr>.instance.MRCZActivityCurDay);
            }
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.MRCZRewardList = liData;
            }
            if(diData.ContainsKey("recharge"))
            {
                // The recharge amount is kept as the raw string from the response, with no numeric
                // parsing.
                DataSingleton<ActivityRewardMgr>.instance.DailyRechargeRMB = diData["recharge"].ToString();
            }
            // Both keys must be present. With only one of them, MRCZActivityTime keeps the value
            // from an earlier response.
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.MRCZActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            // The red point for "type_activity_mrcz" comes from MRCZRedPoint with the claimed id,
            // or with "0" when no id came back. The third argument is
            // DailyRechargeMgr.CurActivityId, not a value from this response.
            if (diData.ContainsKey("id"))
            {
                Debug.Log("id:" + diData["id"].ToString());
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_mrcz", DataSingleton<ActivityRewardMgr>.instance.MRCZRedPoint(diData["id"].ToString()), DataSingleton<DailyRechargeMgr>.instance.CurActivityId);
            }
            else
            {
                Debug.Log("无id");
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_mrcz", DataSingleton<ActivityRewardMgr>.instance.MRCZRedPoint("0"), DataSingleton<DailyRechargeMgr>.instance.CurActivityId);
            }

            // Three outcomes. An id marks a claim result, and ChangeMRCZReward carries that id to
            // listeners. Without an id, a waitRequestId of "8890" opens the outer pay-activity
            // page, but only when MainPageMgr exists. Any other case brings up the
            // PageDailyRecharge child page.
            if(diData.ContainsKey("id"))
                Messenger<string>.Broadcast("ChangeMRCZReward", diData["id"].ToString());
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8890")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                // isExist is true only when the pay-activity container already holds
                // PageDailyRecharge. In that case UpdatePageDailyRechargeData is broadcast before
                // BringPage runs again for the same page name.
                bool isExist = MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null
                    && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageDailyRecharge";
                if(isExist)
                    Messenger.Broadcast("UpdatePageDailyRechargeData");
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageDailyRecharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            // Rewards are applied after the page or broadcast step. A claim response can therefore
            // both update the entry through ChangeMRCZReward and show the granted items.
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
        }
        // This runs on every call, even when "data" is missing. Within this file it is the only
        // unconditional heartbeat; the continuous-recharge handlers send one only when rewards
        // arrive.
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
    }

    /// <summary> 获取累计充值活动数据 </summary>
    public void GetActivityLJCZData(object datas)
    {
        // Same layout as the daily recharge handler, without a current-day field. The red point's
        // third argument here is ActivityRewardMgr.LJCZActivityID.
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.LJCZRewardList = liData;
            }
            // The red point is computed before TotalRecharge and LJCZActivityTime are written
            // below, so it runs while those fields still hold values from earlier responses.
            if(diData.ContainsKey("id"))
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_ljcz", DataSingleton<ActivityRewardMgr>.instance.LJCZRedPoint(diData["id"].ToString()), DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID);
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_ljcz", DataSingleton<ActivityRewardMgr>.instance.LJCZRedPoint("0"), DataSingleton<ActivityRewardMgr>.instance.LJCZActivityID);
            }
            if(diData.ContainsKey("recharge"))
            {
                // GetActivityLXCZData writes this same TotalRecharge field. Whichever of the two
                // responses is handled last decides the stored value.
                DataSingleton<ActivityRewardMgr>.instance.TotalRecharge = diData["recharge"].ToString();
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LJCZActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            // 累计充值奖励
            if(diData.ContainsKey("id"))
            {
                // A claim id broadcasts ChangeLJCZReward. Without an id, "8891" in waitRequestId
                // opens the outer page; otherwise PageCumulativeCharge is brought up.
                Messenger<string>.Broadcast("ChangeLJCZReward", diData["id"].ToString());
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8891")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                // Messenger event names are plain strings. Listeners must register this exact
                // spelling, "UpDatePageCumulativeChargeData", with its capital D.
                bool isExist = MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null
                    && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageCumulativeCharge";
                if(isExist)
                    Messenger.Broadcast("UpDatePageCumulativeChargeData");
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeCharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                // Unlike the daily and continuous recharge handlers, this path sends no heartbeat
                // after rewards.
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
        }
    }

    /// <summary> 获取连续充值活动数据 </summary>
    public void GetActivityLXCZData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        // isShowFin becomes true only when the top-level bigRewardState, read from the outer
        // dictionary and not from "data", equals "0". Later steps can still clear it.
        bool isShowFin = false;
        int rewardsListCount = 0;
        if(diDatas.ContainsKey("bigRewardState") && diDatas["bigRewardState"].ToString().Equals("0"))
        {
            Debug.Log("连续充值有最终奖励");
            isShowFin = true;
        }

        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.LXCZRewardList = liData;
                // rewardsListCount stays 0 when the response has no list. The days check below
                // then cannot clear isShowFin for any non-negative day count.
                rewardsListCount = liData.Count;
            }
            if(diData.ContainsKey("days"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LXCZDays = diData["days"].ToString();
                // days must be an integer string. If the day count is below the number of reward
                // entries, the final reward is not flagged. Example: 7 entries and days "5" gives
                // 5 < 7, so isShowFin is false; days "7" leaves it as it was.
                if(int.Parse(DataSingleton<ActivityRewardMgr>.instance.LXCZDays) < rewardsListCount)
                {
                    isShowFin = false;
                }
            }
            // isShowFin only affects the red point when no id is present. For a claim response,
            // only LXCZRedPoint(id) decides the flag.
            if(diData.ContainsKey("id"))
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_lxcz", DataSingleton<ActivityRewardMgr>.instance.LXCZRedPoint(diData["id"].ToString()), DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId);
            }
            else
            {
                // The red point is on if LXCZRedPoint("0") returns true or a final reward is
                // pending. Example: LXCZRedPoint false with bigRewardState "0" and days equal to
                // the list length still shows the dot.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_lxcz", DataSingleton<ActivityRewardMgr>.instance.LXCZRedPoint("0") || isShowFin, DataSingleton<ContinuousRechargeMgr>.instance.CurActivityId);
            }
            if(diData.ContainsKey("chestState"))
            {
                // chestState is stored as a string. GetLXCZChestRewardData overwrites the same
                // field with "1" after a chest claim.
                DataSingleton<ActivityRewardMgr>.instance.LXCastState = diData["chestState"].ToString();
            }
            if(diData.ContainsKey("recharge"))
            {
                DataSingleton<ActivityRewardMgr>.instance.TotalRecharge = diData["recharge"].ToString();
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LXCZActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            // 连续充值奖励
            if(diData.ContainsKey("id"))
            {
                // A claim id broadcasts ChangeLXCZReward. Without an id, "8892" in waitRequestId
                // opens the outer page; otherwise PageContinuousRecharge is brought up, after
                // RebrushLXCZData when that page is already the current one.
                Messenger<string>.Broadcast("ChangeLXCZReward", diData["id"].ToString());
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8892")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                bool isExist = MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null
                    && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageContinuousRecharge";
                if(isExist)
                    Messenger.Broadcast("RebrushLXCZData");
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageContinuousRecharge", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
                // The heartbeat is sent only when rewards were granted, not on plain data loads.
                MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
            }

            // 今日充值
            if(diData.ContainsKey("dailyRecharge"))
            {
                // dailyRecharge goes to the page as a string, whichever branch ran above.
                Messenger<string>.Broadcast("PageContinuousRechargeSetTodayRecharge", diData["dailyRecharge"].ToString());
            }

            // 是否有最终奖励
            if(diDatas.ContainsKey("bigRewardState"))
            {
                Debug.Log("有状态:" + diDatas["bigRewardState"]);
                // The raw bigRewardState is forwarded to the page. This happens only inside the
                // "data" block, even though the key is read from the outer dictionary.
                Messenger<string>.Broadcast("PageContinuousRechargeSetFinalRewardState", diDatas["bigRewardState"].ToString());
            }
        }
    }

    /// <summary> 获取连续充值活动宝箱奖励数据 </summary>
    public void GetLXCZChestRewardData(object datas)
    {
        // Handles a chest claim. Nothing changes unless "data" holds "rewards"; a response without
        // them is ignored entirely.
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;

            if(diData.ContainsKey("rewards"))
            {
                // The chest state is set to "1" before the broadcasts below, and the final-reward
                // state broadcast uses the same "1".
                DataSingleton<ActivityRewardMgr>.instance.LXCastState = "1";
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);

                Messenger.Broadcast("RebrushLXCZData");//连续充值活动刷新数据
                Messenger<string>.Broadcast("PageContinuousRechargeSetFinalRewardState", "1");//最终奖励状态

                // The heartbeat follows the reward update and both broadcasts, as in the rewards
                // path of GetActivityLXCZData.
                MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(false);
            }
        }
    }

    /// <summary> 获取抽奖活动数据(充值抽奖) </summary>
    public void GetActivityLuckDrawData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("ids"))
            {
                List<object> liData = diData["ids"] as List<object>;
                // The ids list goes to SetLuckDrawIDs first. A single "id" in the same response is
                // passed to AddLuckDrawIDS afterwards, so the add follows the replace.
                DataSingleton<RaffleItemMgr>.instance.SetLuckDrawIDs(liData);
            }
            int currCount = 0;
            if(diData.ContainsKey("count"))
            {
                // count must be an integer string. It is stored as CDataNumber and also as a local
                // copy.
                DataSingleton<RaffleItemMgr>.instance.CDataNumber = int.Parse(diData["count"].ToString());
				currCount = int.Parse(diData["count"].ToString());
            }

            int totalCount = 0;
            if(diData.ContainsKey("totalCount"))
            {
                // totalCount must be an integer string and is stored as RechargetLDNumber.
                DataSingleton<RaffleItemMgr>.instance.RechargetLDNumber = int.Parse(diData["totalCount"].ToString());
                totalCount = int.Parse(diData["totalCount"].ToString());
            }

            if(diData.ContainsKey("id"))
            {
                // id marks a draw. It is handed to AddLuckDrawIDS after any count from this
                // response has already been written to CDataNumber.
                DataSingleton<RaffleItemMgr>.instance.AddLuckDrawIDS(diData["id"].ToString());
                currCount = DataSingleton<RaffleItemMgr>.instance.CDataNumber;
            }
            if(diData.ContainsKey("recharge"))
            {
                DataSingleton<RaffleItemMgr>.instance.DailyRecharget = diData["recharge"].ToString();
            }
            // The raffle red point takes no id. It runs after the ids, count, total and recharge
            // of this response are stored, with an empty string as the third argument.
            DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_raffle", DataSingleton<ActivityRewardMgr>.instance.CZCJRedPoint(), "");

            // startTime with endTime gives a formatted range. startTime alone gives the localized
            // "永久开启" text. With no startTime, ActivityLuckDrawTime keeps its earlier value.
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<RaffleItemMgr>.instance.ActivityLuckDrawTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            if(diData.ContainsKey("startTime") && !diData.ContainsKey("endTime"))
            {
                DataSingleton<RaffleItemMgr>.instance.ActivityLuckDrawTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久开启");
            }
            if(diData.ContainsKey("records"))
            {
                List<object> liData = diData["records"] as List<object>;
                // The draw records list replaces LuckDrawRecordList only when present, so a
                // response without records keeps the earlier list.
                DataSingleton<RaffleItemMgr>.instance.LuckDrawRecordList = liData;
            }

            // Here the branch depends on "rewards", not on "id". Granted items are applied and
            // rebrushLuckDraw is broadcast. Without rewards, "8894" opens the outer page;
            // otherwise PageLuckDraw is brought up.
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
                Messenger.Broadcast("rebrushLuckDraw");
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8894")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                // This check includes MainPageMgr.IsExist. rebrushLuckDraw is broadcast before
                // BringPage only when the container already shows PageLuckDraw.
                bool isExist = MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null
                    && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageLuckDraw";
                if(isExist)
                    Messenger.Broadcast("rebrushLuckDraw");
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageLuckDraw", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
        }
    }

    /// <summary> 活动单日消费数据 </summary>
    public void GetActivityDRXFData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                // The list, the red point for "type_activity_mrxf" (claimed id or "0") and the
                // consumed amount are stored. The red point's third argument is an empty string.
                DataSingleton<ActivityRewardMgr>.instance.DRXHRewardList = liData;
            }
            if(diData.ContainsKey("id"))
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_mrxf", DataSingleton<ActivityRewardMgr>.instance.DRXFRedPoint(diData["id"].ToString()), "");
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_mrxf", DataSingleton<ActivityRewardMgr>.instance.DRXFRedPoint("0"), "");
            }
            if(diData.ContainsKey("consume"))
            {
                // consume is stored as the raw string from the response.
                DataSingleton<ActivityRewardMgr>.instance.DRXHDiamonds = diData["consume"].ToString();
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.DRXHActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            if(diData.ContainsKey("id"))
            {
                // A claim id broadcasts ChangeDRXFReward. Without an id, "8895" opens the outer
                // page; otherwise PageSingleDayConsumption is brought up with no refresh broadcast
                // first.
                Messenger<string>.Broadcast("ChangeDRXFReward", diData["id"].ToString());
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8895")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageSingleDayConsumption", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                // Rewards are applied after the claim broadcast or page open, in the same order as
                // the recharge handlers.
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
        }
    }

    /// <summary> 活动累计消费数据 </summary>
    public void GetActivityLJXFData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.LJXFRewardList = liData;
            }
            if(diData.ContainsKey("id"))
            {
                // Same flow as the single-day consumption handler, using the "type_activity_ljxf"
                // red point and the LJXF fields.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_ljxf", DataSingleton<ActivityRewardMgr>.instance.LJXFRedPoint(diData["id"].ToString()), "");
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_ljxf", DataSingleton<ActivityRewardMgr>.instance.LJXFRedPoint("0"), "");
            }
            if(diData.ContainsKey("consume"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LjXFDiamonds = diData["consume"].ToString();
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LJXFActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            if(diData.ContainsKey("id"))
            {
                // A claim id broadcasts ChangeLJXFReward. Without an id, "8896" opens the outer
                // page; otherwise PageCumulativeConsumption is brought up.
                Messenger<string>.Broadcast("ChangeLJXFReward", diData["id"].ToString());
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8896")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeConsumption", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
        }
    }

    /// <summary> 活动聚宝盆 </summary>
    public void GetActivityJBPData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;

        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.JBPRewardList = liData;
            }
            if(diData.ContainsKey("id"))
            {
                // The red point for "type_cornucopia" uses the claimed id, or "0" when no id came
                // back.
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_cornucopia", DataSingleton<ActivityRewardMgr>.instance.JBPRedPoint(diData["id"].ToString()), "");
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_cornucopia", DataSingleton<ActivityRewardMgr>.instance.JBPRedPoint("0"), "");
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.JBPActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
                // Besides the formatted range, the raw endTime string is kept in JBPEndTime.
                DataSingleton<ActivityRewardMgr>.instance.JBPEndTime = diData["endTime"].ToString();
            }
            if(diData.ContainsKey("recharge"))
            {
                DataSingleton<ActivityRewardMgr>.instance.JBPRecharget = diData["recharge"].ToString();
            }
            // Here rewards are applied before the id branch, while most handlers above apply them
            // last.
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
            // 聚宝盆
            if(diData.ContainsKey("id"))
            {
                // With an id, a "diam" key picks the chest-purchase path: diamonds are set first,
                // then JBPBuyChest is broadcast. An id without diam broadcasts JBPGetDiamous.
                if(diData.ContainsKey("diam"))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.diam, diData["diam"].ToString(), true);
                    Messenger<string>.Broadcast("JBPBuyChest", diData["id"].ToString());
                }
                else
                {
                    Messenger<string>.Broadcast("JBPGetDiamous", diData["id"].ToString());
                }
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8901")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                // This is reached when there is no id and waitRequestId is not "8901".
                // UpdatePageComucopiaData is broadcast only if PageComucopia is already the
                // container's page, and then the page is brought up.
                bool isExist = MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity != null
                    && MonoSingleton<MainPageMgr>.instance.Context.pagePayActivity.VipPageName == "PageComucopia";
                if(isExist)
                    Messenger.Broadcast("UpdatePageComucopiaData");
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageComucopia", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
        }
    }

    /// <summary> 累计登录 </summary>
    public void GetActivityLJDLData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;

        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;

            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.LJDLRewardList = liData;
            }
            // This activity uses "day" instead of "id" as its claim key, both for the "type_ljdl"
            // red point and for the branch below.
            if(diData.ContainsKey("day"))
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_ljdl", DataSingleton<ActivityRewardMgr>.instance.LJDLRedPoint(diData["day"].ToString()), "");
            }
            else
            {
                DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_ljdl", DataSingleton<ActivityRewardMgr>.instance.LJDLRedPoint("0"), "");
            }
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<ActivityRewardMgr>.instance.LJDLActivityTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            if(diData.ContainsKey("day"))
            {
                // A claimed day broadcasts ChangeLJDLReward. Without a day, "8897" opens the outer
                // page; otherwise PageCumulativeLanding is brought up.
                Messenger<string>.Broadcast("ChangeLJDLReward", diData["day"].ToString());
            }
            else if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8897")
            {
                if(MonoSingleton<MainPageMgr>.IsExist())
                    MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
            }
            else
            {
                MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageCumulativeLanding", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
            }
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
            }
        }
    }
    #endregion

    #region 欢乐购方法
    /// <summary>
    /// Stores the purchase entries and opens a page. Nothing happens, not even a page open, unless
    /// "data" contains "buyInfos".
    /// </summary>
    public void GetHappyPurchaseData(object data)
    {
        Dictionary<string, object> dicInfo = data as Dictionary<string, object>;
        if(dicInfo.ContainsKey("data"))
        {
            Dictionary<string, object> diData = dicInfo["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("buyInfos"))
            {
                List<object> liData = diData["buyInfos"] as List<object>;
                DataSingleton<IAPMgr>.instance.HappyHurchaseData = liData;

                // "8935" in waitRequestId opens the outer pay-activity page, if MainPageMgr
                // exists. Any other value brings up PageHappyPurchase.
                if(DataSingleton<UserPayActivityMgr>.instance.waitRequestId == "8935")
                {
                    if(MonoSingleton<MainPageMgr>.IsExist())
                        MonoSingleton<MainPageMgr>.instance.BringPagePayActivity(true);
                }
                else
                {
                    MonoSingleton<ChildPageMgr>.instance.BringPage(true, "PageHappyPurchase", MonoSingleton<MainPageMgr>.instance.pagePayActivity, string.Empty);
                }
            }
        }
    }
    #endregion

    #region 幸运大转盘
    /// <summary> 幸运大转盘 </summary>
    public void GetLuckyTurntableReward(object datas)
    {
        Dictionary<string, object> DiResults = datas as Dictionary<string, object>;

        if(DiResults.ContainsKey("data"))
        {
            Dictionary<string, object> DiData = DiResults["data"] as Dictionary<string, object>;
            if(DiData.ContainsKey("count"))
            {
                // The current and maximum spin counts are stored as strings in StoreMgr, not
                // parsed.
                DataSingleton<StoreMgr>.instance.TurnNumber = DiData["count"].ToString();
            }
            if(DiData.ContainsKey("maxCount"))
            {
                DataSingleton<StoreMgr>.instance.TurnMaxNumber = DiData["maxCount"].ToString();
            }

            /** 获取是否能抽奖励 剩余抽奖次数*/
            if(DiData.ContainsKey("rewardData"))
            {
                // rewardData is stored as the raw string in RaffleItemMgr.
                DataSingleton<RaffleItemMgr>.instance.rewardData = DiData["rewardData"].ToString();
            }

            // A response with rewards or diam is a spin or purchase result: it updates state and
            // broadcasts UpdateLuckyTurntableData. A response with neither, for example only count
            // and maxCount, opens the turntable page.
            if(DiData.ContainsKey("rewards") || DiData.ContainsKey("diam"))
            {
                if(DiData.ContainsKey("rewards"))
                {
                    Dictionary<string, object> rewards = DiData["rewards"] as Dictionary<string, object>;
                    DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
                    // When rewards arrive, this expects Context.pageLuckyTurntable to be set, and
                    // marks it as turning.
                    MonoSingleton<MainPageMgr>.instance.Context.pageLuckyTurntable.IsTurnRounding = true;
                }
                if(DiData.ContainsKey("diam"))
                {
                    // Diamonds are set after any rewards, and both happen before the
                    // UpdateLuckyTurntableData broadcast.
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), DiData["diam"].ToString(), true);
                }

                Messenger.Broadcast("UpdateLuckyTurntableData");
            }
            else
            {
                MonoSingleton<MainPageMgr>.instance.BringPageLuckyTurntable(true);
            }
        }
    }
    #endregion

    #region 砸金蛋
    public void GetSmashGoldEggData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;

        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("maxCount"))
            {
                // maxCount is stored as a string whenever present, before the branch below.
                DataSingleton<StoreMgr>.instance.SmashMaxGoldEggNumber = diData["maxCount"].ToString();
                Debug.Log("最大次数：" + DataSingleton<StoreMgr>.instance.SmashMaxGoldEggNumber);
            }
            // With count, rewards or diam, the response updates the egg state. Without any of
            // them, the page is opened. A count-only response also ends up opening the page
            // through the last check in this block.
            if(diData.ContainsKey("count") || diData.ContainsKey("rewards") || diData.ContainsKey("diam"))
            {
                if(diData.ContainsKey("count"))
                {
                    DataSingleton<StoreMgr>.instance.SmashGoldEggNumber = diData["count"].ToString();
                }

                // Rewards take precedence: UpdateSmashGoldEgg and then the reward dictionary are
                // broadcast. BuySmashGoldEggNumberSuccess is sent only when diam arrives without
                // rewards.
                if(diData.ContainsKey("rewards"))
                {
                    Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                    Messenger.Broadcast("UpdateSmashGoldEgg");
                    Messenger<Dictionary<string, object>>.Broadcast("UpdateSmashGoldEggReword", diRewards);
                }
                else if(diData.ContainsKey("diam"))
                {
                    Messenger.Broadcast("BuySmashGoldEggNumberSuccess");
                }

                // Diamonds are set after either broadcast, in both the reward case and the
                // purchase case.
                if(diData.ContainsKey("diam"))
                {
                    DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), diData["diam"].ToString(), true);
                }

                // Example: {"count":"2"} stores the count, and since it has neither rewards nor
                // diam, the egg page is opened here.
                if(!diData.ContainsKey("rewards") && !diData.ContainsKey("diam"))
                {
                    MonoSingleton<MainPageMgr>.instance.BringPageSmashGoldEgg(true);
                }
            }
            else
            {
                MonoSingleton<MainPageMgr>.instance.BringPageSmashGoldEgg(true);
            }

            if(diData.ContainsKey("isGet"))
            {
                // Only isGet values "3" and "1" open the reward page. Items are then broadcast
                // through RefreshEggInfo, if present. Any other value leaves the UI unchanged.
                if(diData["isGet"].ToString().Equals("3") || diData["isGet"].ToString().Equals("1"))
                {
                    MonoSingleton<MainPageMgr>.instance.BringPageGetGoldEggReward(true);

                    if(diData.ContainsKey("items"))
                    {
                        Messenger<object>.Broadcast("RefreshEggInfo", diData["items"]);
                    }
                }
            }
        }
    }
    #endregion

    #region 员工升级活动
    /// <summary> 获取员工升级礼包数据 </summary>
    public void GetStaffLevelUpData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        Dictionary<string, object> diData = null;

        if(diDatas.ContainsKey("data"))
        {
            diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("startTime") && diData.ContainsKey("endTime"))
            {
                DataSingleton<StaffLevelUpMgr>.instance.ActivitTime = Tools.GetActivityTime(diData["startTime"].ToString(), diData["endTime"].ToString());
            }
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                // The reward list is stored after the activity time, both only when their keys are
                // present.
                DataSingleton<StaffLevelUpMgr>.instance.RewardList = liData;
            }
            if(diData.ContainsKey("id"))
            {
                // The claim broadcast is independent of the rewards branch below, so a response
                // can trigger both.
                Messenger<string>.Broadcast("GetStaffLevelUpReward", diData["id"].ToString());
            }

            // Rewards update the user's items. Without rewards, the page opens if MainPageMgr
            // exists, so a claim id without rewards opens the page as well.
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> dicReward = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dicReward);
            }
            else if(MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageStaffLevelUp(true);
            }
        }
    }
    #endregion

    #region 领取红包
    /// <summary> 获取领取红包数据 </summary>
    public void GetRedBagData(object datas)
    {
        Dictionary<string, object> diDatas = datas as Dictionary<string, object>;
        if(diDatas.ContainsKey("data"))
        {
            Dictionary<string, object> diData = diDatas["data"] as Dictionary<string, object>;
            if(diData.ContainsKey("list"))
            {
                List<object> liData = diData["list"] as List<object>;
                DataSingleton<ActivityRewardMgr>.instance.RedBagRewardList = liData;
            }
            if(diData.ContainsKey("days"))
            {
                // days and state are stored as raw strings in ActivityRewardMgr.
                DataSingleton<ActivityRewardMgr>.instance.RedBagDay = diData["days"].ToString();
            }
            if(diData.ContainsKey("state"))
            {
                DataSingleton<ActivityRewardMgr>.instance.RedBagState = diData["state"].ToString();
            }
            // Granted rewards update the user and broadcast UpdateRedBagReward. Otherwise the
            // red-bag page opens, but only when MainPageMgr exists.
            if(diData.ContainsKey("rewards"))
            {
                Dictionary<string, object> diRewards = diData["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(diRewards);
                Messenger.Broadcast("UpdateRedBagReward");
            }
            else if(MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageGetRedBag(true);
            }
        }
    }
    #endregion  
}
