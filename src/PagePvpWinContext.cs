/*
 * Bindable view model for the PvP result page. Each value is stored in an EZData Property<T>
 * behind a plain getter and setter, so PagePvpWin writes plain strings and bools while the bound
 * view reads the Property objects. Rewards are kept in a Collection. Click handlers forward to the
 * owning page along with the main page to open. The talent page is gated by module checks that
 * show a text tip when the module is closed.
 */
using UnityEngine;

using EZData;

public class PagePvpWinContext : Context
{
    /// <summary>
    /// The page that created this context; every click handler forwards to it.
    /// </summary>
    private PagePvpWin pagePvpWin;

    public PagePvpWinContext(PagePvpWin _pagePvpWin)
    {
        pagePvpWin = _pagePvpWin;
    }

    /// <summary>
    /// Rank values are stored as strings that the page has already formatted.
    /// </summary>
    private readonly Property<string> _privateOldRankProperty = new Property<string>();
    public Property<string> OldRankProperty { get { return _privateOldRankProperty; } }
    public string OldRank
    {
        get { return OldRankProperty.GetValue(); }
        set { OldRankProperty.SetValue(value); }
    }

    private readonly Property<string> _privateNewRankProperty = new Property<string>();
    public Property<string> NewRankProperty { get { return _privateNewRankProperty; } }
    public string NewRank
    {
        get { return NewRankProperty.GetValue(); }
        set { NewRankProperty.SetValue(value); }
    }

