/*
 * Runs the level reward panel. Whenever the panel is brought in or a GetLevelRewardData message
 * arrives, it reads the latest reply from LevelRewardMgr, shows any granted rewards, works out the
 * activity end time and rebuilds the sorted list of level rows. Update then refreshes the
 * countdown text about once a second while the panel is shown and the timer is enabled. The
 * listener added in OnAwake is removed in OnDestroy, so messages stop reaching a destroyed panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PageLevelReward : ChildTweenPage
{
    public UIScrollView scroll;
    PageLevelRewardContext context;
    string id;
    /// <summary>
    /// Absolute local end time, set only when the activity has a nonzero duration; UpdateTimes
    /// compares the current time against it.
    /// </summary>
    DateTime endTime;
    /// <summary>
    /// This starts at 0, so the first eligible frame after one second of run time refreshes at
    /// once.
    /// </summary>
    float lastRefreshTime = 0;

    public PageLevelReward() { }

    public override void OnAwake()
    {
        context = new PageLevelRewardContext();
        itemData.SetContext(context);

        Messenger.AddListener("GetLevelRewardData", GetLevelRewardData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GetLevelRewardData", GetLevelRewardData);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        GetLevelRewardData();
    }

    void GetLevelRewardData()
    {
        scroll.ResetPosition();

        var data0 = DataSingleton<LevelRewardMgr>.instance.curData as Dictionary<string, object>;
        var data = data0["data"] as Dictionary<string, object>;
        if (data.ContainsKey("id"))
        {
            // id keeps its previous value when the reply has no "id" key.
            id = data["id"].ToString();
        }
        if (data.ContainsKey("rewards"))
        {
            var rewards = data["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
        }

        var tmp = DataSingleton<UserPayActivityMgr>.instance.GetByID(id);
        // The Unix epoch converted to local time. Adding server millisecond timestamps to it gives
        // local wall-clock times.
        var epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        if (tmp.time == 0)
        {
            context.IsShowTime = false;
        }
        else
        {
            context.IsShowTime = true;
            // The end time is the start timestamp in milliseconds plus the duration in days. For
            // starttime 86400000 and time 7, that is the epoch plus 1 day plus 7 days.
            endTime = epoch.AddMilliseconds(tmp.starttime).AddDays(tmp.time);
        }

        RefreshData();
    }

    void UpdateTimes()
    {
        var epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        var localNow = epoch.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        if (endTime > localNow)
        {
            var remainTime = endTime - localNow;
            // A remaining span of 1 day, 2 h, 3 min and 4 s is formatted with the arguments 1, 2,
            // 3 and 4.
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒结束", remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds); ;
        }
        else
        {
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }

    }

    void Update()
    {
        if (!isShow) return;
        if (!context.IsShowTime) return;

        // realtimeSinceStartup is used so the countdown keeps ticking regardless of
        // Time.timeScale.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1.0f)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    void RefreshData()
    {
        var temp = new List<LevelRewardItem>();
        var redPoint = false;
        foreach (var idData in DataSingleton<LevelRewardMgr>.instance.IdDataDic.Values)
        {
            var it = new LevelRewardItem();
            var lvStr = idData["lv"];
            it.CID = lvStr;
            var currLv = DataSingleton<UserMgr>.instance.GetLevel();
            // State 1 means the level is reached and lv is absent from getRewardList, and it also
            // raises the red point. State 3 means the level is reached and lv is listed. State 2
            // means the level is not reached.
            if (currLv >= int.Parse(it.CID))
            {
                if (!DataSingleton<LevelRewardMgr>.instance.getRewardList.Contains(lvStr))
                {
                    it.State = 1;
                    redPoint = true;
                }
                else
                {
                    it.State = 3;
                }
            }
            else
            {
                it.State = 2;
            }
            it.Level = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级", it.CID);
            // Rewards are ';'-separated entries of the form 'CID&amount', so "101&5;102&10" yields
            // two items. An entry without '&' throws IndexOutOfRangeException.
            var rewards = idData["reward"].Split(';');
            var temp2 = new List<BaseItemContext>();
            for (var i = 0; i < rewards.Length; ++i)
            {
                var itemInfo = rewards[i].Split('&');
                var bic = new BaseItemContext();
                bic.CID = itemInfo[0];
                bic.Amount = itemInfo[1];
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                temp2.Add(bic);
            }
            Tools.CopyContextList<BaseItemContext>(temp2, it.Rewards);

            temp.Add(it);
        }
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_lvgifts", redPoint);
        // Sorting by Compare puts every state 1 row first, then the state 2 rows, then the state 3
        // rows.
        temp.Sort(Compare);
        StartCoroutine(Tools.DelayCopyContextList<LevelRewardItem>(temp, context.Items));

    }

    int Compare(LevelRewardItem lri1, LevelRewardItem lri2)
    {
        if (lri1.State < lri2.State)
        {
            return -1;
        }
        else if (lri1.State > lri2.State)
        {
            return 1;
        }
        else
        {
            // Within one state, levels compare numerically, so "9" comes before "10". A
            // non-numeric CID makes int.Parse throw.
            if (int.Parse(lri1.CID) < int.Parse(lri2.CID))
            {
                return -1;
            }
            else if (int.Parse(lri1.CID) > int.Parse(lri2.CID))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }

}
