/*
 * Holds the bindable view data for the local player's half of the god PvP result screen.
 * EZData.Context is the base type, and each displayed value is an EZData.Property paired with a
 * plain property: the XProperty getter returns the property object a view can bind to, and the X
 * property reads and writes its value. PageGodPvpResult.SetLeftResult fills these from the "me"
 * section of the result message. It also sets isWin first, because the colour and the two change
 * flags depend on it. MyTeam is reset to nine empty hero slots in PageGodPvpResult.InitMainTeam.
 */
using UnityEngine;

public  class GodPvpLeftResultItem : EZData.Context
{
    readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds the display name that DivisionMgr returns for the player's topDivision key, not the
    /// raw key.
    /// </summary>
    readonly EZData.Property<string> _privateDivisionProperty = new EZData.Property<string>();
    /// <summary>
    /// The WinPoint, WinPointChange, Rank and RankChange values are stored as colour-wrapped text
    /// from Tools.TargetColorText, green on a win and grey on a loss, not as bare numbers.
    /// </summary>
    readonly EZData.Property<string> _privateWinPointProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateWinPointChangeProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRankProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateRankChangeProperty = new EZData.Property<string>();
    /// <summary>
    /// PotChangeVar and RankChangeVar are both set to true on a win and to false on a loss, in step
    /// with isWin.
    /// </summary>
    readonly EZData.Property<bool> _privatePotChangeVarProperty = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateRankChangeVarProperty = new EZData.Property<bool>();
    /// <summary>
    /// Team slots for the local player. The result page overwrites them with nine empty, shown
    /// GodPvpBanHero entries.
    /// </summary>
    readonly EZData.Collection<GodPvpBanHero> _privateMyTeam = new EZData.Collection<GodPvpBanHero>(false);
    /// <summary>
    /// A plain field rather than an EZData property, so changing it does not notify a bound view.
    /// Only the text and flags derived from it are bindable.
    /// </summary>
    public bool isWin;
    /// <summary>
    /// Exposes the property object itself so a view can bind to it. Name below is the value-level
    /// wrapper over the same storage.
    /// </summary>
    public EZData.Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }

    }

    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }

        set
        {
            this.NameProperty.SetValue(value);
        }

    }

    public EZData.Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }

    }

    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }

        set
        {
            this.LevelProperty.SetValue(value);
        }

    }

    public EZData.Property<string> DivisionProperty
    {
        get
        {
            return this._privateDivisionProperty;
        }

    }

    public string Division
    {
        get
        {
            return this.DivisionProperty.GetValue();
        }

        set
        {
            this.DivisionProperty.SetValue(value);
        }

    }

    public EZData.Property<string> WinPointProperty
    {
        get
        {
            return this._privateWinPointProperty;
        }

    }

    public string WinPoint
    {
        get
        {
            return this.WinPointProperty.GetValue();
        }

        set
        {
            this.WinPointProperty.SetValue(value);
        }

    }

    public EZData.Property<string> WinPointChangeProperty
    {
        get
        {
            return this._privateWinPointChangeProperty;
        }

    }

    public string WinPointChange
    {
        get
        {
            return this.WinPointChangeProperty.GetValue();
        }

        set
        {
            this.WinPointChangeProperty.SetValue(value);
        }

    }

    public EZData.Property<string> RankProperty
    {
        get
        {
            return this._privateRankProperty;
        }

    }

    public string Rank
    {
        get
        {
            return this.RankProperty.GetValue();
        }

        set
        {
            this.RankProperty.SetValue(value);
        }

    }

    public EZData.Property<string> RankChangeProperty
    {
        get
        {
            return this._privateRankChangeProperty;
        }

    }

    public string RankChange
    {
        get
        {
            return this.RankChangeProperty.GetValue();
        }

        set
        {
            this.RankChangeProperty.SetValue(value);
        }

    }

    public EZData.Property<bool> PotChangeVarProperty
    {
        get
        {
            return this._privatePotChangeVarProperty;
        }

    }

    public bool PotChangeVar
    {
        get
        {
            return this.PotChangeVarProperty.GetValue();
        }

        set
        {
            this.PotChangeVarProperty.SetValue(value);
        }

    }

    public EZData.Property<bool> RankChangeVarProperty
    {
        get
        {
            return this._privateRankChangeVarProperty;
        }

    }

    public bool RankChangeVar
    {
        get
        {
            return this.RankChangeVarProperty.GetValue();
        }

        set
        {
            this.RankChangeVarProperty.SetValue(value);
        }

    }

    /// <summary>
    /// Has only a getter, so the collection instance stays fixed and callers change its contents in
    /// place.
    /// </summary>
    public EZData.Collection<GodPvpBanHero> MyTeam
    {
        get
        {
            return this._privateMyTeam;
        }

    }
}
