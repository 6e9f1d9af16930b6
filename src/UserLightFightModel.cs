/*
 * Row model for one player on the statistics page, filled by PageLightFightStatistics.BindData.
 * Each value lives in a Property wrapper exposed for binding, with a plain getter and setter that
 * read and write through it. Counts arrive already turned into strings, and each Show flag marks
 * whether that player holds the best value for the matching count.
 */
using EZData;
using UnityEngine;

public class UserLightFightModel : Context
{
    private readonly Property<string> _privateNikeNameProperty = new Property<string>();
    /// <summary>
    /// Holds a sprite name picked from the row's position and team.
    /// </summary>
    private readonly Property<string> _privateBg_ringProperty = new Property<string>();
    private readonly Property<string> _privateTeamProperty = new Property<string>();
    private readonly Property<string> _privateLianShaNumberProperty = new Property<string>();
    /// <summary>
    /// True when this player's longest kill streak equals the highest in the match; several rows
    /// can be true on a tie.
    /// </summary>
    private readonly Property<bool> _privateShowLianShaProperty = new Property<bool>();
    private readonly Property<string> _privateJiShaNumberProperty = new Property<string>();
    /// <summary>
    /// True when the kill count equals the highest; when the highest is 0, every row is true.
    /// </summary>
    private readonly Property<bool> _privateShowJiShaProperty = new Property<bool>();
    private readonly Property<string> _privateDieNumberProperty = new Property<string>();
    /// <summary>
    /// Marks the lowest death count rather than the highest.
    /// </summary>
    private readonly Property<bool> _privateShowDieProperty = new Property<bool>();
    private readonly Property<string> _privateIntegralProperty = new Property<string>();
    /// <summary>
    /// At most one row per BindData call is true: the first player in list order with the top
    /// score.
    /// </summary>
    private readonly Property<bool> _privateShowMVPProperty = new Property<bool>();
    /// <summary>
    /// Set to a fixed colour for the first row, otherwise to green for users with IsPlayer set and
    /// red for the rest.
    /// </summary>
    private readonly Property<Color> _privateTitleColorProperty = new Property<Color>();

    public UserLightFightModel()
    {

    }

    /// <summary>
    /// The Property object is what bindings use; NikeName reads and writes its value and is filled
    /// from the user's UserName.
    /// </summary>
    public Property<string> NikeNameProperty { get { return _privateNikeNameProperty; } }
    public string NikeName
    {
        get { return NikeNameProperty.GetValue(); }
        set { NikeNameProperty.SetValue(value); }
    }

    public Property<string> Bg_ringProperty { get { return _privateBg_ringProperty; } }
    public string Bg_ring
    {
        get { return Bg_ringProperty.GetValue(); }
        set { Bg_ringProperty.SetValue(value); }
    }

    public Property<string> TeamProperty { get { return _privateTeamProperty; } }
    public string Team
    {
        get { return TeamProperty.GetValue(); }
        set { TeamProperty.SetValue(value); }
    }

    public Property<string> LianShaNumberProperty { get { return _privateLianShaNumberProperty; } }
    public string LianShaNumber
    {
        get { return LianShaNumberProperty.GetValue(); }
        set { LianShaNumberProperty.SetValue(value); }
    }

    public Property<bool> ShowLianShaProperty { get { return _privateShowLianShaProperty; } }
    public bool ShowLianSha
    {
        get { return ShowLianShaProperty.GetValue(); }
        set { ShowLianShaProperty.SetValue(value); }
    }

    public Property<string> JiShaNumberProperty { get { return _privateJiShaNumberProperty; } }
    public string JiShaNumber
    {
        get { return JiShaNumberProperty.GetValue(); }
        set { JiShaNumberProperty.SetValue(value); }
    }

    public Property<bool> ShowJiShaProperty { get { return _privateShowJiShaProperty; } }
    public bool ShowJiSha
    {
        get { return ShowJiShaProperty.GetValue(); }
        set { ShowJiShaProperty.SetValue(value); }
    }

    public Property<string> DieNumberProperty { get { return _privateDieNumberProperty; } }
    public string DieNumber
    {
        get { return DieNumberProperty.GetValue(); }
        set { DieNumberProperty.SetValue(value); }
    }

    public Property<bool> ShowDieProperty { get { return _privateShowDieProperty; } }
    public bool ShowDie
    {
        get { return ShowDieProperty.GetValue(); }
        set { ShowDieProperty.SetValue(value); }
    }

    public Property<string> IntegralProperty { get { return _privateIntegralProperty; } }
    public string Integral
    {
        get { return IntegralProperty.GetValue(); }
        set { IntegralProperty.SetValue(value); }
    }

    public Property<bool> ShowMVPProperty { get { return _privateShowMVPProperty; } }
    public bool ShowMVP
    {
        get { return ShowMVPProperty.GetValue(); }
        set { ShowMVPProperty.SetValue(value); }
    }

    public Property<Color> TitleColorProperty { get { return _privateTitleColorProperty; } }
    public Color TitleColor
    {
        get { return TitleColorProperty.GetValue(); }
        set { TitleColorProperty.SetValue(value); }
    }
}
