/*
 * Binding context for the god PvP result screen. It holds the win, level-up and reward flags, the
 * division logo, three round icon names, the reward slots, and one result item per player. It
 * keeps a reference to its PageGodPvpResult so that a view action can reach the tween on that
 * behaviour. The page fills every value during Init.
 */
using UnityEngine;

public class PageGodPvpResultContext : EZData.Context
{
    /// <summary>
    /// Back-reference set in the constructor. OnClickBackRiseUp depends on it, so the context must
    /// be built with its page.
    /// </summary>
    PageGodPvpResult model;
    readonly EZData.Property<bool> _privateIsWinProperty = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateIsRiseUpProperty = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateIsShowRewardsProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateRiseLogoProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRound1Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRound2Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRound3Property = new EZData.Property<string>();
    /// <summary>
    /// Filled by the page with three slots, where unused slots stay hidden.
    /// </summary>
    readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    /// <summary>
    /// The left and right items are created once here. Their setters are private, so bound views
    /// keep the same instances.
    /// </summary>
    public PageGodPvpResultContext(PageGodPvpResult model)
    {
        this.model = model;
        left = new GodPvpLeftResultItem();
        right = new GodPvpRightResultItem();
    }

    public EZData.Property<bool> IsWinProperty
    {
        get
        {
            return this._privateIsWinProperty;
        }

    }

    public bool IsWin
    {
        get
        {
            return this.IsWinProperty.GetValue();
        }

        set
        {
            this.IsWinProperty.SetValue(value);
        }

    }

    public EZData.Property<bool> IsRiseUpProperty
    {
        get
        {
            return this._privateIsRiseUpProperty;
        }

    }

    public bool IsRiseUp
    {
        get
        {
            return this.IsRiseUpProperty.GetValue();
        }

        set
        {
            this.IsRiseUpProperty.SetValue(value);
        }

    }

    public EZData.Property<bool> IsShowRewardsProperty
    {
        get
        {
            return this._privateIsShowRewardsProperty;
        }

    }

    public bool IsShowRewards
    {
        get
        {
            return this.IsShowRewardsProperty.GetValue();
        }

        set
        {
            this.IsShowRewardsProperty.SetValue(value);
        }

    }

    public EZData.Property<string> RiseLogoProperty
    {
        get
        {
            return this._privateRiseLogoProperty;
        }

    }

    /// <summary>
    /// Holds the icon value DivisionMgr returns for the player's topDivision, set in SetLeftResult.
    /// </summary>
    public string RiseLogo
    {
        get
        {
            return this.RiseLogoProperty.GetValue();
        }

        set
        {
            this.RiseLogoProperty.SetValue(value);
        }

    }

    public EZData.Property<string> Round1Property
    {
        get
        {
            return this._privateRound1Property;
        }

    }

    /// <summary>
    /// Holds "icon_win" or "icon_lose" for round 1. Round2 and Round3 follow the same rule for
    /// later rounds, and a round with no result keeps its previous value.
    /// </summary>
    public string Round1
    {
        get
        {
            return this.Round1Property.GetValue();
        }

        set
        {
            this.Round1Property.SetValue(value);
        }

    }

    public EZData.Property<string> Round2Property
    {
        get
        {
            return this._privateRound2Property;
        }

    }

    public string Round2
    {
        get
        {
            return this.Round2Property.GetValue();
        }

        set
        {
            this.Round2Property.SetValue(value);
        }

    }

    public EZData.Property<string> Round3Property
    {
        get
        {
            return this._privateRound3Property;
        }

    }

    public string Round3
    {
        get
        {
            return this.Round3Property.GetValue();
        }

        set
        {
            this.Round3Property.SetValue(value);
        }

    }

    public EZData.Collection<BaseItemContext> Rewards
    {
        get
        {
            return this._privateRewards;
        }

    }

    public GodPvpLeftResultItem left { get; private set; }

    public GodPvpRightResultItem right { get; private set; }
    /// <summary>
    /// Before loading "MainGUI", this sets mainPageKey to New_Pvp in GameControl.
    /// </summary>
    public void OnClickBack()
    {
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.New_Pvp;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }

    public void OnClickBackRiseUp()
    {
        model.OnClickBackRiseUp();
    }
}
