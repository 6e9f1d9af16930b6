/*
 * Runs the timed lucky-draw activity page: server pushes on "GetTimeLuckyData" fill the ranking,
 * the player's own rank and points, and the per-stage claim states in the shared context. The page
 * has two views that share one reward list, the rank rewards and the point-stage rewards, and
 * isInStageView decides which builder may write to it. Claiming a stage reward works through press
 * callbacks: press-down copies the pressed reward, each press event increments a counter, and
 * press-up sends the claim only when the press was short. Both claims and "LuckyEnd" request fresh
 * data with request "8911".
 */
using EZData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageTimeLucky : TweenPage
{
    private PageTimeLuckyContext context;
    /// <summary>
    /// Realtime timestamp of the last one-second tick taken in Update.
    /// </summary>
    private float lastRefreshTime;
    /// <summary>
    /// Start and end of the activity in milliseconds since the Unix epoch, as sent by the server.
    /// </summary>
    private long beginTime;
    private long midTime;
    private long endTime;
    private bool isMiddle;
    /// <summary>
    /// Holds a copy of the stage reward that was last pressed down, so the release handler knows
    /// which stage and state to claim.
    /// </summary>
    private BaseItemContext getRewardInfo = new BaseItemContext();
    public GameObject rank;
    public GameObject reward;
    public UIScrollView rankScroll;
    public UIScrollView rewardScroll;
    public List<object> gradeInfoslist;
    public bool isInStageView;
    public UIPlayTween infoTween;
    public UIScrollView infoScrollView;
    /// <summary>
    /// Counts OnPressItem calls since the last release; OnPressUpItem uses it to tell a tap from a
    /// long hold.
    /// </summary>
    private int pressCount;

    protected override void Awake()
    {
        base.Awake();
        // Registering the page on MainPageMgr lets other code reach this instance.
        MonoSingleton<MainPageMgr>.instance.Context.pageTimeLucky = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageTimeLuckyCtx;
        UserPayActivityData byID = DataSingleton<UserPayActivityMgr>.instance.GetByID("24");
        context.ActivityName = byID.name;
        context.details = byID.descrip.Replace('|', '\n');
        // When the right-side text contains '&', the part after the first '&' becomes the hero
        // name, so "x&Hero&y" yields "Hero".
        string rightTex = byID.rightTex;
        if (rightTex.Contains("&"))
        {
            context.HeroName = rightTex.Split(new char[] { '&' })[1];
        }
        else
        {
            context.HeroName = rightTex;
        }
        Debug.Log("英雄名字:" + rightTex);
        // Both listeners are removed in OnDestroy; the new delegates there compare equal to these
        // because they wrap the same method on the same object.
        Messenger<Dictionary<string, object>>.AddListener("GetTimeLuckyData", new Action<Dictionary<string, object>>(this.GetTimeLuckyData));
        Messenger.AddListener("LuckyEnd", new Action(this.LuckyEnd));
    }

    private void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetTimeLuckyData", new Action<Dictionary<string, object>>(this.GetTimeLuckyData));
        Messenger.RemoveListener("LuckyEnd", new Action(this.LuckyEnd));
    }

    private void LuckyEnd()
    {
        // Ignored while the page is hidden; otherwise it asks for a refresh with isGet 0.
        if (!base.IsShow)
        {
            return;
        }
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        dataDic.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8911", dataDic, true);
    }

    private void GetTimeLuckyData(Dictionary<string, object> data)
    {
        // Timestamps are parsed as long milliseconds; the open-time text is only rebuilt when
        // "endTime" arrives, using whatever beginTime holds at that moment.
        if (data.ContainsKey("startTime"))
        {
            this.beginTime = long.Parse(data["startTime"].ToString());
        }
        if (data.ContainsKey("endTime"))
        {
            this.endTime = long.Parse(data["endTime"].ToString());
            context.OpenTime = string.Format("{0} ~ {1}", this.GetTime(this.beginTime), this.GetTime(this.endTime));
        }
        if (data.ContainsKey("allRankInfos"))
        {
            List<object> rankInfos = data["allRankInfos"] as List<object>;
            List<TimeLuckyRankItem> rankItems = new List<TimeLuckyRankItem>();
            for (int i = 0; i < rankInfos.Count; i++)
            {
                Dictionary<string, object> rankInfo = rankInfos[i] as Dictionary<string, object>;
                TimeLuckyRankItem timeLuckyRankItem = new TimeLuckyRankItem();
                this.SetData(rankInfo, timeLuckyRankItem);
                rankItems.Add(timeLuckyRankItem);
            }
            // The rank list is replaced whole from this push, in the order the server sent it.
            Tools.CopyContextList<TimeLuckyRankItem>(rankItems, context.Items);
        }
        if (data.ContainsKey("curRank"))
        {
            context.me.Rank = data["curRank"].ToString();
        }
        else
        {
            // Without "curRank" the player is shown as not ranked.
            context.me.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("not_in_rank");
        }
        if (data.ContainsKey("curRafflePoint"))
        {
            context.me.IntegralNum = data["curRafflePoint"].ToString();
        }
        else
        {
            // Without "curRafflePoint" the points become "0", which keeps the int.Parse in
            // GetStageRewards working.
            context.me.IntegralNum = 0.ToString() + string.Empty;
        }
        if (data.ContainsKey("gradeInfos"))
        {
            // Points are assigned above before GetStageRewards runs here, so the rebuild uses
            // current data; it only rebuilds while the stage view is open.
            this.gradeInfoslist = (data["gradeInfos"] as List<object>);
            Debug.Log(this.gradeInfoslist.Count);
            this.GetStageRewards();
        }
        if (data.ContainsKey("rewards"))
        {
            // After showing granted rewards the page requests fresh data with isGet 0 so the stage
            // states reflect the claim.
            Dictionary<string, object> rewards = data["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
            Dictionary<string, object> requestParams = new Dictionary<string, object>();
            requestParams.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8911", requestParams, true);
        }
        context.me.diamond = DataSingleton<UserMgr>.instance.GetDiam() + string.Empty;
        context.me.IsShow = true;
    }

    private void Update()
    {
        if (!base.IsShow)
        {
            return;
        }
        // Uses realtimeSinceStartup, so the one-second cadence is independent of Time.timeScale.
        if (Time.realtimeSinceStartup - this.lastRefreshTime >= 1f)
        {
            this.lastRefreshTime = Time.realtimeSinceStartup;
            this.UpdateTime();
        }
    }

    private void UpdateTime()
    {
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Opening the page always clicks the first tab, so the view and list are rebuilt on each
        // bring-in.
        tabButtons[0].tabButton.OnClick();
    }

    public void OnClickRank()
    {
        // The flag has to be cleared first, because GetRankRewards returns early while it is set.
        this.isInStageView = false;
        reward.SetActive(true);
        UpdateTime();
        GetRankRewards();
        rewardScroll.ResetPosition();
        UnityEngine.Debug.Log("获取排行");
    }

    public void OnClickStage()
    {
        // Set before GetStageRewards, which does nothing unless the flag is true.
        this.isInStageView = true;
        reward.SetActive(true);
        this.UpdateTime();
        this.GetStageRewards();
        rewardScroll.ResetPosition();
    }

    public override bool OnClickMask()
    {
        // Returning false leaves mask clicks without effect; closing goes through OnClickBack.
        return false;
    }
    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageTimeLucky(false);
    }

    private void SetData(Dictionary<string, object> data, TimeLuckyRankItem item)
    {
        item.Rank = data["rank"].ToString();
        item.Name = data["nickName"].ToString();
        item.IntegralNum = data["rafflePoint"].ToString();
        item.IsShow = true;
    }

    private string GetTime(long time)
    {
        // Treats time as milliseconds after the Unix epoch in local time and keeps only month and
        // day, so 86400000 in a UTC zone gives "01-02".
        DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime dateTime2 = dateTime.AddMilliseconds(time);
        return string.Format("{0:D2}-{1:D2}", dateTime2.Month, dateTime2.Day);
    }

    private string GetTime01(long time)
    {
        DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime dateTime2 = dateTime.AddMilliseconds(time);
        // Same conversion, formatted as year/month/day and hour, with a fixed localized suffix
        // appended.
        return(string.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}", new object[]
        {
            dateTime2.Year,
            dateTime2.Month,
            dateTime2.Day,
            dateTime2.Hour
        })+ "点整");
    }

    private void GetRankRewards()
    {
        if (this.isInStageView)
        {
            return;
        }
        List<TimeLuckyRewardItem> rewardItems = new List<TimeLuckyRewardItem>();
        // Rank reached by the previous row; each row covers the ranks after it up to its own rank,
        // so the rows must come in ascending rank order.
        int lastRank = 0;
        foreach (Dictionary<string, string> row in DataSingleton<TimeLuckyRewardMgr>.instance.IdDataDic.Values)
        {
            TimeLuckyRewardItem timeLuckyRewardItem = new TimeLuckyRewardItem();
            timeLuckyRewardItem.IsShow = true;
            timeLuckyRewardItem.Id = int.Parse(row[TimeLuckyRewardKey.id + string.Empty]);
            int rowRank = int.Parse(row[TimeLuckyRewardKey.rank + string.Empty]);
            timeLuckyRewardItem.IsShowGetView = false;
            timeLuckyRewardItem.TitleColor = UnityEngine.Color.white;
            timeLuckyRewardItem.State = -1;
            // A gap greater than one gives a range label; after rank 3, a row with rank 10 shows
            // "4-10", while rank 4 would show a single rank.
            if (rowRank - lastRank > 1)
            {
                timeLuckyRewardItem.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("{0}-{1}名", new object[]
                {
                    lastRank + 1,
                    rowRank
                });
            }
            else
            {
                if (rowRank - lastRank >= 0 && rowRank - lastRank <= 1)
                {
                    timeLuckyRewardItem.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("{0}名", new object[]
                    {
                        rowRank
                    });
                }
                else
                {
                    // A row whose rank is lower than the previous one stops the build, and
                    // context.Rewards keeps its old contents.
                    UnityEngine.Debug.LogError("没有该等级");
                    return;
                }
            }
            lastRank = rowRank;
            Tools.SetItemRewards(timeLuckyRewardItem.Rewards, row[TimeLuckyRewardKey.rewards1 + string.Empty], ';', '&', new BaseItemContext.OnPress(this.OnPressItem), new Action(this.OnPressUpItem));
            rewardItems.Add(timeLuckyRewardItem);
        }
        Tools.CopyContextList<TimeLuckyRewardItem>(rewardItems, context.Rewards);
    }

    private void GetStageRewards()
    {
        if (!isInStageView)
        {
            return;
        }
        List<TimeLuckyRewardItem> rewardItems = new List<TimeLuckyRewardItem>();
        foreach (Dictionary<string, string> row in DataSingleton<RafflePointterTerRewardsMgr>.instance.IdDataDic.Values)
        {
            TimeLuckyRewardItem timeLuckyRewardItem = new TimeLuckyRewardItem();
            timeLuckyRewardItem.IsShow = true;
            timeLuckyRewardItem.IsShowGetView = true;
            int stageId = int.Parse(row["id"]);
            // With no server grade info the state is derived locally: points at or above the stage
            // threshold mean claimable (1), otherwise not reached (2).
            if (gradeInfoslist == null || gradeInfoslist.Count == 0)
            {
                if (int.Parse(context.me.IntegralNum) >= int.Parse(row[RafflePointterTerRewardsKey.point + string.Empty]))
                {
                    timeLuckyRewardItem.TitleColor = UnityEngine.Color.green;
                    timeLuckyRewardItem.State = 1;
                    timeLuckyRewardItem.GetLable = DataSingleton<LocalizationMgr>.instance.GetValue("can_get");
                }
                else
                {
                    timeLuckyRewardItem.TitleColor = UnityEngine.Color.yellow;
                    timeLuckyRewardItem.State = 2;
                    timeLuckyRewardItem.GetLable = DataSingleton<LocalizationMgr>.instance.GetValue("not_get");
                }
            }
            else
            {
                // Stage ids start at 1 and map to server entries by position, so id 1 reads
                // gradeInfos[0]; an id beyond the list length throws.
                Dictionary<string, object> gradeInfo = gradeInfoslist[stageId - 1] as Dictionary<string, object>;
                timeLuckyRewardItem.State = int.Parse(gradeInfo["state"].ToString());
                switch (timeLuckyRewardItem.State)
                {
                    case 1:
                        timeLuckyRewardItem.GetLable = DataSingleton<LocalizationMgr>.instance.GetValue("can_get");
                        timeLuckyRewardItem.TitleColor = UnityEngine.Color.green;
                        break;
                    case 0:
                        timeLuckyRewardItem.GetLable = DataSingleton<LocalizationMgr>.instance.GetValue("not_get");
                        timeLuckyRewardItem.TitleColor = UnityEngine.Color.yellow;
                        break;
                    case 2:
                        timeLuckyRewardItem.GetLable = DataSingleton<LocalizationMgr>.instance.GetValue("had_get");
                        timeLuckyRewardItem.TitleColor = UnityEngine.Color.white;
                        break;
                }
            }
            timeLuckyRewardItem.Id = stageId;
            // The label inserts the stage's point threshold into a format built from the localized
            // "minute" and "reward" texts.
            timeLuckyRewardItem.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("{0}" + DataSingleton<LocalizationMgr>.instance.GetValue("minute") + DataSingleton<LocalizationMgr>.instance.GetValue("reward"), new object[]
            {
                row[RafflePointterTerRewardsKey.point + string.Empty]
            });
            Tools.SetItemRewards(timeLuckyRewardItem.Rewards, row[RafflePointterTerRewardsKey.rewards1 + string.Empty], ';', '&', new BaseItemContext.OnPress(this.OnPressItem), new Action(this.OnPressUpItem));
            // Stamps each reward icon with the stage id and state so that a press on any icon can
            // claim its stage.
            this.SetRewardGroup(timeLuckyRewardItem.Rewards, timeLuckyRewardItem);
            rewardItems.Add(timeLuckyRewardItem);
        }
        // Sorting uses TimeLuckyRewardItem's own comparison before the list replaces
        // context.Rewards.
        rewardItems.Sort();
        Tools.CopyContextList<TimeLuckyRewardItem>(rewardItems, context.Rewards);
    }
    private void SetRewardGroup(Collection<BaseItemContext> list, TimeLuckyRewardItem rewardGroup)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            list.GetItem(i).TlriId = rewardGroup.Id;
            list.GetItem(i).State = rewardGroup.State;
            // Only stage icons get this press-down handler, so only they update getRewardInfo.
            list.GetItem(i).pressDown = new BaseItemContext.OnPress(OnPressDown);
            Debug.Log(rewardGroup.State);
        }
    }
    private void OnPressDown(BaseItemContext bic)
    {
        // Copies the pressed reward, so the claim later uses the stage id and state captured at
        // press-down.
        getRewardInfo.Copy(bic);
        Debug.Log("按下");
    }
    private void OnPressItem(BaseItemContext bic)
    {
        pressCount++;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        // Fewer than 7 press calls counts as a tap and sends a claim; State is then set to -1 so a
        // repeat release cannot send another claim until the next press-down.
        if(pressCount<7)
        {
            GetReward(getRewardInfo.State, getRewardInfo.TlriId);
            getRewardInfo.State = -1;
        }
        
        pressCount = 0;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void GetReward(int state, int id)
    {
        // Only state 1 (claimable) sends a request; other states are only logged.
        if (state != 1)
        {
            UnityEngine.Debug.Log("无权领取:" + state);
            return;
        }
        Dictionary<string, object> requestParams = new Dictionary<string, object>();
        // isGet 1 with the stage id is the claim form of request 8911, while isGet 0 only
        // refreshes.
        requestParams.Add("isGet", 1);
        requestParams.Add("index", id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8911", requestParams, true);
    }

    public void OnClickCloseInfo()
    {
        infoTween.Play(false);
    }

    public void OpenInfoPanel()
    {
        infoTween.Play(true);
        context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("活动说明");
        // The info text uses '|' as its line separator, the same convention as the activity
        // description.
        context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["PageTimeLuckyDecri.txt"].ToString().Replace('|', '\n');
        infoScrollView.ResetPosition();
    }
}
