/*
 * Drives the points-gift page, whose three tabs show a ranking, rank-band rewards and rule text.
 * Awake fills the shared page context once: three day slots from rows "1" to "3" of
 * IntegralGiftFirstMgr, one reward row per IntegralGiftRankMgr entry, and the rule text. It then
 * subscribes to "GetIntegralGiftData". Each such message supplies the activity window, the rank
 * list, the player's own standing and the day rewards already awarded. It also sets isGet, so
 * Update refreshes the two countdowns about once a second; OnPreBringOut clears isGet to stop them
 * until the next message.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class PageIntegralGift : TweenPage
{
    PageIntegralGiftContext context;

    public GameObject rank;
    public GameObject reward;
    public GameObject rule;
    public UIScrollView rankScroll;
    public UIScrollView rewardScroll;

    /// <summary>
    /// All three are local times. endTime and beginTime come from server epoch milliseconds, and
    /// nextEndTime is beginTime plus the configured day offset of the next unawarded day.
    /// </summary>
    System.DateTime endTime;
    System.DateTime beginTime;
    System.DateTime nextEndTime;

    /// <summary>
    /// True only between a data message and the page being brought out; Update does nothing while
    /// it is false.
    /// </summary>
    bool isGet;
    /// <summary>
    /// Grade id of the last entry in the last message's award list, or 0 when there is none. At 3
    /// the second countdown shows ended.
    /// </summary>
    int getId;

    protected override void Awake()
    {
        base.Awake();

        // Registers this page in the main context so the context classes can forward clicks to it.
        // The context object is fetched from there, and clearing it before filling keeps a second
        // Awake from doubling the rows.
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralGift = this;

        context = MonoSingleton<MainPageMgr>.instance.Context.pageIntegralGiftCtx;

        context.GetPlayers.Clear();
        context.Items.Clear();

        // Day slots are keyed "1" to "3". Index i ties each winner row to the gradeId values
        // matched later in SetGetPlayer.
        for (int i = 1; i <= 3; i++)
        {
            IntegralGiftGetItem itGetPlayer = new IntegralGiftGetItem();
            string day = DataSingleton<IntegralGiftFirstMgr>.instance._GetValueByPropertyName(i + string.Empty, IntegralGiftFirstKey.day);
            // Labels use the configured day value, not i, so row "2" configured as day 5 is
            // labelled day 5.
            itGetPlayer.Title = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天奖励获得者：", day);
            itGetPlayer.Name = DataSingleton<LocalizationMgr>.instance.GetValue("未揭晓");
            itGetPlayer.index = i;
            context.GetPlayers.Add(itGetPlayer);

            IntegralGiftItem itGift = new IntegralGiftItem();
            itGift.CID = DataSingleton<IntegralGiftFirstMgr>.instance._GetValueByPropertyName(i + string.Empty, IntegralGiftFirstKey.giftId);
            itGift.id = i + string.Empty;
            // Pressing a gift shows the first-place reward of its row (see OnPressGiftItem);
            // releasing hides the tip.
            itGift.press = OnPressGiftItem;
            itGift.pressUp = OnPressUpItem;
            itGift.Day = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天", day);
            context.Items.Add(itGift);
        }

        context.Rewards.Clear();

        foreach (var dic in DataSingleton<IntegralGiftRankMgr>.instance.IdDataDic.Values)
        {
            TimeLuckyRewardItem itReward = new TimeLuckyRewardItem();
            itReward.IsShow = true;
            // A band whose low and high ranks match gets a single-place label; otherwise it gets a
            // range label, such as places 4 to 10.
            if (dic[IntegralGiftRankKey.rankLow + string.Empty] == dic[IntegralGiftRankKey.rankHigh + string.Empty])
            {
                itReward.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}名", dic[IntegralGiftRankKey.rankLow + string.Empty]);
            }
            else
            {
                itReward.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}名~第{1}名", dic[IntegralGiftRankKey.rankLow + string.Empty], dic[IntegralGiftRankKey.rankHigh + string.Empty]);
            }
            // The prize string is handed over with ',' and '&' as its two separators, and each
            // built reward gets the press and release tip handlers.
            Tools.SetItemRewards(itReward.Rewards, dic[IntegralGiftRankKey.prize + string.Empty], ',', '&', OnPressItem, OnPressUpItem);
            context.Rewards.Add(itReward);
        }

        // Rule text comes from the loaded config file, with '|' turned into line breaks.
        context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["pointGift.txt"].ToString().Replace('|', '\n');

        Messenger<Dictionary<string, object>>.AddListener("GetIntegralGiftData", GetIntegralGiftData);
    }

    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("GetIntegralGiftData", GetIntegralGiftData);
    }

    void GetIntegralGiftData(Dictionary<string, object> dic)
    {
        // Local time of the Unix epoch. Adding server milliseconds gives local times; for example,
        // 86400000 lands one day after the epoch.
        System.DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        endTime = dt.AddMilliseconds(long.Parse(dic["endTime"].ToString()));
        beginTime = dt.AddMilliseconds(long.Parse(dic["startTime"].ToString()));

        List<object> lsDic = dic["ranks"] as List<object>;
        List<TimeLuckyRankItem> tRanks = new List<TimeLuckyRankItem>();
        for (int i = 0; i < lsDic.Count; i++)
        {
            var idic = lsDic[i] as Dictionary<string, object>;
            TimeLuckyRankItem tItem = new TimeLuckyRankItem();
            tItem.IsShow = true;

            tItem.Rank = idic["rank"].ToString();
            tItem.Name = idic["userName"].ToString();

            tItem.IntegralNum = idic["consumeValue"].ToString();
            tRanks.Add(tItem);
        }
        Tools.CopyContextList(tRanks, context.Ranks);

        context.Me.IsShow = true;

        // Without "myRank" the player is listed with an unranked label and 0 points. The own
        // nickname is shown in both cases.
        if (dic.ContainsKey("myRank"))
        {
            context.Me.Name = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
            context.Me.Rank = dic["myRank"].ToString();
            context.Me.IntegralNum = dic["myConsumeValue"].ToString();
        }
        else
        {
            context.Me.Name = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
            context.Me.Rank = DataSingleton<LocalizationMgr>.instance.GetValue("无");
            context.Me.IntegralNum = "0";
        }

        // Reset before parsing, so a message without "receiveGrades" means nothing has been
        // awarded. Each listed winner name is written into its slot.
        getId = 0;
        if (dic.ContainsKey("receiveGrades"))
        {
            List<object> gradesdic = dic["receiveGrades"] as List<object>;
            for (int i = 0; i < gradesdic.Count; i++)
            {
                var idic = gradesdic[i] as Dictionary<string, object>;
                int gradeId = int.Parse(idic["gradeId"].ToString());
                SetGetPlayer(gradeId, idic["receiveName"].ToString());
                getId = gradeId;
            }
        }

        // The next deadline is beginTime plus the day value of row getId+1. For example, getId 1
        // and row "2" with day 2 gives beginTime plus two days. At getId 3 no row is read and
        // nextEndTime keeps its previous value.
        if (getId != 3)
        {
            double nextday = double.Parse(DataSingleton<IntegralGiftFirstMgr>.instance._GetValueByPropertyName((getId + 1) + string.Empty, IntegralGiftFirstKey.day));
            nextEndTime = beginTime.AddDays(nextday);
        }

        // Refreshes at once, so the labels are correct before the first timed tick.
        UpdateTimes();

        isGet = true;
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        isGet = false;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Opening always lands on the first tab.
        tabButtons[0].tabButton.OnClick();
    }

    /// <summary>
    /// Writes the name into every winner row whose index equals the grade id; ids outside 1 to 3
    /// change nothing.
    /// </summary>
    void SetGetPlayer(int id, string name)
    {
        for (int i = 0; i < context.GetPlayers.Count; i++)
        {
            IntegralGiftGetItem itGetPlayer = context.GetPlayers.GetItem(i);
            if (id == itGetPlayer.index)
            {
                itGetPlayer.Name = name;
            }
        }
    }

    public void OnClickRank()
    {
        Reset();

        rank.SetActive(true);
        rankScroll.ResetPosition();
    }

    public void OnClickReward()
    {
        Reset();

        reward.SetActive(true);
        rewardScroll.ResetPosition();
    }

    public void OnClickRule()
    {
        Reset();

        rule.SetActive(true);
    }

    /// <summary>
    /// Hides all three panels, so each tab click leaves only its own panel visible.
    /// </summary>
    void Reset()
    {
        rank.SetActive(false);
        reward.SetActive(false);
        rule.SetActive(false);
    }

    float lastRefreshTime;
    void Update()
    {
        if (!isGet)
            return;
        // Throttles the refresh to about once per real second, unaffected by time scale.
        if (UnityEngine.Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = UnityEngine.Time.realtimeSinceStartup;
            UpdateTimes();
        }
    }

    void UpdateTimes()
    {
        // Current server time as a local DateTime, built on the same epoch base as
        // GetIntegralGiftData so the comparisons line up.
        System.DateTime dt = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        System.DateTime nowDT = dt.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);

        if (endTime > nowDT)
        {
            System.TimeSpan ts = endTime - nowDT;
            // Shows the remaining span split into days, hours, minutes and seconds; for example,
            // 90061 seconds shows 1, 1, 1, 1.
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            context.LastTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }

        if (getId == 3)
        {
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("已结束");
        }else
        {
            // Counts down to midnight at the start of the deadline's date, not to the deadline's
            // own time of day.
            System.DateTime ndt = new System.DateTime(nextEndTime.Year, nextEndTime.Month, nextEndTime.Day, 0, 0, 0);

            if (ndt > nowDT)
            {
                System.TimeSpan ts = ndt - nowDT;
                context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            }
            else
            {
                // Once that midnight has passed, sends request "8925" instead of updating the
                // countdown.
                MonoSingleton<HttpRequestControl>.instance.SendRequest("8925", null, true);
            }
        }
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public override bool OnClickMask()
    {
        return false;
    }

    void OnPressGiftItem(BaseItemContext bic)
    {
        // Only gift items built in Awake use this handler, so the cast holds; their id is the day
        // row key.
        var item = (IntegralGiftItem)bic;
        string firstReward = DataSingleton<IntegralGiftFirstMgr>.instance._GetValueByPropertyName(item.id, IntegralGiftFirstKey.firstReward);
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, firstReward, PressDirection.Top, PressShowType.ShowReward, string.Empty);
    }
}
