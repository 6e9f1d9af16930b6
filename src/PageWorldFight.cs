/*
 * Drives the world-fight screen: its countdown, its tab panels (fight, reward, history, league,
 * assign, invite, rule) and the alliance and reward-assignment flows. Button handlers send HTTP
 * requests, and the replies come back through Messenger events registered in Awake and removed in
 * OnDestroy. Each reply handler fills the shared PageWorldFightContext that the UI binds to, and
 * toggles panels with UIPlayTween. Countdown state flows from GetWorldFightData into endTime,
 * which Update rechecks every second through CaculateRemainTime to set IsFighting. The history
 * panel pages through records with two alternating child views, and the assign panel edits
 * per-guild amounts in steps of 100 before they are submitted.
 */
using EZData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PageWorldFight : TweenPage
{
    /// <summary>
    /// Shared binding context, owned by MainPageMgr; every handler writes its results here.
    /// </summary>
    private PageWorldFightContext context;
    private float lastRefreshTime;
    /// <summary>
    /// Local time of the next fight, set by GetWorldFightData; compared with server time each
    /// second.
    /// </summary>
    private DateTime endTime;
    /// <summary>
    /// Index into historys of the record on screen; the slide container sits at -moveWidth *
    /// curHistory.
    /// </summary>
    private int curHistory;
    /// <summary>
    /// Whichever of Data1 or Data2 holds the record on screen; UpdateHistoryData checks it to pick
    /// which child to move.
    /// </summary>
    private WorldFightHistoryItem curHistoryData;
    private string curGuildId;
    public TweenPosition moveTP;
    public Transform child1;
    public Transform child2;
    /// <summary>
    /// Width of one history page; the container and children are placed at multiples of it.
    /// </summary>
    private float moveWidth = 1280f;
    /// <summary>
    /// Item targeted by OnPressAdd and OnPressReduce, set through SetAssignItem; those two methods
    /// need it set first.
    /// </summary>
    private WorldFightAssignItem curAssignItem;
    public UIPlayTween fight;
    public UIPlayTween reward;
    public UIPlayTween history;
    public UIPlayTween league;
    public UIPlayTween assign;
    public UIPlayTween invite;
    public UIPlayTween rule;
    public UIInput inviteInput;
    public UIPlayTween fightEnd;
    /// <summary>
    /// Latest world-fight data, read by ShowFight; its "state" value decides whether the alliance
    /// prompt appears.
    /// </summary>
    public Dictionary<string,object> curFightData = new Dictionary<string, object>();
    public UIPlayTween guildList;
    public UIScrollView guildsScroll;
    private float lastSendTime;
    /// <summary>
    /// Guild list last shown, kept so OnClickInviteGuild can drop one entry and redraw the rest.
    /// </summary>
    private Dictionary<string, object> curGuilds = new Dictionary<string, object>();
    /// <summary>
    /// Refresh counter sent with the invite-list request; OnClickInvite resets it or keeps
    /// counting.
    /// </summary>
    private int guildRefreshCount = 0;

    protected override void Awake()
    {
        base.Awake();
        // Both timers start now, so the first countdown refresh and the first periodic request
        // wait their full intervals.
        lastRefreshTime = lastSendTime = Time.realtimeSinceStartup;

        // Registers this page and takes its context, so other code can reach the page and the
        // bindings are shared.
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightCtx;
        context.reward.Rewards.Clear();
        // Builds the four reward tiers, keyed "1" to "4" in the prize table; each prize string is
        // split on ',' and '&' into items.
        for (int i = 1; i <= 4; i++)
        {
            WorldFightRewardItem item = new WorldFightRewardItem();
            string value = DataSingleton<CastellanprizeMgr>.instance._GetValueByPropertyName(i + string.Empty, CastellanprizeKey.prize + string.Empty);
            Tools.SetItemRewards(item.Rewards, value, ',', '&',
                    new BaseItemContext.OnPress(OnPressItem), new Action(OnPressUpItem));
            context.reward.Rewards.Add(item);
        }


        // Daily rewards come from one task entry and are split on ';' and '&', unlike the tier
        // rewards above.
        context.reward.DailyRewards.Clear();
        string dailyReward = DataSingleton<DailyTaskMgr>.instance._GetValueByPropertyName("1018", DailyTaskKey.rewards);
        Tools.SetItemRewards(context.reward.DailyRewards, dailyReward, ';', '&',
                new BaseItemContext.OnPress(OnPressItem), new Action(OnPressUpItem));



        // Every listener added here has a matching RemoveListener in OnDestroy; keep the two lists
        // in step.
        Messenger<List<object>>.AddListener("LeagueSocietys", LeagueSocietys);
        Messenger.AddListener("LeagueInviteSuccess", LeagueInviteSuccess);
        Messenger< Dictionary<string,object>>.AddListener("WorldFightRewardList", WorldFightRewardList);
        Messenger.AddListener("WorldFightRewardAssign", WorldFightRewardAssign);
        Messenger<List<object>>.AddListener("WorldFightHistory", WorldFightHistory);
        Messenger<Dictionary<string,object>>.AddListener("WorldFightEnd", WorldFightEnd);
        Messenger.AddListener("LeagueInviteReply", LeagueInviteReply);
        Messenger<Dictionary<string,object>>.AddListener("WorldFightGuildList",WorldFightGuildList);
    }

    private void OnDestroy()
    {
        Messenger<List<object>>.RemoveListener("LeagueSocietys", LeagueSocietys);
        Messenger.RemoveListener("LeagueInviteSuccess", LeagueInviteSuccess);
        Messenger<Dictionary<string, object>>.RemoveListener("WorldFightRewardList", WorldFightRewardList);
        Messenger.RemoveListener("WorldFightRewardAssign", WorldFightRewardAssign);
        Messenger<List<object>>.RemoveListener("WorldFightHistory", WorldFightHistory);
        Messenger<Dictionary<string, object>>.RemoveListener("WorldFightEnd", WorldFightEnd);
        Messenger.RemoveListener("LeagueInviteReply", LeagueInviteReply);
        Messenger<Dictionary<string, object>>.RemoveListener("WorldFightGuildList", WorldFightGuildList);

    }

    /// <summary>
    /// After a successful invite, closes the invite panel and clears the typed guild id.
    /// </summary>
    public void LeagueInviteSuccess()
    {
        invite.Play(false);
        inviteInput.value = string.Empty;
    }

    /// <summary>
    /// Drops the chosen guild from the cached list and rebuilds the list, so it disappears from the
    /// panel.
    /// </summary>
    public void OnClickInviteGuild(string guildId)
    {
        curGuilds.Remove(guildId);
        WorldFightGuildList(curGuilds);
    }

    public void OnClickHideEnd()
    {
        fightEnd.Play(false);
    }

    public void OnClickCancelGuilds()
    {
        guildList.Play(false);
    }

    /// <summary>
    /// Shows the guild list panel and turns each guild dictionary into a list item. The level is
    /// derived from contribution and then used to look up the member cap shown with the current
    /// member count.
    /// </summary>
    private void WorldFightGuildList(Dictionary<string,object> guilds)
    {
        // Scrolls back to the top before the items are replaced.
        guildsScroll.ResetPosition();
        curGuilds = guilds;
        guildList.Play(true);

        List<WorldFightLeagueItem> items = new List<WorldFightLeagueItem>();
        foreach (var item in guilds.Values)
        {
            WorldFightLeagueItem fight = new WorldFightLeagueItem();
            Dictionary<string,object> data = item as Dictionary<string,object>;
            fight.IsShow = true;
            fight.guildId = data[GuildKey.id + string.Empty].ToString();
            string contribution = data[GuildKey.contribution + string.Empty].ToString();
            fight.Icon = data[GuildKey.icon + string.Empty].ToString();
            int level = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(contribution));
            fight.Level = "LV" + level;
            fight.PeopleNum = DataSingleton<LocalizationMgr>.instance.GetValue("人数:{0}/{1}", 
                data[GuildKey.curMembers + string.Empty].ToString(),
                DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(level + string.Empty, TypeGuildKey.maxmember + string.Empty));
            fight.IdNum = string.Format("ID:{0}",fight.guildId);
            fight.Descript = data[GuildKey.manifesto + string.Empty].ToString();
            fight.Name = data[GuildKey.name + string.Empty].ToString();

            items.Add(fight);
        }

        // Copies the new items into the bound list, which the UI then shows.
        Tools.CopyContextList(items, context.Guilds);
    }

    public void OnClickLookId()
    {
        invite.Play(true);
    }

    /// <summary>
    /// Fills the reward-assignment panel from the reply. Each entry with rewards "-1" has not been
    /// assigned yet and shows an even share: total 900 over 3 entries gives 300 each. Entries with
    /// a value show it with state 3.
    /// </summary>
    private void WorldFightRewardList(Dictionary<string,object> dic)
    {
        assign.Play(true);

        context.assign.State = int.Parse(dic["state"].ToString());
        context.assign.ResIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("2", ResourcesKey.icon + string.Empty);
        context.assign.AssignTeams.Clear();
        int totalGet = int.Parse(dic["total"].ToString());
        List<object> infos = dic["rewards"] as List<object>;
        bool isClear = false;
        // Divisor for the even share; with no entries the loop does not run, so no division
        // happens.
        int preNum = infos.Count;
        for (int i = 0; i < infos.Count; i++)
        {
            Dictionary<string,object> data = infos[i] as Dictionary<string,object>;
            WorldFightAssignItem item = new WorldFightAssignItem();
            item.IsShow = true;
            item.HuntVal = DataSingleton<LocalizationMgr>.instance.GetValue("伤害输出：{0}",data["hurt"].ToString());
            item.Icon = data["icon"].ToString();
            item.Name = data["name"].ToString();
            item.id = data["gid"].ToString();
            item.ResIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("2", ResourcesKey.icon + string.Empty);
            string gets = data["rewards"].ToString();
            // The item state for unassigned entries depends on the panel state from the reply: 1
            // if it was 1, else 2.
            if(gets == "-1")
            {
                isClear = true;
                if(context.assign.State == 1)
                {
                    item.State = 1;
                }
                else
                {
                    item.State = 2;
                }
                item.ResNum = (totalGet / preNum).ToString();
            }
            else
            {
                // isClear is overwritten each pass, so only the last entry decides whether the
                // panel state is forced to 2 below.
                isClear = false;
                item.State = 3;
                item.ResNum = gets;
            }
            context.assign.AssignTeams.Add(item);
        }

        if(!isClear)
        {
            context.assign.State = 2;
        }
        // The remaining pool starts at 0 because the even shares above already hand out the total.
        context.assign.RemainTotalResNum = "0";
        context.assign.TotalResNum = totalGet + string.Empty;
    }

    /// <summary>
    /// On fight end, closes any of the three fight subpages that is showing, sends a request, and
    /// fills the winner text and guild details for the end panel.
    /// </summary>
    private void WorldFightEnd(Dictionary<string,object> dic)
    {
        if (MonoSingleton<MainPageMgr>.instance.pageWorldFightField && MonoSingleton<MainPageMgr>.instance.pageWorldFightField.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightField(false);
        }
        if (MonoSingleton<MainPageMgr>.instance.pageWorldFightPoint && MonoSingleton<MainPageMgr>.instance.pageWorldFightPoint.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightPoint(false);
        }
        if (MonoSingleton<MainPageMgr>.instance.pageWorldFightRank && MonoSingleton<MainPageMgr>.instance.pageWorldFightRank.IsShow)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightRank(false);
        }

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7305",null,true);
        string camp = dic["camp"].ToString();
        // Camp "1" and "2" pick the two winner texts; any other value leaves WinStr as it was.
        if(camp == "1")
        {
            context.WinStr = DataSingleton<LocalizationMgr>.instance.GetValue("领主方获胜");
        }
        else if(camp == "2")
        {
            context.WinStr = DataSingleton<LocalizationMgr>.instance.GetValue("联盟方获胜");
        }
        context.GuildIcon = dic["icon"].ToString();
        context.GuildName = dic["name"].ToString();
        context.GuildSlogan = dic["manifesto"].ToString();

        fightEnd.Play(true);
    }

    private void WorldFightRewardAssign()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("分配奖励成功！"));
        assign.Play(false);
    }

    /// <summary>
    /// Marks the alliance invite as answered, so the next ShowFight does not prompt again.
    /// </summary>
    private void LeagueInviteReply()
    {
        curFightData["state"] = "0";
    }

    /// <summary>
    /// Entering the fight is refused until the countdown has run out and IsFighting is set.
    /// </summary>
    public void OnClickFight()
    {
        if(!context.IsFighting)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("还没有到领主之战时间！"));
            return;
        }

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7315",null,true);
    }

	/// <summary>
	/// Loads the fight tab from curFightData: the next fight time, the guild id, a possible
	/// alliance prompt, and this guild's details.
	/// </summary>
	private void GetWorldFightData(Dictionary<string,object> dic)
    {
        // nextDate is in milliseconds since the Unix epoch; it is added to the epoch converted to
        // local time.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        endTime = startTime.AddMilliseconds(long.Parse(dic["nextDate"].ToString()));
        // Recomputes right away so IsFighting is current for the checks below.
        CaculateRemainTime();
        curGuildId = dic["guildId"].ToString();
        // State "1" opens a two-button box; both buttons send the same request with result 1 or 0
        // for curGuildId, then close the box.
        if(dic["state"].ToString() == "1")
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                DataSingleton<LocalizationMgr>.instance.GetValue("领主邀请您成为同盟，是否同意？"), () =>
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("guildId", curGuildId);
                data.Add("result", 1);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7303", data, true);
                MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOut();
            }, DataSingleton<LocalizationMgr>.instance.GetValue("同意"), () =>
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("guildId", curGuildId);
                data.Add("result", 0);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7303", data, true);
                MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOut();
            }, DataSingleton<LocalizationMgr>.instance.GetValue("拒绝"), true);
        }

        // After returning from a lord battle, re-enters the fight if it is still running, or
        // clears the packet wait. The game type is then reset, so this runs once per return.
        if(MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)
        {
            if(context.IsFighting)
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7315", null, true);
            }
            else
            {
                MonoSingleton<MainPageMgr>.instance.isWaitPacket = false;
            }
            MonoSingleton<GameControl>.instance.gameType = GameType.None;
        }
        // Having a guild is taken from whether "icon" is present; name and manifesto are only read
        // in that case.
        context.HaveGuild = dic.ContainsKey("icon");
        context.IsHavaRankData = dic["openGuildRank"].ToString() == "1";
        if(context.HaveGuild)
        {
            context.GuildIcon = dic["icon"].ToString();
            context.GuildName = dic["name"].ToString();
            context.GuildSlogan = dic["manifesto"].ToString();
            
        }
    }

    /// <summary>
    /// Shows the league panel. Entries without a "guild" key become tip placeholders that keep only
    /// their state; the others get the same guild fields as the guild list.
    /// </summary>
    private void LeagueSocietys(List<object> list)
    {
        ResetState();
        league.Play(true);

        List<WorldFightLeagueItem> items = new List<WorldFightLeagueItem>();
        for (int i = 0; i < list.Count; i++)
        {
            WorldFightLeagueItem none = new WorldFightLeagueItem();
            Dictionary<string,object> data = list[i] as Dictionary<string,object>;
            none.IsTip = !data.ContainsKey("guild");
            none.IsShow = true;
            none.State = int.Parse(data["state"].ToString());

            if (!none.IsTip)
            {
                Dictionary<string, object> guild = data["guild"] as Dictionary<string, object>;
                none.guildId = guild[GuildKey.id + string.Empty].ToString();
                string icon = guild[GuildKey.icon + string.Empty].ToString();
                none.Icon = icon;
                string contribution = guild[GuildKey.contribution + string.Empty].ToString();
                int level = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(contribution));
                none.Level = "LV" + level;

                none.PeopleNum = DataSingleton<LocalizationMgr>.instance.GetValue("人数:{0}/{1}",
                    guild[GuildKey.curMembers + string.Empty].ToString(),
                    DataSingleton<TypeGuildMgr>.instance._GetValueByPropertyName(level + string.Empty, TypeGuildKey.maxmember + string.Empty));
                none.IdNum = string.Format("ID:{0}", none.guildId);
                none.Descript = guild[GuildKey.manifesto + string.Empty].ToString();
                none.Name = guild[GuildKey.name + string.Empty].ToString();

            }

            items.Add(none);
        }

        Tools.CopyContextList(items, context.league.Leagues);
    }

    /// <summary>
    /// Runs only while the page is shown. It refreshes the countdown about once a second and,
    /// during a fight, sends a request about every 10 seconds.
    /// </summary>
    private void Update()
    {
        if (!IsShow)
            return;

        if(Time.realtimeSinceStartup - lastRefreshTime > 1)
        {
            lastRefreshTime = Time.realtimeSinceStartup;
            CaculateRemainTime();
        }

        if(context.IsFighting && Time.realtimeSinceStartup - lastSendTime > 10)
        {
            lastSendTime = Time.realtimeSinceStartup;
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7325", null, false);
        }
    }

    /// <summary>
    /// Compares server time with endTime. Before endTime it is not fighting and formats the days,
    /// hours, minutes and seconds left. From endTime on it sets IsFighting to true.
    /// </summary>
    private void CaculateRemainTime()
    {
        // Server time is also milliseconds since the epoch, in the same local conversion as
        // GetWorldFightData, so both sides match.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime nowTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
        if (nowTime < endTime)
        {
            context.IsFighting = false;
            TimeSpan timeSpan = endTime - nowTime;
            context.RemainTime = DataSingleton<LocalizationMgr>.instance.GetValue("{0}天{1}时{2}分{3}秒",
                timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }
        else
        {
            context.IsFighting = true;
        }
    }

    /// <summary>
    /// Clicks the first tab each time the page opens, so it always starts on that tab.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        tabButtons[0].tabButton.OnClick();
    }

    public void OnClickHideAssign()
    {
        assign.Play(false);
    }

    /// <summary>
    /// Hides every tab panel; each Show method calls this first so only one panel is visible.
    /// </summary>
    private void ResetState()
    {
        fight.Play(false);
        reward.Play(false);
        history.Play(false);
        league.Play(false);
        assign.Play(false);
        invite.Play(false);
        rule.Play(false);
    }
    public void ShowFight()
    {
        ResetState();
        fight.Play(true);
        // Rebuilds the fight tab from the stored data each time the tab opens.
        GetWorldFightData(curFightData);
    }

    public void ShowHistory()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7324",null,true);
    }

    /// <summary>
    /// History records from the last reply; an empty dictionary in it shows as an empty card.
    /// </summary>
    List<object> historys = new List<object>();
    private void WorldFightHistory(List<object> list)
    {
        ResetState();
        history.Play(true);

        historys = list;
        InitHistory();
    }

    public void ShowReward()
    {
        ResetState();
        reward.Play(true);
    }

    /// <summary>
    /// Sets HaveLeague before the request; the list itself arrives through LeagueSocietys.
    /// </summary>
    public void ShowLeague()
    {
        this.context.league.HaveLeague = true;

        MonoSingleton<HttpRequestControl>.instance.SendRequest("7301", null, true);
    }

    public void ShowAssign()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7320", null, true);
    }

    public void OnClickInfo()
    {
        rule.Play(true);
        // The rule text is read from a loaded config file by its file name.
        context.rule.Content = MonoSingleton<FirstInitData>.instance.ConfigDatas["castellRule.txt"].ToString();
    }

    public void OnClickCloseInfo()
    {
        rule.Play(false);
    }

    /// <summary>
    /// Submits the assignment only when nothing is left in the pool; the ids and amounts are sent
    /// as one string.
    /// </summary>
    public void OnClickConfirmAssign()
    {
        if (int.Parse(context.assign.RemainTotalResNum) > 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("还有未分配的奖励！"));
            return;
        }

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gid", GetAssinStr());
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7321", data, true);
    }

    public void OnClickLookAssign()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7320", null, true);
    }

    /// <summary>
    /// The current count is sent, then incremented: a reset call sends 0, and each later call with
    /// reset false sends 1, 2 and so on.
    /// </summary>
    public void OnClickInvite(bool reset = true)
    {
        if(reset)
        {
            guildRefreshCount = 0;
        }
        Dictionary<string, object> send = new Dictionary<string, object>();
        send.Add("refreshCount", guildRefreshCount++);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7327", send, true);
    }

    public void OnClickComfirmInvite()
    {
        Dictionary<string, object> send = new Dictionary<string, object>();
        send.Add("guildId", inviteInput.value);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7300", send,true);
    }


    /// <summary>
    /// Rewinds the tween before setting the new from and to, so the slide always starts at begin.
    /// </summary>
    public void MovePositon(TweenPosition pos, float duration, Vector3 begin, Vector3 end)
    {
        pos.ResetToBeginning();
        pos.from = begin;
        pos.to = end;
        pos.duration = duration;
        pos.Play(true);
    }

    /// <summary>
    /// Moves one record back: from index 2 the container slides from -2560 to -1280 at width 1280.
    /// </summary>
    public void OnClickFrontPage()
    {
        curHistory--;
        MovePositon(moveTP, 0.3f, new Vector3(-moveWidth * (curHistory +1), 0, 0), new Vector3(-moveWidth * curHistory, 0, 0));

        UpdateHistoryData(false);
    }

    /// <summary>
    /// Places the hidden child one width before or after the visible one, then loads the new record
    /// into it. The two children alternate, so with 3 records child1 holds indexes 0 and 2 and
    /// child2 holds index 1.
    /// </summary>
    private void UpdateHistoryData(bool next)
    {
        if (curHistoryData == context.history.Data1)
        {
            if (!next)
            {
                child2.transform.localPosition = child1.transform.localPosition - new Vector3(moveWidth, 0, 0);
            }
            else
            {
                child2.transform.localPosition = child1.transform.localPosition + new Vector3(moveWidth, 0, 0);
            }
                     
            SetHistory(context.history.Data2);
        }
        else
        {
            if (!next)
            {
                child1.transform.localPosition = child2.transform.localPosition - new Vector3(moveWidth, 0, 0);
            }
            else
            {
                child1.transform.localPosition = child2.transform.localPosition + new Vector3(moveWidth, 0, 0);
            }
            SetHistory(context.history.Data1);
        }
    }

    public void OnClickBackPage()
    {
        curHistory++;
        MovePositon(moveTP, 0.3f, new Vector3(-moveWidth * (curHistory -1), 0, 0), new Vector3(-moveWidth * curHistory, 0, 0));

        UpdateHistoryData(true);
    }

    /// <summary>
    /// Starts on the newest record. With an odd count the last index is even and goes to child1,
    /// with an even count it goes to child2, and the other child sits one width to the left.
    /// </summary>
    private void InitHistory()
    {
        // With no records, both cards are marked empty and paging is turned off.
        if (historys.Count == 0)
        {
            context.history.HaveNext = false;
            context.history.HavePre = false;
            context.history.Data1.IsEmpty = true;
            context.history.Data2.IsEmpty = true;
            return;
        }
        curHistory = historys.Count - 1;
        // Offsets the container so the child at moveWidth * curHistory lands at the origin: 3
        // records give -2560.
        moveTP.transform.localPosition = new Vector3(-moveWidth * curHistory, 0, 0);

        if(historys.Count % 2 == 0)
        {
            child2.transform.localPosition = new Vector3(moveWidth * curHistory, 0, 0);
            child1.transform.localPosition = child2.transform.localPosition - new Vector3(moveWidth, 0, 0);
            SetHistory(context.history.Data2);
        }
        else
        {
            child1.transform.localPosition = new Vector3(moveWidth * curHistory, 0, 0);
            child2.transform.localPosition = child1.transform.localPosition - new Vector3(moveWidth, 0, 0);
            SetHistory(context.history.Data1);
        }
    }

    /// <summary>
    /// Loads record curHistory into the given card. Next is turned off at the newest record and
    /// previous at the first, and the title number is the index plus one.
    /// </summary>
    private void SetHistory(WorldFightHistoryItem item)
    {
        curHistoryData = item;
        context.history.HaveNext = curHistory == historys.Count - 1 ? false : true;
        context.history.HavePre = curHistory == 0 ? false : true;
        curHistoryData.Title = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}届领主挑战赛领主",curHistory + 1);
        Dictionary<string, object> data = historys[curHistory] as Dictionary<string, object>;
        // An empty record dictionary shows an empty card and skips the field reads.
        item.IsEmpty = data.Count == 0;
        if (item.IsEmpty)
            return;
        item.Name = data["nickname"].ToString(); 
        item.SocietyName = data["name"].ToString();
        string head = data["head"].ToString();
        item.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
        item.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
        item.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
    }

    public override string GetPageName()
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("领主之战");
    }
    public override void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageWorldFight(false, null);
    }

    /// <summary>
    /// Moves 100 from the pool to the selected item: a pool of 300 and an item at 0 become 200 and
    /// 100. When the pool is 0 or less, a tip is shown instead.
    /// </summary>
    public void OnPressAdd()
    {
        int total = int.Parse(context.assign.RemainTotalResNum);
        if(total <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经没有剩余奖励了！"));
            return;
        }

        int cur = int.Parse(curAssignItem.ResNum);
        curAssignItem.ResNum = (cur + 100) + string.Empty;
        total -= 100;
        context.assign.RemainTotalResNum = total + string.Empty;
    }

    /// <summary>
    /// Moves 100 back to the pool unless the item is already at 0 or less.
    /// </summary>
    public void OnPressReduce()
    {
        int cur = int.Parse(curAssignItem.ResNum);
        if(cur <= 0)
        {
            return;
        }
        curAssignItem.ResNum = (cur - 100) + string.Empty;
        int total = int.Parse(context.assign.RemainTotalResNum);
        total += 100;
        context.assign.RemainTotalResNum = total + string.Empty;
    }

    public void SetAssignItem(WorldFightAssignItem item)
    {
        curAssignItem = item;
    }

    /// <summary>
    /// Joins id:amount pairs with commas, for example two teams with 300 and 200 give "a:300,b:200"
    /// for ids a and b.
    /// </summary>
    private string GetAssinStr()
    {
        string str = string.Empty;
        for (int i = 0; i < context.assign.AssignTeams.Count; i++)
        {
            WorldFightAssignItem item = context.assign.AssignTeams.GetItem(i);
            str += item.id + ":" + item.ResNum;
            if(i != context.assign.AssignTeams.Count - 1)
            {
                str += ",";
            }
        }
        return str;
    }

    /// <summary>
    /// Shows the item tip above the pressed item by its CID; OnPressUpItem hides it on release.
    /// </summary>
    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty,
                PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty,
                PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
