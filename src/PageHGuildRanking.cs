/*
 * Fills the guild ranking page each time it is brought in. BrushGuildInfor sets the headings,
 * resets the scroll view, orders the guild ranking data from GuildMgr, and turns the rows into
 * GuildRanking items through GetGuildRankingStruction. The first 30 rows go to GuildRankingList.
 * The row whose id matches the player's guild goes to MyGuildList wherever it ranks.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageHGuildRanking : ChildTweenPage
{
    #region .CS File

    private HGuildRankingContext hGuildRankingContext = null;

    public UIScrollView uv;

    public override void OnAwake()
    {
        base.OnAwake();
        hGuildRankingContext = new HGuildRankingContext();
        itemData.SetContext(hGuildRankingContext);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushGuildInfor();
    }

    void BrushGuildInfor()
    {
        hGuildRankingContext.ListTitle = DataSingleton<LocalizationMgr>.instance.GetValue("战队排名");
        hGuildRankingContext.MyTitle = DataSingleton<LocalizationMgr>.instance.GetValue("我的战队");
        if (uv != null)
        {
            uv.ResetPosition();
        }
        List<object> totalDataList = 
            Tools.GetOrderProtossTotalRankData(DataSingleton<GuildMgr>.instance.GuildProtossRanking);
        // With no data, IsEmpty is set and the method returns before either list is touched, so
        // rows from an earlier bring-in stay in the collections.
        if (totalDataList == null || totalDataList.Count == 0)
        {
            hGuildRankingContext.IsEmpty = true;
            return ;
        }
        hGuildRankingContext.IsEmpty = false;

        if (hGuildRankingContext.GuildRankingList != null && hGuildRankingContext.GuildRankingList.Count >= 1 )
        {
            hGuildRankingContext.GuildRankingList.Clear();
        }

        Dictionary<string, object> mySelfDic = null;
        for (int i = 0; i < totalDataList.Count; i++)
        {
            Dictionary<string, object> GuildDic = totalDataList[i] as Dictionary<string, object>;
            // The 1-based position is written into each row under the rank key.
            // GetGuildRankingStruction reads the rank from there, so this write must happen before
            // that call.
            GuildDic[GuildProtossRankKey.rank.ToString()] = (i + 1).ToString();

            // Only indices 0 to 29 are added, so at most 30 guilds are listed; later rows are
            // still scanned for the player's guild.
            if (i <= 29)
            {
                GuildRanking GRank = new GuildRanking();
                GetGuildRankingStruction(GuildDic, GRank);
                hGuildRankingContext.GuildRankingList.Add(GRank);
            }

            if (GuildDic[GuildProtossRankKey.id.ToString()].ToString() ==
                DataSingleton<GuildMgr>.instance.GetValue(GuildKey.id))
            {
                mySelfDic = GuildDic;
            }
        }

        // MyGuildList is cleared and refilled only when the player's guild is found; otherwise it
        // keeps its earlier content.
        if (mySelfDic != null)
        {
            if (hGuildRankingContext.MyGuildList != null && hGuildRankingContext.MyGuildList.Count >= 1)
            {
                hGuildRankingContext.MyGuildList.Clear();
            }
            GuildRanking GRank = new GuildRanking();            
            GetGuildRankingStruction(mySelfDic, GRank);
            hGuildRankingContext.MyGuildList.Add(GRank);
        }

    }

    /// <summary>
    /// Maps one ranked row onto GRank. Ranks 1 to 3 get the sprite names "number0"+rank and
    /// "ring_0"+rank (rank 2 gives "number02" and "ring_02") and leave GRankingNumber unset. Other
    /// ranks show their number as text and use the fixed sprite name "AAAAAA" for both.
    /// </summary>
    static void GetGuildRankingStruction(Dictionary<string, object> GuildDic, GuildRanking GRank)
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
        // The guild level is derived from the contribution total by TypeGuildMgr rather than read
        // from the row.
        GRank.GuildLevel = "Lv " + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(
            int.Parse(GuildDic[GuildProtossRankKey.contribution.ToString()].ToString())).ToString();
        GRank.GuildName = GuildDic[GuildProtossRankKey.name.ToString()].ToString();
        GRank.GTotalProtoss = GuildDic[GuildProtossRankKey.protoss.ToString()].ToString();
        // Manifestos longer than 18 characters are cut to their first 18 plus "...", and one of
        // exactly 18 is kept whole. AllGuildVows always keeps the full text.
        GRank.GuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString().Length > 
            18 ? 
            GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString().Substring(0, 18) 
            + "..." : GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
        GRank.AllGuildVows = GuildDic[GuildProtossRankKey.manifesto.ToString()].ToString();
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
