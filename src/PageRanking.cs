/*
 * Fills the shared RankingContext for a multi-tab leaderboard page. Each load routine sets the
 * context's IsShow* flags so that one panel is visible, then turns raw rank dictionaries from
 * LeaderboardMgr, UserDailyTaskMgr or TypeGuildfbMgr into item contexts. The category numbers 1 to
 * 7 link the Types string, the SendDatas list and the public tab handlers. A handler sends an HTTP
 * request while its number is missing from SendDatas, and renders cached manager data only once
 * the number is recorded. OnPreBringIn clears SendDatas, builds the tabs once, preloads the
 * category named by Types and clicks its tab. Built lists reach the context through
 * Tools.DelayCopyContextList coroutines, with surplus pooled items removed from the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageRanking : TweenPage
{
    /// <summary>
    /// Played with Play(false) at the start of every tab handler except PowerRanking.
    /// </summary>
    public UIPlayTween upt;
    /// <summary>
    /// Scroll views whose positions are reset after each load, so a newly shown list starts at its
    /// top. A null list skips the reset.
    /// </summary>
    public List<UIScrollView> uIScrollViews;
    /// <summary>
    /// Shared context taken from MainPageMgr in Awake. Every load routine writes into it, so Awake
    /// must run before any of them.
    /// </summary>
    private RankingContext rankingContext;
    /// <summary>
    /// Category numbers whose data has been requested or preloaded since the last OnPreBringIn. A
    /// handler whose number is present renders from cached data instead of sending a request.
    /// </summary>
    private List<int> SendDatas = new List<int>();

    /// <summary>
    /// Category to open on, as a string "1" to "7". It is read by OnPreBringIn and Refresh to
    /// choose the load routine and the tab index.
    /// </summary>
    [HideInInspector]
    public string Types = string.Empty;
    string CurrentTypes = "-1";

    protected override void Awake()
    {
        // The base setup runs first. Then the page registers itself on the main page context so
        // other code can reach it as pageRanking.
        base.Awake();
        rankingContext = MonoSingleton<MainPageMgr>.instance.Context.rankingContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageRanking = this;
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Refresh switches on the Types field, not on its types argument, so the argument has no
    /// effect on which tab is clicked.
    /// </summary>
    public void Refresh(string types)
    {
        // Numbers map to tab indices as 1-4 to 1-4, 5 to 0, 6 to 5 and 7 to 6. This is the same
        // mapping OnPreBringIn uses. Any other value clicks nothing, but the scroll views are
        // still reset.
        switch (Types)
        {   
            case "1": tabButtons [1].tabButton.OnClick(); break;
            case "2": tabButtons [2].tabButton.OnClick(); break;
            case "3": tabButtons [3].tabButton.OnClick(); break;
            case "4": tabButtons [4].tabButton.OnClick(); break;
            case "5": tabButtons [0].tabButton.OnClick(); break;
            case "6": tabButtons [5].tabButton.OnClick(); break;
            case "7": tabButtons [6].tabButton.OnClick(); break;
        }

        SetUIScrollViewPostion();
    }

    /// <summary>
    /// Calls ResetPosition on each listed scroll view in order.
    /// </summary>
    void SetUIScrollViewPostion()
    {
        if (uIScrollViews != null)
        {
            for (int i = 0; i < uIScrollViews.Count; i++)
            {
                uIScrollViews[i].ResetPosition();
            }
        }
    }

    /// <summary>
    /// Shows only the max-power panel, fills MaxPowerRank from up to four cached entries and sets
    /// its localized title.
    /// </summary>
    void LoadMaxPowerRankingDatas()
    {
        rankingContext.IsShowFightRank = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowTXRank = false;
        rankingContext.IsShowGuildRanking = false;
        rankingContext.IsShowMaxPower = true;
        LoadMaxPowerData(MonoSingleton<LeaderboardMgr>.instance.MaxPowerData);
        rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("最强王者");
    }

    /// <summary>
    /// Shows the fight-rank panel and fills PowerList from PowerDatas with type "1". Type "1" gives
    /// the top three the rank_fight_ icons in SetLeaderBoardItem.
    /// </summary>
    void LoadPowerRankingDatas()
    {
        rankingContext.IsShowFightRank = true;
        rankingContext.IsShowMaxPower = false;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowGuildRanking = false;
        rankingContext.IsShowTXRank = false;
        LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.PowerDatas, "1");
        rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("战力排行");
    }
    /// <summary>
    /// Uses the same fight-rank panel and PowerList as the power ranking, but reads LevelDatas.
    /// Type "2" selects the rank_level_ icons for the top three.
    /// </summary>
    void LoadLevelRankingDatas()
    {
        rankingContext.IsShowFightRank = true;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowMaxPower = false;
        rankingContext.IsShowGuildRanking = false;

        rankingContext.IsShowTXRank = false;
        LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.LevelDatas, "2");
        rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("等级排行");
    }

    /// <summary>
    /// Uses the fight-rank panel with LeaderboardMgr.Datas and type "3", so the top three get
    /// rank_pvp_ icons and no score is shown.
    /// </summary>
    void LoadPVPRankingDatas()
    {
        rankingContext.IsShowFightRank = true;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowTXRank = false;
        rankingContext.IsShowGuildRanking = false;
        rankingContext.IsShowMaxPower = false;
        LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.Datas, "3");
        rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("荣耀排行");

    }

    /// <summary>
    /// Shows the light-battle panel but fills PowerList through LoadPowerData from Datas. Type "7"
    /// still turns on the score field for each row.
    /// </summary>
    void LoadLightBattleRankingDatas()
    {
        rankingContext.IsShowFightRank = false;
        rankingContext.IsShowLightBattle = true;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowTXRank = false;
        rankingContext.IsShowGuildRanking = false;
        rankingContext.IsShowMaxPower = false;
        LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.Datas, "7");
        rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("光明排行");
    }
    /// <summary>
    /// Shows only the TX panel. The rows come from UserDailyTaskMgr through LoadTXData, not from
    /// LeaderboardMgr.
    /// </summary>
    void LoadTXRankingDatas()
    {
        rankingContext.IsShowFightRank = false;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowMaxPower = false;
        rankingContext.IsShowGuildRanking = false;
        rankingContext.IsShowTXRank = true;
        LoadTXData();
    }

    /// <summary>
    /// Shows only the guild panel. The guild list and the player's own guild row come from
    /// LoadGuildData.
    /// </summary>
    void LoadGuildRankingDatas()
    {
        rankingContext.IsShowFightRank = false;
        rankingContext.IsShowLightBattle = false;
        rankingContext.IsShowRoleRank = false;
        rankingContext.IsShowMaxPower = false;
        rankingContext.IsShowGuildRanking = true;
        rankingContext.IsShowTXRank = false;
        LoadGuildData();
    }

    /// <summary>
    /// Runs each time the page is brought in. Clearing SendDatas first means categories other than
    /// the preloaded one send a new request on their first click this time.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        SendDatas.Clear();

        // mainPageTab is null only before CreateTab has run, so the canClick hook is attached and
        // the tabs are built just once.
        if (mainPageTab == null)
        {
            foreach (TabButtonInfo btn in tabButtons)
            {
                // The tab is found by comparing its label with the localized text, so the hook is
                // attached only if a button's name matches that text exactly.
                if (btn.buttonName == DataSingleton<LocalizationMgr>.instance.GetValue("天选排行"))
                {
                    btn.canClick = CanClickGodPvpRanking;
                }
            }
            CreateTab();
        }
        // The category's number is added to SendDatas before its tab is clicked. If the click
        // reaches the matching handler below, that handler takes its cached branch and sends no
        // request.
        switch (Types)
        {
            case "1":
                LoadPowerRankingDatas();
                SendDatas.Add(1);
                tabButtons [1].tabButton.OnClick();
                break;
            case "2":
                LoadLevelRankingDatas();
                SendDatas.Add(2);
                tabButtons [2].tabButton.OnClick();
                break;
            case "3":
                LoadPVPRankingDatas();
                SendDatas.Add(3);
                tabButtons [3].tabButton.OnClick();
                break;
            case "4":
                LoadTXRankingDatas ();
                SendDatas.Add (4);
                tabButtons [4].tabButton.OnClick ();
                break;
            case "5":
                LoadMaxPowerRankingDatas();
                SendDatas.Add(5);
                tabButtons [0].tabButton.OnClick();
                break;
            case "6":
                LoadGuildRankingDatas();
                SendDatas.Add(6);
                tabButtons [5].tabButton.OnClick();
                break;
            // Case "7" loads through LoadPVPRankingDatas, which fills PowerList from Datas with
            // type "3". It records 7 and clicks tab 6.
            case "7":
                LoadPVPRankingDatas();
                SendDatas.Add(7);
                tabButtons [6].tabButton.OnClick();
                break;
        }
        SetUIScrollViewPostion();
    }

    /// <summary>
    /// Fills the three champion items from the first entries of rankList. Each entry must be a
    /// dictionary with uid, name, head, lv, sword and roles keys, or the indexers throw.
    /// </summary>
    public void RefreshChampionItems(List<object> rankList)
    {

        const int championCount = 3;
        List<PvpItem> topThreeItems = new List<PvpItem>();
        topThreeItems.Add(rankingContext.ChampionItem1);
        topThreeItems.Add(rankingContext.ChampionItem2);
        topThreeItems.Add(rankingContext.ChampionItem3);
        int count = 0;
        // count is the smaller of three and the list length. For two entries only ChampionItem1
        // and ChampionItem2 are touched, and ChampionItem3 keeps whatever it showed before.
        if (rankList.Count >= championCount)
        {
            count = championCount;
        }
        else
        {
            count = rankList.Count;
        }

        for (int i = 0; i < count; i++)
        {
            Dictionary<string, object> rankData = rankList[i] as Dictionary<string, object>;
            string uid = rankData["uid"].ToString();
            string name = rankData["name"].ToString();
            string headId = rankData["head"].ToString();
            string lv = rankData["lv"].ToString();
            string sword = rankData["sword"].ToString();
            List<object> roleDatas = rankData["roles"] as List<object>;

            PvpItem item = topThreeItems[i];
            item.Name = name;
            // The sword value is passed as the format argument of the localized fight-value text.
            item.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力{0}", sword);
            item.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroIcon);
            item.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBg);
            item.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBox);
            item.Level = "Lv" + lv;
            item.Rank = i + 1;
            // i + 1 is at most 3 here, so every champion gets one of the three sprite names.
            if (i + 1 == 1)
            {
                item.RankSprite = "first";
            }
            else if (i + 1 == 2)
            {
                item.RankSprite = "second";
            }
            else if (i + 1 == 3)
            {
                item.RankSprite = "third";
            }
            // Picks the role whose model is shown. Roles with a sword key compete by the highest
            // value, and only a value above zero counts. A role without sword is taken only if
            // nothing is chosen yet, and the scan then stops.
            string cid = string.Empty;
            int tempLevel = 0;
            foreach (object role in roleDatas)
            {
                Dictionary<string, object> roleData = role as Dictionary<string, object>;
                if (roleData.ContainsKey("sword"))
                {
                    // For example, roles [{sword:500,cid:A},{cid:B}] give A, because B comes after
                    // cid is set. Roles [{cid:B},{sword:900,cid:C}] give B, because the loop
                    // breaks before C.
                    int level = int.Parse(roleData["sword"].ToString());
                    if (level > tempLevel)
                    {
                        cid = roleData[UserRolesKey.cid.ToString()].ToString();
                        tempLevel = level;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(cid))
                    {
                        cid = roleData[UserRolesKey.cid.ToString()].ToString();
                        break;
                    }
                }
            }

            // On first use three hidden slots are created. Later calls hide the existing three, so
            // slots from the previous champion never stay visible when the new one has fewer
            // roles.
            if (item.HeroItemCollection.Count == 0)
            {
                for (int j = 0; j < 3; j++)
                {
                    HeroBottomCtx hbc = new HeroBottomCtx();
                    item.HeroItemCollection.Add(hbc);
                    hbc.IsShow = false;
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    HeroBottomCtx hbc = item.HeroItemCollection.GetItem(j);
                    hbc.IsShow = false;
                }
            }
            // Only the first three roles are shown; GetItem past the third slot has no
            // created slot behind it.
            for (int j = 0; j < roleDatas.Count && j < 3; j++)
            {
                HeroBottomCtx hbc = item.HeroItemCollection.GetItem(j);
                SetHeroItem(hbc, roleDatas[j] as Dictionary<string, object>);
                hbc.IsShow = true;
            }

            // If no role set cid, an empty string is passed to GetHeroSkinModel.
            item.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(cid);
        }

    }

    /// <summary>
    /// Returns the info text filled by the module check for id "21". The boolean result of that
    /// check is not used in the return value.
    /// </summary>
    string CanClickGodPvpRanking()
    {
        string info = string.Empty;

        //天选竞技场模块是否开启
        bool _canClick = MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("21", ref info);


        return info;
    }

    /// <summary>
    /// Fills one champion hero slot from a role dictionary that holds cid, skinId, star, node,
    /// proexp and lv. The icon comes from the skin, not from the cid.
    /// </summary>
    void SetHeroItem(HeroBottomCtx hbc, Dictionary<string, object> heroData)
    {
        string cid = heroData["cid"] + "";
        string skinId = heroData[UserRolesKey.skinId.ToString()].ToString();

        hbc.IconName = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
        int star = int.Parse(heroData["star"] + "");
        hbc.StepBorder = Tools.GetHeroBoxByStarLv(star);
        // The last character of cid is used as the quality digit. For example, cid "100235" gives
        // "head_box05b", and the same digit is parsed for the star lookup below.
        hbc.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";

        // The node passed to the star lookup is adjusted from the raw node and proexp by
        // Tools.GetRealNode. The result is a numeric string that int.Parse reads on the next line.
        string node = Tools.GetRealNode(cid,
            int.Parse(heroData[UserRolesKey.node.ToString()].ToString()),
            int.Parse(heroData[UserRolesKey.proexp.ToString()].ToString())
        );
        string starLv = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(node));

        hbc.SetStarLv(starLv);
        hbc.SetQuality(cid);

        string level = heroData["lv"].ToString();
        hbc.Level = level;
        hbc.LevelLabel = "Lv" + level;

        hbc.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp.ToString());
    }

    /// <summary>
    /// Rebuilds the TX rank rows from godPvpRanks, ordered by Tools.GetOrderRankData.
    /// </summary>
    void LoadTXData()
    {
        List<GodPvpRankItem> rankItems = new List<GodPvpRankItem>();
        // The collection is cleared before the null check, so missing data leaves an empty list
        // rather than the old rows.
        rankingContext.TXrank.RankCollection.Clear();
        if (DataSingleton<UserDailyTaskMgr>.instance.godPvpRanks == null)
        {
            return;
        }
        List<object> rankList = Tools.GetOrderRankData(DataSingleton<UserDailyTaskMgr>.instance.godPvpRanks);
        for (int i = 0; i < rankList.Count; i++)
        {
            Dictionary<string, object> data = rankList[i] as Dictionary<string, object>;
            GodPvpRankItem item = new GodPvpRankItem();
            SetRankData(data, item);
            rankingContext.TXrank.RankCollection.Add(item);
        }

        // The context-level IsMyRank is always set true here. Only TXrank.IsMyRank depends on
        // whether godPvpMyRank has at least one entry.
        rankingContext.IsMyRank = true;
        if (DataSingleton<UserDailyTaskMgr>.instance.godPvpMyRank != null
           && DataSingleton<UserDailyTaskMgr>.instance.godPvpMyRank.Count >= 1)
        {
            rankingContext.TXrank.IsMyRank = true;
            // The player's own row is written into the existing UserItem rather than a new item.
            SetRankData(DataSingleton<UserDailyTaskMgr>.instance.godPvpMyRank, rankingContext.TXrank.UserItem);
        }
        else
        {
            rankingContext.TXrank.IsMyRank = false;
        }

    }
    /// <summary>
    /// Builds the guild ranking list from GuildRankingData and finds the player's own guild.
    /// </summary>
    void LoadGuildData()
    {
        // A player without a guild name gets the not-joined title, but the ranking list is still
        // built below.
        if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName)))
        {

            rankingContext.IsGuildMyRank = false;
            rankingContext.GuildTitle = DataSingleton<LocalizationMgr>.instance.GetValue("未加入战队");
        }
        else
        {
            rankingContext.IsGuildMyRank = true;
        }
        rankingContext.IsMyRank = true;
        List<object> guildRanks = Tools.GetOrderRankData(DataSingleton<TypeGuildfbMgr>.instance.GuildRankingData);
        List<GuildRanking> GuildRankList = new List<GuildRanking>();
        // 只取前30条，同时查找当前公会的数据
        Dictionary<string, object> MyGuildinfo = null;
        // Rows are kept only for indices 0 to 29. The match against guild_id scans every row, so a
        // guild ranked 45th is still found for the player's own row.
        for (int i = 0; i < guildRanks.Count; i++)
        {
            Dictionary<string, object> GuildRank = guildRanks[i] as Dictionary<string, object>;
            if (i <= 29)
            {
                GuildRanking GRank = new GuildRanking();
                GetGuildRankingStruction(GuildRank, GRank);
                GuildRankList.Add(GRank);
            }
            if (GuildRank[GuildProtossRankKey.id.ToString()].ToString() == DataSingleton<TypeGuildfbMgr>.instance.guild_id)
            {
                MyGuildinfo = GuildRank;
            }
        }
        // If the player's guild is not in the list, the title is replaced with the no-data text.
        // This also overrides the not-joined text set above.
        if (MyGuildinfo == null)
        {
            rankingContext.IsGuildMyRank = false;
            rankingContext.GuildTitle = DataSingleton<LocalizationMgr>.instance.GetValue("暂无战队数据");
        }
        // The coroutine is started here, and the trimming below runs in the same call after
        // StartCoroutine returns.
        base.StartCoroutine(Tools.DelayCopyContextList(GuildRankList, rankingContext.GuildRankingList));

        // The trim target is the full rank count, not the 30-row cap. For example, with 40 pooled
        // items and 35 ranks, indices 39 down to 35 are removed and 35 items remain.
        int guildCount = guildRanks.Count;      //判断当前排名组队数量，多余的直接去除
        if (rankingContext.GuildRankingList.Count > guildCount)
        {
            int Last = rankingContext.GuildRankingList.Count;   //池子里激活item
            int removeCount = Last - guildCount;
            // Items are removed from the last index downwards, so each GetItem index still refers
            // to an item that has not moved.
            for (int i = Last - 1; i > guildCount - 1; i--)
            {
                rankingContext.GuildRankingList.Remove(rankingContext.GuildRankingList.GetItem(i));
            }
        }

        // 设置我的公会数据
        if (MyGuildinfo != null)
        {
            // The own-guild row is filled in place on rankingContext.guildRanking. When no match
            // was found it keeps its previous values.
            GetGuildRankingStruction(MyGuildinfo, rankingContext.guildRanking);
        }       
    }

    //公会数据和我的战队排行赋值
    static void GetGuildRankingStruction(Dictionary<string, object> GuildDic, GuildRanking GRank)
    {
        // Maps a guild rank dictionary onto a GuildRanking. Rank, icon, contribution, name,
        // nickname and manifesto must be present, and rank must parse as an integer.
        if (int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString()) <= 3)
        {
            // Ranks 1 to 3 get a medal icon, for example rank 2 gives "number02". GRankingNumber
            // is not written in this branch, so it keeps its earlier value on a reused object.
            GRank.GRankingIcon = "number0" + int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString());
        }
        else
        {
            GRank.GRankingNumber = GuildDic[GuildProtossRankKey.rank.ToString()].ToString();
            GRank.GRankingIcon = "AAAAAA";
        }

        // The ring line follows the same split, for example rank 3 gives "ring_03". Lower ranks
        // get the same placeholder sprite name as the icon.
        if (int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString()) <= 3)
        {
            GRank.GRankingLine = "ring_0" + int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString());
        }
        else
        {
            GRank.GRankingLine = "AAAAAA";
        }

        GRank.GuildIcon = GuildDic[GuildProtossRankKey.icon.ToString()].ToString();
        // The displayed level is computed from the guild's contribution by TypeGuildMgr, not read
        // from the rank data.
        GRank.GuildLevel = "Lv " + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(GuildDic[GuildProtossRankKey.contribution.ToString()].ToString())).ToString();
        GRank.GuildName = GuildDic[GuildProtossRankKey.name.ToString()].ToString();
        GRank.GTotalProtoss = GuildDic["nickname"].ToString();
        GRank.AllGuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
        // The full manifesto goes to AllGuildVows. GuildVows is cut to 18 characters plus "..."
        // when longer, so a 25-character text becomes 21 characters.
        GRank.GuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString().Length > 18 ? GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString().Substring(0, 18) + "..." : GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
    }

    /// <summary>
    /// Fills a TX rank item from a leaderboard dictionary. Rank, head, uid, nickname, pot,
    /// victoryCount, defeatedCount, curSword and division must all be present.
    /// </summary>
    void SetRankData(Dictionary<string, object> data, GodPvpRankItem item)
    {
        
        item.IsShow = true;
        item.Rank = data[LeaderboardKey.rank.ToString()].ToString();
        item.IsRank1 = item.Rank == "1";
        item.IsRank2 = item.Rank == "2";
        item.IsRank3 = item.Rank == "3";
        // For ranks 1 to 3 the rank text is cleared, so only the medal flag shows. Other ranks
        // show their number.
        if (item.IsRank1 || item.IsRank2 || item.IsRank3)
        {
            item.Rank = string.Empty;
        }

        string headId = data[LeaderboardKey.head.ToString()].ToString();
        item.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroIcon);
        item.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBg);
        item.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headId, HeroIconInfor.HeroBox);

        item.UID = data[LeaderboardKey.uid.ToString()].ToString();
        item.Name = data[LeaderboardKey.nickname.ToString()].ToString();
        item.WinPoint = data[LeaderboardKey.pot.ToString()].ToString();
        item.Win = data[LeaderboardKey.victoryCount.ToString()].ToString();
        item.Lost = data[LeaderboardKey.defeatedCount.ToString()].ToString();
        item.FightVal = data[LeaderboardKey.curSword.ToString()].ToString();
        // The division value is looked up in DivisionMgr twice, for its icon and for its name. The
        // name is shown in the Level field.
        item.Icon = DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(data[LeaderboardKey.division.ToString()].ToString(), DivisionKey.icon + "");
        item.Level = DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(data[LeaderboardKey.division.ToString()].ToString(), DivisionKey.name + "");


    }

    /// <summary>
    /// Builds at most four max-power rows from the first entries of MaxPowerData, in list order.
    /// Unlike LoadPowerData, this list is not sorted or trimmed here.
    /// </summary>
    void LoadMaxPowerData(List<object> MaxPowerData)
    {
        rankingContext.IsMyRank = true;
        List<MaxPowerInfor> MaxpowerRankList = new List<MaxPowerInfor>();


        int rankCount = 4;
        if (MaxPowerData.Count < rankCount)
        {
            rankCount = MaxPowerData.Count;
        }
        for (int i = 0; i < rankCount; i++)
        {
            Dictionary<string, object> Cdata = MaxPowerData[i] as Dictionary<string, object>;

            MaxPowerInfor Mpi = new MaxPowerInfor();

            string head = Cdata[LeaderboardKey.head.ToString()].ToString();
            Mpi.UID = Cdata[LeaderboardKey.uid.ToString()].ToString();
            Mpi.UserLevel = Cdata[LeaderboardKey.lv.ToString()].ToString();
            Mpi.UserName = Cdata[LeaderboardKey.nickname.ToString()].ToString();
            // The background texture is chosen by position, so rows 1 to 4 load
            // Textures/plane_rank01 to plane_rank04.
            Mpi.RankBg = MonoSingleton<ResourceManager>.instance.Load("Textures/plane_rank0" + (i + 1), typeof(Texture2D), false, true) as Texture2D;
            Mpi.rank = i + 1;
            Mpi.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            Mpi.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            Mpi.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            MaxpowerRankList.Add(Mpi);
        }

        base.StartCoroutine(Tools.DelayCopyContextList(MaxpowerRankList, rankingContext.MaxPowerRank));
    }

    /// <summary>
    /// Same steps as LoadPowerData, but the rows go into LightBattleList. IsMyRank starts false and
    /// becomes true only when the player's uid is found.
    /// </summary>
    void LoadLightBattleData(List<Dictionary<string, object>> Cdata, string Types)
    {
        rankingContext.IsMyRank = false;
        // Sorting by rank first makes the top-30 cut below take the best 30 rows.
        Cdata = Tools.GetOrderRanDic(Cdata);
        int count = Cdata.Count;

        if (count >= 30)
        {
            count = 30;
        }

        // The player's own row is searched over the whole sorted list, not only the first 30, so a
        // player ranked 80th still gets MyRanking and MyPower filled.
        for (int i = 0; i < Cdata.Count; i++)
        {
            Dictionary<string, object> data = Cdata[i];
            string uid = data[LeaderboardKey.uid + ""] + "";
            if (uid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + ""))
            {
                rankingContext.MyRanking = data[LeaderboardKey.rank + ""].ToString();

                LeaderBoardItemContext Item = new LeaderBoardItemContext();
                SetLeaderBoardItem(Item, data, Types);

                rankingContext.MyPower.Copy(Item);


                rankingContext.IsMyRank = true;
                break;
            }
        }
        // Surplus pooled items are removed from the end until the list holds at most count items,
        // before the new rows are copied in.
        if (rankingContext.LightBattleList.Count > count)
        {
            int last = rankingContext.LightBattleList.Count;   //池子里激活item
            int removeCount = last - count;
            for (int i = last - 1; i > count - 1; i--)
            {
                rankingContext.LightBattleList.Remove(rankingContext.LightBattleList.GetItem(i));
            }
        }
        List<LeaderBoardItemContext> PowerDataList = new List<LeaderBoardItemContext>();
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, object> rowData = Cdata[i];
            LeaderBoardItemContext Item = new LeaderBoardItemContext();
            SetLeaderBoardItem(Item, rowData, Types);

            PowerDataList.Add(Item);
        }

        base.StartCoroutine(Tools.DelayCopyContextList(PowerDataList, rankingContext.LightBattleList));
    }

    /// <summary>
    /// Shared by the power, level, PVP and light-type loads. It sorts the rows, fills the player's
    /// own entry and copies up to 30 rows into PowerList.
    /// </summary>
    void LoadPowerData(List<Dictionary<string, object>> Cdata, string Types)
    {
        rankingContext.IsMyRank = false;
        Cdata = Tools.GetOrderRanDic(Cdata);
        int count = Cdata.Count;

        // count is capped at 30. For 12 rows it stays 12, and for 55 rows it becomes 30.
        if (count >= 30)
        {
            count = 30;
        }

        for (int i = 0; i < Cdata.Count; i++)
        {
            Dictionary<string, object> data = Cdata[i];
            string uid = data[LeaderboardKey.uid + ""] + "";
            if (uid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + ""))
            {
                // MyPower is updated by copying from a freshly built item, so the same context
                // object stays bound.
                rankingContext.MyRanking = data[LeaderboardKey.rank + ""].ToString();

                LeaderBoardItemContext Item = new LeaderBoardItemContext();
                SetLeaderBoardItem(Item, data, Types);

                rankingContext.MyPower.Copy(Item);

                rankingContext.IsMyRank = true;
                break;
            }
        }
        // For example, with 30 pooled items and 12 new rows, indices 29 down to 12 are removed
        // from the back, leaving 12 to be overwritten by the copy coroutine.
        if(rankingContext.PowerList.Count > count)
        {
            int last = rankingContext.PowerList.Count;   //池子里激活item
            int removeCount = last - count;
            for (int i = last - 1; i > count - 1; i--)
            {
                rankingContext.PowerList.Remove(rankingContext.PowerList.GetItem(i));
            }
        }
        List<LeaderBoardItemContext> PowerDataList = new List<LeaderBoardItemContext>();
        for (int i = 0; i < count; i++)
        {
            Dictionary<string, object> rowData = Cdata[i];
            LeaderBoardItemContext Item = new LeaderBoardItemContext();
            SetLeaderBoardItem(Item, rowData, Types);

            PowerDataList.Add(Item);
        }

        base.StartCoroutine(Tools.DelayCopyContextList(PowerDataList, rankingContext.PowerList));

    }

    /// <summary>
    /// Orders two role dictionaries by their integer pos value, ascending. Equal positions compare
    /// as 0.
    /// </summary>
    int CompareTeamPos(object role1, object role2)
    {
        Dictionary<string, object> roleDic1 = role1 as Dictionary<string, object>;
        Dictionary<string, object> roleDic2 = role2 as Dictionary<string, object>;

        if (int.Parse(roleDic1["pos"].ToString()) < int.Parse(roleDic2["pos"].ToString()))
        {
            return -1;
        }
        else if (int.Parse(roleDic1["pos"].ToString()) > int.Parse(roleDic2["pos"].ToString()))
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Converts one leaderboard row into a LeaderBoardItemContext. The types string only changes
    /// the medal icon for the top three and whether a score is shown.
    /// </summary>
    public void SetLeaderBoardItem(LeaderBoardItemContext lbic, Dictionary<string, object> leaderboardData, string types)
    {
        // All three flags are reset first, so a reused context never keeps a medal from an earlier
        // rank.
        lbic.IsRank3 = lbic.IsRank2 = lbic.IsRank1 = false;
        string rank = leaderboardData[LeaderboardKey.rank + ""].ToString();
        lbic.Rank = string.Empty;
        if (rank == "1")
        {
            lbic.IsRank1 = true;
        }
        else if (rank == "2")
        {
            lbic.IsRank2 = true;
        }
        else if (rank == "3")
        {
            lbic.IsRank3 = true;
        }
        else
        {
            lbic.Rank = rank;
        }
        // The box name is built for every rank, for example rank 15 gives "ring_015".
        lbic.RankBox = "ring_0" + rank;
        if (rank == "1" || rank == "2" || rank == "3")
        {
            // For the top three, types "1" gives rank_fight_0N, "2" gives rank_level_0N, and "3"
            // or "7" gives rank_pvp_0N. Any other type leaves RankIcon unchanged.
            switch (types)
            {
                case "1":
                    lbic.RankIcon = "rank_fight_0" + rank;
                    break;
                case "2":
                    lbic.RankIcon = "rank_level_0" + rank;
                    break;
                case "3":
                case "7":
                    lbic.RankIcon = "rank_pvp_0" + rank;
                    break;
            }
        }
        else
        {
            // Below the top three the pvp icon name is used for every type, for example rank 12
            // gives "rank_pvp_012".
            lbic.RankIcon = "rank_pvp_0" + rank;
        }

        int uid = int.Parse(leaderboardData[LeaderboardKey.uid + ""].ToString());
        // A uid below 10000000 takes the name from the RankRewardMgr robotName entry for this
        // rank. Otherwise the name comes from the row, so rank must parse as an integer.
        if (uid < 10000000)
        {
            lbic.Name = DataSingleton<RankRewardMgr>.instance.GetRankingReward(int.Parse(rank), RankRewardKey.robotName);
        }
        else
        {
            lbic.Name = leaderboardData[LeaderboardKey.name + ""] + "";
        }
        // The coin, gold and diam fields are written only when their keys exist. When a key is
        // missing, the context keeps its prior value.
        if (leaderboardData.ContainsKey(LeaderboardKey.coin + ""))
            lbic.Coins = leaderboardData[LeaderboardKey.coin + ""] + "";
        if (leaderboardData.ContainsKey(LeaderboardKey.gold + ""))
            lbic.Gold = leaderboardData[LeaderboardKey.gold + ""] + "";
        if (leaderboardData.ContainsKey(LeaderboardKey.diam + ""))
            lbic.Diam = leaderboardData[LeaderboardKey.diam + ""] + "";

        string head = leaderboardData[LeaderboardKey.head + ""] + "";
        lbic.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
        lbic.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
        lbic.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);

        lbic.UID = leaderboardData[LeaderboardKey.uid + ""] + "";

        // Only type "7" shows a score, and only then must the row carry a score key.
        if (types == "7")
        {
            lbic.IsShowScore = true;
            lbic.Score = leaderboardData[LeaderboardKey.score + ""] + "";
            
        }
        else
        {
            lbic.IsShowScore = false;
        }

        lbic.FightVal = leaderboardData[LeaderboardKey.sword + ""] + "";

        lbic.Level = leaderboardData[LeaderboardKey.lv + ""] + "";

        if (leaderboardData.ContainsKey(LeaderboardKey.roles.ToString()))
        {
            List<object> rolesList = leaderboardData[LeaderboardKey.roles + ""] as List<object>;

            // Sorting happens in place on the list held by the leaderboard data, so the stored
            // roles are left ordered by pos.
            rolesList.Sort(CompareTeamPos);
            List<object> defaultRoles = new List<object>();
            List<object> addRoles = new List<object>();
            for (int i = 0; i < rolesList.Count; i++)
            {
                Dictionary<string, object> tempData = rolesList[i] as Dictionary<string, object>;
                // Roles at positions 0 to 3 go to Teams and higher positions go to AddTeams. Both
                // lists are appended to, and the callers in this file pass a new context.
                if (int.Parse(tempData[UserRolesKey.pos.ToString()].ToString()) < 4)
                {
                    defaultRoles.Add(rolesList[i]);
                }
                else
                {
                    addRoles.Add(rolesList[i]);
                }
            }

            for (int i = 0; i < defaultRoles.Count; i++)
            {
                HeroBottomCtx hbc = new HeroBottomCtx();
                Dictionary<string, object> role = defaultRoles[i] as Dictionary<string, object>;
                string cid = role[UserRolesKey.cid + ""] + "";
                string lv = role[UserRolesKey.lv + ""] + "";
                int star = int.Parse(role[UserRolesKey.star + ""] + "");

                // The icon key is rebuilt from characters 2 to 4 of cid. For example, "120345"
                // gives "034" and the key "100341", so cid must have at least five characters.
                string heroProperty = cid.Substring(2, 3);
                hbc.IconName = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + heroProperty + "1");
                hbc.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "b";
                hbc.StepBorder = Tools.GetHeroBoxByStarLv(star);
                hbc.IsShow = true;


                string node = Tools.GetRealNode(cid,
                    int.Parse(role[UserRolesKey.node.ToString()].ToString()),
                    int.Parse(role[UserRolesKey.proexp.ToString()].ToString())
                );
                string starLv = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(node));
                hbc.SetStarLv(starLv);
                hbc.SetQuality(cid);
                hbc.LevelLabel = "Lv" + lv;
                lbic.Teams.Add(hbc);
            }


            for (int i = 0; i < addRoles.Count; i++)
            {
                HeroBottomCtx hbc = new HeroBottomCtx();
                Dictionary<string, object> role = addRoles[i] as Dictionary<string, object>;
                string cid = role[UserRolesKey.cid + ""] + "";
                string lv = role[UserRolesKey.lv + ""] + "";
                int star = int.Parse(role[UserRolesKey.star + ""] + "");


                string heroProperty = cid.Substring(2, 3);
                hbc.IconName = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + heroProperty + "1");
                hbc.StepBorder = Tools.GetHeroBoxByStarLv(star);
                // Added-team slots use the "1a" background variant. For example, a cid ending in 5
                // gives "head_box051a", where the main team would get "head_box05b".
                hbc.StepBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + "1a";
                hbc.IsShow = true;

                string node = Tools.GetRealNode(cid,
                    int.Parse(role[UserRolesKey.node.ToString()].ToString()),
                    int.Parse(role[UserRolesKey.proexp.ToString()].ToString()));
                string starLv = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(node));
                hbc.SetStarLv(starLv);
                hbc.SetQuality(cid);
                hbc.LevelLabel = "Lv" + lv;
                lbic.AddTeams.Add(hbc);
            }
        }

    }
    /// <summary>
    /// Power tab handler, category 1. It shows cached PowerDatas once 1 is recorded; otherwise it
    /// sends request "1015".
    /// </summary>
    public void PowerRanking()
    {
            if (SendDatas.Count >= 1 && SendDatas.Contains(1))
            {
                rankingContext.IsShowFightRank = true;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowMaxPower = false;
                rankingContext.IsShowGuildRanking = false;
                LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.PowerDatas, "1");
                rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("战力排行");
                SetUIScrollViewPostion();

            }
            else
            {
                // This branch only sends the request and records the number. It does not fill the
                // context, so the next call takes the cached branch.
                MonoSingleton<HttpRequestControl>.instance.SendRequest("1015", null, true);
                SendDatas.Add(1);
            }

    }

    /// <summary>
    /// Guild tab handler, category 6. It renders through LoadGuildData once 6 is recorded;
    /// otherwise it sends request "7241".
    /// </summary>
    public void GuildRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(6))
            {
                rankingContext.IsShowFightRank = false;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowMaxPower = false;
                rankingContext.IsShowGuildRanking = true;
                LoadGuildData();
                SetUIScrollViewPostion();

            }
            else
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7241", null, true);
                SendDatas.Add(6);
            }

    }

    /// <summary>
    /// Light-battle tab handler, category 7. Unlike LoadLightBattleRankingDatas, it reads
    /// lightBattleData and fills LightBattleList.
    /// </summary>
    public void LightRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(7))
            {
                Debug.Log("光明");
                rankingContext.IsShowFightRank = false;
                rankingContext.IsShowLightBattle = true;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowGuildRanking = false;
                rankingContext.IsShowMaxPower = false;
                LoadLightBattleData(MonoSingleton<LeaderboardMgr>.instance.lightBattleData,"7");
                rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("光明排行");
                SetUIScrollViewPostion();
            }
            else
            {
                // The first call sends request "12306" and records 7 without filling the context.
                MonoSingleton<HttpRequestControl>.instance.SendRequest("12306", null, true);
                SendDatas.Add(7);
            }
    }

    /// <summary>
    /// Level tab handler, category 2. It shows cached LevelDatas with type "2" once recorded;
    /// otherwise it sends request "1014".
    /// </summary>
    public void LevelRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(2))
            {
                rankingContext.IsShowFightRank = true;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowMaxPower = false;
                rankingContext.IsShowGuildRanking = false;
                LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.LevelDatas, "2");
                rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("等级排行");
                SetUIScrollViewPostion();
            }
            else
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("1014", null, true);
                SendDatas.Add(2);
            }
    }

    /// <summary>
    /// Max-power tab handler, category 5. It shows up to four cached rows once 5 is recorded;
    /// otherwise it sends request "1017".
    /// </summary>
    public void MaxPowerRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(5))
            {
                rankingContext.IsShowFightRank = false;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowMaxPower = true;
                rankingContext.IsShowGuildRanking = false;
                LoadMaxPowerData(MonoSingleton<LeaderboardMgr>.instance.MaxPowerData);
                rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("最强王者");
                SetUIScrollViewPostion();
            }
            else
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("1017", null, true);
                SendDatas.Add(5);
            }

    }

    /// <summary>
    /// PVP tab handler, category 3. It shows cached Datas with type "3" once recorded; otherwise it
    /// sends request "2016".
    /// </summary>
    public void PvpRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(3))
            {   
                rankingContext.IsShowFightRank = true;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowTXRank = false;
                rankingContext.IsShowGuildRanking = false;
                rankingContext.IsShowMaxPower = false;
                LoadPowerData(MonoSingleton<LeaderboardMgr>.instance.Datas, "3");
                rankingContext.PowerRankName = DataSingleton<LocalizationMgr>.instance.GetValue("荣耀排行");
                SetUIScrollViewPostion();
            }
            else
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2016", null, true);
                SendDatas.Add(3);
            }

    }
    /// <summary>
    /// After the base back handling, tells MainPageMgr to take the ranking page out.
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageRanking(false);
    }
    /// <summary>
    /// TX tab handler, category 4. It rebuilds the TX rows from UserDailyTaskMgr once 4 is
    /// recorded; otherwise it sends request "2058".
    /// </summary>
    public void NewPvpRanking()
    {
        upt.Play(false);
            if (SendDatas.Count >= 1 && SendDatas.Contains(4))
            {
                rankingContext.IsShowFightRank = false;
                rankingContext.IsShowLightBattle = false;
                rankingContext.IsShowRoleRank = false;
                rankingContext.IsShowTXRank = true;
                rankingContext.IsShowMaxPower = false;
                rankingContext.IsShowGuildRanking = false;
                LoadTXData();
                SetUIScrollViewPostion();
            }
            else
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2058", null, true);
                SendDatas.Add(4);
            }
    }
}
