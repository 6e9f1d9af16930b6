/*
 * Shows the guilds from Guild_battle_rankMgr and lets the player assign the ranking slot held in
 * the page's RangkingID to one of them. Awake registers the page in MainPageMgr.Context, and
 * OnPreBringIn rebuilds SelectGuildList. Each row shows the ranking that GuildBattleForecastMgr
 * already holds for its guild. Clicking a row writes the forecast, broadcasts "BrushForecaseData"
 * and closes this page, reading RangkingID back through the registered page.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class HugemoneySelectContext : EZData.Context
{
    public HugemoneySelectContext()
    {
    
    }

    /// <summary>
    /// Bound list of guild rows; PageHugemoneySelect clears and refills it each time the page is
    /// shown.
    /// </summary>
    private readonly EZData.Collection<HSelectGuildInfor> _privateSelectGuildList = new EZData.Collection<HSelectGuildInfor>();
    public EZData.Collection<HSelectGuildInfor> SelectGuildList
    {
        get
        {
            return this._privateSelectGuildList;
        }
    }

}

/// <summary>
/// One guild row. GuildID is plain data kept for the click handler, while the other fields are
/// observable properties for the view.
/// </summary>
public class HSelectGuildInfor : EZData.Context
{
    public string GuildID = string.Empty;

    private readonly EZData.Property<string> _privateGIconProperty = new EZData.Property<string>();
    public EZData.Property<string> GIconProperty
    {
        get
        {
            return this._privateGIconProperty;
        }
    }
    public string GIcon
    {
        get
        {
            return this.GIconProperty.GetValue();
        }
        set
        {
            this.GIconProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGNameProperty = new EZData.Property<string>();
    public EZData.Property<string> GNameProperty
    {
        get
        {
            return this._privateGNameProperty;
        }
    }
    public string GName
    {
        get
        {
            return this.GNameProperty.GetValue();
        }
        set
        {
            this.GNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> GLevelProperty
    {
        get
        {
            return this._privateGLevelProperty;
        }
    }
    public string GLevel
    {
        get
        {
            return this.GLevelProperty.GetValue();
        }
        set
        {
            this.GLevelProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGProtossProperty = new EZData.Property<string>();
    public EZData.Property<string> GProtossProperty
    {
        get
        {
            return this._privateGProtossProperty;
        }
    }
    public string GProtoss
    {
        get
        {
            return this.GProtossProperty.GetValue();
        }
        set
        {
            this.GProtossProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowRankingProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowRankingProperty
    {
        get
        {
            return this._privateIsShowRankingProperty;
        }
    }
    public bool IsShowRanking
    {
        get
        {
            return this.IsShowRankingProperty.GetValue();
        }
        set
        {
            this.IsShowRankingProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateRankingContentProperty = new EZData.Property<string>();
    public EZData.Property<string> RankingContentProperty
    {
        get
        {
            return this._privateRankingContentProperty;
        }
    }
    public string RankingContent
    {
        get
        {
            return this.RankingContentProperty.GetValue();
        }
        set
        {
            this.RankingContentProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Adds a new forecast entry when the guild has no ranking yet; otherwise it overwrites the
    /// guild's ranking with RangkingID parsed as an int, which throws if RangkingID is empty or
    /// non-numeric. The broadcast goes out before the select page is closed with the same
    /// RangkingID.
    /// </summary>
    public void OnClickSelectGuild()
    {
        string Ranking = DataSingleton<GuildBattleForecastMgr>.instance.GetRankingNumber(GuildID);
        if (string.IsNullOrEmpty(Ranking))
        {
            DataSingleton<GuildBattleForecastMgr>.instance.AddForecastData(GuildID, MonoSingleton<MainPageMgr>.instance.Context.PageHugemoneySelect.RangkingID);
        }
        else
        {
            DataSingleton<GuildBattleForecastMgr>.instance.SetRanking(GuildID, int.Parse(MonoSingleton<MainPageMgr>.instance.Context.PageHugemoneySelect.RangkingID));
        }
        Messenger.Broadcast("BrushForecaseData");
        MonoSingleton<MainPageMgr>.instance.BringPageHugemoneySelect(false, MonoSingleton<MainPageMgr>.instance.Context.PageHugemoneySelect.RangkingID);
    }


}

public class PageHugemoneySelect : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr.Context rather than created here, so the list this page fills lives
    /// in that shared context.
    /// </summary>
    private HugemoneySelectContext hugemoneySelectContext;
    public UIScrollView uv;
	protected override void Awake () 
    {
        base.Awake();
        hugemoneySelectContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneySelectContext;
        // Registering the page here is what lets HSelectGuildInfor.OnClickSelectGuild read
        // RangkingID through MainPageMgr.Context.PageHugemoneySelect.
        MonoSingleton<MainPageMgr>.instance.Context.PageHugemoneySelect = this;
	}
    [HideInInspector]
	public string RangkingID = string.Empty;

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushHugemoneySelectGuildData();
    }

    void BrushHugemoneySelectGuildData()
    {
        if (uv != null)
        {
            uv.ResetPosition();
        }
        // Cleared before the rebuild so that a second showing does not duplicate rows.
        if (hugemoneySelectContext.SelectGuildList != null && hugemoneySelectContext.SelectGuildList.Count >= 1)
        {
            hugemoneySelectContext.SelectGuildList.Clear();
        }
        foreach (KeyValuePair<string, Dictionary<string, string>> gSelect in DataSingleton<Guild_battle_rankMgr>.instance.IdDataDic)
        {
            HSelectGuildInfor selectItem = new HSelectGuildInfor();
            selectItem.GIcon = gSelect.Value[Guild_battle_rankKey.gicon.ToString()];
            string gContributuion = gSelect.Value[Guild_battle_rankKey.gcontribution.ToString()];
            // gcontribution must parse as an int; the label is "Lv " followed by the level
            // TypeGuildMgr computes from it.
            selectItem.GLevel = "Lv " + DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(int.Parse(gContributuion));
            selectItem.GName = gSelect.Value[Guild_battle_rankKey.gname.ToString()];
            selectItem.GProtoss = gSelect.Value[Guild_battle_rankKey.gprotoss.ToString()];
            // An empty result means the guild has no ranking yet, and its badge is hidden.
            string rankingNumber = DataSingleton<GuildBattleForecastMgr>.instance.GetRankingNumber(gSelect.Value[Guild_battle_rankKey.gid.ToString()]);
            selectItem.GuildID = gSelect.Value[Guild_battle_rankKey.gid.ToString()];
            if (string.IsNullOrEmpty(rankingNumber))
            {
                selectItem.IsShowRanking = false;
            }
            else
            {
                selectItem.IsShowRanking = true;
                // Only rankings 1 to 4 have a label; any other number shows the badge with
                // RankingContent left unset.
                switch(int.Parse(rankingNumber))
                {
                    case 1:
                        selectItem.RankingContent = DataSingleton<LocalizationMgr>.instance.GetValue("第一名");
                        break;
                    case 2:
                        selectItem.RankingContent = DataSingleton<LocalizationMgr>.instance.GetValue("第二名");
                        break;

                    case 3:
                        selectItem.RankingContent = DataSingleton<LocalizationMgr>.instance.GetValue("第三名");
                        break;

                    case 4:
                        selectItem.RankingContent = DataSingleton<LocalizationMgr>.instance.GetValue("第四名");
                        break;
                }

            }
            hugemoneySelectContext.SelectGuildList.Add(selectItem);
        }
    }
	
	void Start () {

	}

    void Update()
    {

    }
}