    /// <summary>
    /// Copied straight from the result's win flag.
    /// </summary>
    private readonly Property<bool> _privateIsWinProperty = new Property<bool>();
    public Property<bool> IsWinProperty { get { return _privateIsWinProperty; } }
    public bool IsWin
    {
        get { return IsWinProperty.GetValue(); }
        set { IsWinProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowWinPageProperty = new Property<bool>();
    public Property<bool> IsShowWinPageProperty { get { return _privateIsShowWinPageProperty; } }
    public bool IsShowWinPage
    {
        get { return IsShowWinPageProperty.GetValue(); }
        set { IsShowWinPageProperty.SetValue(value); }
    }

    /// <summary>
    /// True only when the result carried diamonds; RewardCtn then holds "X" plus the count, such as
    /// "X50".
    /// </summary>
    private readonly Property<bool> _privateIsShowRewardProperty = new Property<bool>();
    public Property<bool> IsShowRewardProperty { get { return _privateIsShowRewardProperty; } }
    public bool IsShowReward
    {
        get { return IsShowRewardProperty.GetValue(); }
        set { IsShowRewardProperty.SetValue(value); }
    }

    private readonly Property<string> _privateRewardCtnProperty = new Property<string>();
    public Property<string> RewardCtnProperty { get { return _privateRewardCtnProperty; } }
    public string RewardCtn
    {
        get { return RewardCtnProperty.GetValue(); }
        set { RewardCtnProperty.SetValue(value); }
    }

    private readonly Property<string> _privateOldMaxRankProperty = new Property<string>();
    public Property<string> OldMaxRankProperty { get { return _privateOldMaxRankProperty; } }
    public string OldMaxRank
    {
        get { return OldMaxRankProperty.GetValue(); }
        set { OldMaxRankProperty.SetValue(value); }
    }

    private readonly Property<string> _privateNewMaxRankProperty = new Property<string>();
    public Property<string> NewMaxRankProperty { get { return _privateNewMaxRankProperty; } }
    public string NewMaxRank
    {
        get { return NewMaxRankProperty.GetValue(); }
        set { NewMaxRankProperty.SetValue(value); }
    }

    /// <summary>
    /// Holds the best-rank gain already wrapped in padded parentheses by the page.
    /// </summary>
    private readonly Property<string> _privateUpMaxRankProperty = new Property<string>();
    public Property<string> UpMaxRankProperty { get { return _privateUpMaxRankProperty; } }
    public string UpMaxRank
    {
        get { return UpMaxRankProperty.GetValue(); }
        set { UpMaxRankProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePlayerNameProperty = new Property<string>();
    public Property<string> PlayerNameProperty { get { return _privatePlayerNameProperty; } }
    public string PlayerName
    {
        get { return PlayerNameProperty.GetValue(); }
        set { PlayerNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateEnemyNameProperty = new Property<string>();
    public Property<string> EnemyNameProperty { get { return _privateEnemyNameProperty; } }
    public string EnemyName
    {
        get { return EnemyNameProperty.GetValue(); }
        set { EnemyNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privatePlayerFightValProperty = new Property<string>();
    public Property<string> PlayerFightValProperty { get { return _privatePlayerFightValProperty; } }
    public string PlayerFightVal
    {
        get { return PlayerFightValProperty.GetValue(); }
        set { PlayerFightValProperty.SetValue(value); }
    }

    private readonly Property<string> _privateEnemyFightValProperty = new Property<string>();
    public Property<string> EnemyFightValProperty { get { return _privateEnemyFightValProperty; } }
    public string EnemyFightVal
    {
        get { return EnemyFightValProperty.GetValue(); }
        set { EnemyFightValProperty.SetValue(value); }
    }

    /// <summary>
    /// Filled during the page's Init by copying the result's reward list.
    /// </summary>
    private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
    public Collection<BaseItemContext> Rewards { get { return _privateRewards; } }

    /// <summary>
    /// Mirrors the page's rank-up flag, which is set only when the result carries diamonds.
    /// </summary>
    private readonly Property<bool> _privateShowArrowProperty = new Property<bool>();
    public Property<bool> ShowArrowProperty { get { return _privateShowArrowProperty; } }
    public bool ShowArrow
    {
        get { return ShowArrowProperty.GetValue(); }
        set { ShowArrowProperty.SetValue(value); }
    }

    public void OnClickMask()
    {
        pagePvpWin.OnClickMask();
    }

    public void OnClickRankUpMask()
    {
        pagePvpWin.OnClickRankUpMask();
    }

    public void OnClickEquipPage()
    {
        pagePvpWin.OnClickPageIcon(MainPageKey.Equipment);
    }

    public void OnClickHeroPage()
    {
        pagePvpWin.OnClickPageIcon(MainPageKey.Hero);
    }

    public void OnClickSkillPage()
    {
        pagePvpWin.OnClickPageIcon(MainPageKey.Skill);
    }

    /// <summary>
    /// Only the talent button checks module requirements; the other page buttons navigate directly.
    /// </summary>
    public void OnClickTalentPage()
    {
        if (!IsPageInLevel("PageTalent"))
        {
            return;
        }
        pagePvpWin.OnClickPageIcon(MainPageKey.Talent);
    }

    /// <summary>
    /// Returns ModuleIsOpen's result. When the module is closed and needMsg is true, it also shows
    /// the limit text as a tip; pass needMsg false to test silently.
    /// </summary>
    public bool IsPageInLevel(string pageName, bool needMsg = true)
    {
        string limitDes = string.Empty;
        bool isOpen = ModuleIsOpen(pageName, ref limitDes);
        if (!isOpen && needMsg)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(limitDes);
        }
        return isOpen;
    }

    /// <summary>
    /// Checks the conditions in order, stops at the first failure and writes that failure's message
    /// to limitDes, which is only written on failure. First, "PageStore&amp;3" requires a non-empty
    /// guild name. Next, the user level must reach levelLimit: level 12 against a limit of 15 fails
    /// with the level message formatted with 15. Last comes the mission requirement.
    /// </summary>
    public bool ModuleIsOpen(string pageName, ref string limitDes)
    {
        if (pageName == "PageStore&3" && string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
        {
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("还未加入战队");
            return false;
        }
        int userLevel = DataSingleton<UserMgr>.instance.GetLevel();
        // int.Parse throws if the configured level limit is missing or not a whole number.
        int levelLimit = int.Parse(DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.levelLimit.ToString()));
        string missionLimit = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimit.ToString());
        if (userLevel < levelLimit)
        {
            limitDes = DataSingleton<LocalizationMgr>.instance.GetValue("需要召唤师等级达到{0}", levelLimit);
            return false;
        }
        else
        {
            // A missionLimit of "0" means no mission requirement; any other value names a mission
            // whose info must have hasWin set.
            if (missionLimit != "0")
            {
                UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(missionLimit);
                if (!missionInfo.hasWin)
                {
                    limitDes = DataSingleton<ModuleMgr>.instance.GetValueByPageName(pageName, ModuleKey.missionLimitDes.ToString());
                    return false;
                }
            }
        }
        return true;
    }
}
