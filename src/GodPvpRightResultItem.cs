/*
 * Holds the bindable view data for the opponent's half of the god PvP result screen: name, level
 * text, a combined win-point string and an enemy team collection. It follows the same pattern as
 * the left-side item, with an EZData.Property behind each value. PageGodPvpResult.SetRightResult
 * fills it from the "opponent" section of the result message.
 */
using UnityEngine;

public  class GodPvpRightResultItem : EZData.Context
{
    readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Set to one colour-wrapped string of the form "pot（vpot）". For example, pot 1200 and vpot -15
    /// give "1200（-15）", green if the opponent won.
    /// </summary>
    readonly EZData.Property<string> _privateWinPointProperty = new EZData.Property<string>();
    /// <summary>
    /// Reset to nine empty, shown slots by PageGodPvpResult.InitMainTeam.
    /// </summary>
    readonly EZData.Collection<GodPvpBanHero> _privateEnemyTeam = new EZData.Collection<GodPvpBanHero>(false);
    /// <summary>
    /// The inverse of the page's IsWin, as set by SetRightResult. It only picks the text colour and
    /// is not bindable.
    /// </summary>
    public bool isWin;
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

    public EZData.Collection<GodPvpBanHero> EnemyTeam
    {
        get
        {
            return this._privateEnemyTeam;
        }

    }
}
