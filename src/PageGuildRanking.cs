/*
 * Drives the ranking page, rebuilding the personal and guild ranking lists from GuildMgr data on
 * each bring-in and then selecting the first tab. BrushProtossRanking orders both data sets
 * through Tools and numbers each entry by position. It turns the first 30 entries into row objects
 * with the two static builders and finds the viewer's own entry by uid or guild id to fill the
 * context's own rows. The rows reach the bound collections through coroutines started with
 * StartCoroutine, while the scroll views are reset at once. ShowPersonRanking and ShowGuildRanking
 * set the list flag and its matching titles.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageGuildRanking : TweenPage
{
    /// <summary>
    /// Cached in Awake from MainPageMgr's context; every method here reads and writes this shared
    /// instance.
    /// </summary>
    private GuildRankingContext guildRankingContext;
    public UIScrollView PersonUSV;

    public UIScrollView GuildUSV;

    /// <summary>
    /// Registers this page on MainPageMgr's context and starts on the personal list. This must run
    /// before OnPreBringIn, which relies on the cached context.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        guildRankingContext = MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext;

        MonoSingleton<MainPageMgr>.instance.Context.pageGuildRanking = this;

        this.guildRankingContext.IsGuildRanking = false;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Rebuilds both lists on every bring-in, then clicks the first tab. tabButtons comes from
        // the base class and needs at least one entry, or the index throws.
        this.BrushProtossRanking();

        //设置标签默认选择第一个
        this.tabButtons[0].tabButton.OnClick();
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        // Closes this page through MainPageMgr after the base back handling has run.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildRanking(false);
    }

    /// <summary>
    /// Sets the flag to false, so the check that follows takes the personal-list titles, looked up
    /// through LocalizationMgr.
    /// </summary>
    public void ShowPersonRanking()
    {
        guildRankingContext.IsGuildRanking = false;
        if (guildRankingContext.IsGuildRanking)
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("战队排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的战队");
        }
        else
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("个人排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的排名");
        }
    }

    /// <summary>
    /// Sets the flag to true, so the check that follows takes the guild-list titles, looked up
    /// through LocalizationMgr.
    /// </summary>
    public void ShowGuildRanking()
    {
        guildRankingContext.IsGuildRanking = true;
        if (guildRankingContext.IsGuildRanking)
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("战队排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的战队");
        }
        else
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("个人排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的排名");
        }
    }
    /// <summary>
    /// Titles are chosen from the flag's current value, which Awake sets to false and the Show
    /// methods change. Both lists are then built in one pass each over the ordered data.
    /// </summary>
    private void BrushProtossRanking()
    {
        var orderPersonPRanking = Tools.GetOrderPersonPRankData(DataSingleton<GuildMgr>.instance.PersongProtossRanking);
        var orderProtossTotal = Tools.GetOrderProtossTotalRankData(DataSingleton<GuildMgr>.instance.GuildProtossRanking);
        List<PersonRanking> personRankingContextList = new List<PersonRanking>();
        List<GuildRanking> guildRankingContextList = new List<GuildRanking>();

        if (guildRankingContext.IsGuildRanking)
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("战队排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的战队");
        }
        else
        {
            guildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("个人排名");
            guildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的排名");
        }


        // These stay null unless the viewer appears in the data. In that case the context's
        // own-entry rows are left unchanged.
        Dictionary<string, object> personDic = null;
        Dictionary<string, object> guilldDic = null;

        for (int i = 0; i < orderPersonPRanking.Count; i++)
        {
            Dictionary<string, object> data = orderPersonPRanking[i] as Dictionary<string, object>;
            // Writes the 1-based position as the entry's rank string, replacing any rank it had:
            // index 0 becomes "1" and index 29 becomes "30".
            data[GuildProtossRankKey.rank.ToString()] = (i + 1).ToString();
            // Only indexes 0 to 29, the first 30 entries, get a row object. The loop still visits
            // every entry, so the viewer is found even when ranked below 30.
            if (i <= 29)
            {
                PersonRanking PRank = new PersonRanking();
                GetPerRankStruction(data, PRank);
                personRankingContextList.Add(PRank);
            }
            // Compares the entry's uid, as a string, with the logged-in user's uid from UserMgr.
            // An entry without a uid key throws KeyNotFoundException.
            if (data[PersonProtossRankKey.uid.ToString()].ToString() == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString()))
            {
                personDic = data;
            }
        }
        // Hands the new rows to a coroutine that copies them into the bound collection. The own
        // entry is filled afterwards, independently of the list copy.
        StartCoroutine(Tools.DelayCopyContextList<PersonRanking>(personRankingContextList, guildRankingContext.PersonRankingList));
        if (personDic != null)
        {
            GetPerRankStruction(personDic,this.guildRankingContext.personRanking);
        }



        for (int i = 0; i < orderProtossTotal.Count; i++)
        {
            Dictionary<string, object> data = orderProtossTotal[i] as Dictionary<string, object>;
            data[GuildProtossRankKey.rank.ToString()] = (i + 1).ToString();
            if (i <= 29)
            {
                GuildRanking GRank = new GuildRanking();
                GetGuildRankingStruction(data, GRank);
                guildRankingContextList.Add(GRank);
            }
            // Matches the entry's id against GuildMgr's own guild id, again comparing strings.
            if (data[GuildProtossRankKey.id.ToString()].ToString() == DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id))
            {
                guilldDic = data;
            }
        }
        StartCoroutine(Tools.DelayCopyContextList<GuildRanking>(guildRankingContextList, guildRankingContext.GuildRankingList));
        if (guilldDic != null)
        {
            GetGuildRankingStruction(guilldDic,this.guildRankingContext.guildRanking);
        }
        // Unity's bool conversion is false for an unassigned or destroyed scroll view, so either
        // view may be missing and is then skipped.
        if (PersonUSV)
        {
            this.PersonUSV.ResetPosition();
        }
        if (GuildUSV)
        {
            this.GuildUSV.ResetPosition();
        }
    }
    /// <summary>
    /// Fills a guild row from one ranking entry. For ranks 1 to 3 the sprite names are built from
    /// the rank, so rank 2 gives "number02" and "ring_02". Higher ranks show the rank as text with
    /// a fixed sprite name in both slots. The rank must parse as an int, or int.Parse throws
    /// FormatException.
    /// </summary>
    private static void GetGuildRankingStruction(Dictionary<string, object> GuildDic, GuildRanking GRank)
    {
        if (int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString()) <= 3)
        {
            GRank.GRankingIcon = "number0" + int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString());
        }
        else
        {
            GRank.GRankingNumber = GuildDic[GuildProtossRankKey.rank.ToString()].ToString();
            GRank.GRankingIcon = "AAAAAA";
        }
        if (int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString()) <= 3)
        {
            GRank.GRankingLine = "ring_0" + int.Parse(GuildDic[GuildProtossRankKey.rank.ToString()].ToString());
        }
        else
        {
            GRank.GRankingLine = "AAAAAA";
        }

        GRank.GuildIcon = GuildDic[GuildProtossRankKey.icon.ToString()].ToString();
        // The level is derived from the contribution value through TypeGuildMgr rather than read
        // from the entry, and shown with an "Lv " prefix.
        GRank.GuildLevel = "Lv " + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(GuildDic[GuildProtossRankKey.contribution.ToString()].ToString()));
        GRank.GuildName = GuildDic[GuildProtossRankKey.name.ToString()].ToString();
        GRank.GTotalProtoss = GuildDic[GuildProtossRankKey.protoss.ToString()].ToString();
        GRank.AllGuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
        // A manifesto longer than 18 characters is cut to its first 18 plus "...", so a
        // 25-character text becomes 21 characters. Texts of 18 or fewer are kept as is, and the
        // full text stays in AllGuildVows for the tooltip.
        GRank.GuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString().Length > 18 ?
            (GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString()).Substring(0, 18) + "..." :
            GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
    }
    /// <summary>
    /// Fills a person row from one ranking entry. Ranks 1 to 3 get badge and ring names built from
    /// the rank, such as "number01" and "ring_01" for rank 1. Other ranks get fixed sprite names
    /// and the rank as text.
    /// </summary>
    private static void GetPerRankStruction(Dictionary<string, object> PerDic, PersonRanking pRank)
    {
        if (int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()) <= 3)
        {
            pRank.RankingIcon = "number0" + int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString());
            pRank.RankingLine = "ring_0" + int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString());
        }
        else
        {
            pRank.RankingIcon = "AAAAAAAA";
            pRank.RankingLine = "AAAAAAA";
            pRank.RankingNumber = PerDic[PersonProtossRankKey.rank.ToString()].ToString();
        }


        // The level is computed from the entry's exp through ExpMgr, then prefixed with "Lv ".
        pRank.SummonerLevel = "Lv " + DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(PerDic[PersonProtossRankKey.exp.ToString()].ToString()));
        pRank.SummonerName = PerDic[PersonProtossRankKey.nickname.ToString()].ToString();
        // Adds base and loot protoss as ints and turns the sum into a string by appending
        // string.Empty, so 120 and 30 give "150". In the default unchecked context, a sum past
        // int.MaxValue wraps to a negative number.
        pRank.TotalProtoss = int.Parse(PerDic[PersonProtossRankKey.baseProtoss.ToString()].ToString()) + int.Parse(PerDic[PersonProtossRankKey.lootProtoss.ToString()].ToString()) + string.Empty;
        // The sword key may be absent from an entry; the fight number then shows "0" instead of
        // throwing.
        if (PerDic.ContainsKey(PersonProtossRankKey.sword.ToString()))
        {
            pRank.FightNumber = PerDic[PersonProtossRankKey.sword.ToString()].ToString();
        }
        else
        {
            pRank.FightNumber = "0";
        }
        // One head id selects the summoner icon, hero background and hero frame, all resolved
        // through UserMgr.
        string headID = PerDic[PersonProtossRankKey.head.ToString()].ToString();
        pRank.SummonerIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroIcon);
        pRank.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroBg);
        pRank.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headID, HeroIconInfor.HeroBox);
        // Each of reward slots 1 to 3 is looked up by rank and slot number, giving an icon name,
        // an item id and a count. The ids go into IconID1 to IconID3 for the press tooltips.
        pRank.RewardIcon1 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            1, ProtossRewardType.icon);
        pRank.IconID1 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            1, ProtossRewardType.id);
        pRank.RewardNumber1 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            1, ProtossRewardType.number);

        pRank.RewardIcon2 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            2, ProtossRewardType.icon);
        pRank.IconID2 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            2, ProtossRewardType.id);
        pRank.RewardNumber2 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            2, ProtossRewardType.number);

        pRank.RewardIcon3 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            3, ProtossRewardType.icon);
        pRank.IconID3 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            3, ProtossRewardType.id);
        pRank.RewardNumber3 = DataSingleton<GuildProtossRewardMgr>.instance.GetRewardInfor(int.Parse(PerDic[PersonProtossRankKey.rank.ToString()].ToString()),
            3, ProtossRewardType.number);
    }



    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
