/*
 * Shows the combat-power reward list with an optional activity countdown. GetFightValRewardData
 * runs when the page is brought in and on the message of the same name. It reads the manager's
 * latest server data, shows any rewards in it, works out the activity end time, then rebuilds
 * every row in RefreshData. Update refreshes the countdown text about once a second, but only
 * while the page is shown and the time is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageFightValReward : ChildTweenPage {
    public UIScrollView scroll;
    private PageFightValRewardContext context;
    private string id;
    private DateTime endTime;
    /// <summary>
    /// Real-time seconds of the last countdown update. It starts at 0, so the first update comes on
    /// the first shown frame more than one second after startup.
    /// </summary>
    private float lastRefreshTime;

    public override void OnAwake() {
        context = new PageFightValRewardContext();
        itemData.SetContext(context);

        Messenger.AddListener("GetFightValRewardData", GetFightValRewardData);
    }

    void OnDestroy() {
        Messenger.RemoveListener("GetFightValRewardData", GetFightValRewardData);
    }

    public override void OnPreBringIn() {
        base.OnPreBringIn();

        GetFightValRewardData();
    }

    private void GetFightValRewardData() {
        scroll.ResetPosition();

        // 解析数据
        Dictionary<string, object> data = DataSingleton<SwordRewardMgr>.instance.curData as Dictionary<string, object>;
        // Both levels of the payload are read without checks. If "id" is absent, the id from the
        // previous call stays and is used for the activity lookup.
        Dictionary<string, object> rewardData = data["data"] as Dictionary<string, object>;
        if (rewardData.ContainsKey("id")) {
            id = rewardData["id"].ToString();
        }
        if (rewardData.ContainsKey("rewards")) {
            Dictionary<string, object> rewards = rewardData["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
        }

        // 更新活动时间数据
        UserPayActivityData curActivity = DataSingleton<UserPayActivityMgr>.instance.GetByID(id);
        // The epoch goes through ToLocalTime, the same base UpdateTimes uses, so the end time and
        // the current time are compared on one base.
        DateTime startDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        // A time of 0 hides the countdown. Otherwise the end is the start timestamp in
        // milliseconds plus time days, so a time of 7 ends seven days after starttime.
        if (curActivity.time == 0) {
            context.IsShowTime = false;
        } else {
            context.IsShowTime = true;
            endTime = startDate.AddMilliseconds(curActivity.starttime).AddDays(curActivity.time);
        }

        RefreshData();
    }

    private void UpdateTimes() {
        DateTime startDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime nowTime = startDate.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);

        // At or past the end the ended text is shown. TimeSpan.Days holds whole days, so the hours
        // value stays below 24.
        if (endTime > nowTime) {
            TimeSpan ts = endTime - nowTime;
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒结束", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        } else {
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }
    }


    private void Update() {
        if (!isShow) {
            return;
        }
        if (!context.IsShowTime) {
            return;
        }

        // Throttles updates to about once a second using unscaled real time, so a paused time
        // scale does not stop the countdown.
        if (Time.realtimeSinceStartup - lastRefreshTime > 1f) {
            lastRefreshTime = Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    private void RefreshData() {
        // Builds one row per config entry. The sword value is both the row ID and the power
        // threshold, and it is compared with the player's current power.
        List<FightValRewardItem> rewardDatas = new List<FightValRewardItem>();
        bool isShowRedPoint = false;
        // 浏览互联战力数据
        foreach (Dictionary<string, string> pairs in DataSingleton<SwordRewardMgr>.instance.IdDataDic.Values) {
            FightValRewardItem data = new FightValRewardItem();

            // 先解析战力是否可以领取奖励
            string cid = pairs["sword"];
            data.CID = cid;
            int fightVal = int.Parse(DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos).ToString());
            // The claimed state wins over reachable, so a reached threshold already in
            // getRewardList stays at 3 and does not light the red point.
            if (DataSingleton<SwordRewardMgr>.instance.getRewardList.Contains(cid)) {
                data.State = 3;
            } else if (fightVal >= int.Parse(data.CID)) {
                data.State = 1;
                isShowRedPoint = true;
            } else {
                data.State = 2;
            }

            // 解析战力图标
            data.FightVal = data.CID + string.Empty;

            // 解析奖励物品
            string rewardStr = pairs["rewards"];
            // The rewards text is split on ';' into entries, and each entry on '&' into an ID and
            // an amount, so "A&2;B&1" gives two items. An entry without '&' throws at index 1.
            string[] rewardArrays = rewardStr.Split(';');
            List<BaseItemContext> minItemList = new List<BaseItemContext>();
            for (int i = 0; i < rewardArrays.Length; i++) {
                string[] rewardArray = rewardArrays[i].Split('&');
                BaseItemContext bic = new BaseItemContext();
                bic.CID = rewardArray[0];
                bic.Amount = rewardArray[1];

                bic.press = new BaseItemContext.OnPress(OnPressItem);
                bic.pressUp = OnPressUpItem;

                minItemList.Add(bic);
            }
            Tools.CopyContextList(minItemList, data.Rewards);

            rewardDatas.Add(data);
        }
        // The red point is on when at least one row is in state 1.
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_sword_rewards", isShowRedPoint, string.Empty);

        // Sorts by State, then by numeric threshold: state-1 rows come first and state-3 rows
        // last, each group in ascending power.
        rewardDatas.Sort(Compare);
        // Rows reach the bound list through a coroutine helper rather than being copied all at
        // once.
        StartCoroutine(Tools.DelayCopyContextList<FightValRewardItem>(rewardDatas, context.Items));
    }

    private int Compare(FightValRewardItem lri1, FightValRewardItem lri2) {
        if (lri1.State < lri2.State) {
            return -1;
        } else if (lri1.State > lri2.State) {
            return 1;
        } else {
            if (int.Parse(lri1.CID) < int.Parse(lri2.CID)) {
                return -1;
            } else if (int.Parse(lri1.CID) > int.Parse(lri2.CID)) {
                return 1;
            } else {
                return 0;
            }
        }
    }

    void OnPressItem(BaseItemContext bic) {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top);
    }

    void OnPressUpItem() {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
}
