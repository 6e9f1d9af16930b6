/*
 * Holds the display data for one hero icon as five bindable string values: name, head box, head
 * background, head icon and star level. Each value lives in a readonly EZData.Property field. One
 * public getter hands out that Property object itself, and a matching string property reads and
 * writes through GetValue and SetValue. Code that sets the string and anything holding the
 * Property object therefore see the same value.
 */
using UnityEngine;

public class HeroIconModerInfor : EZData.Context
{
    readonly EZData.Property<string> _privateHeroNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Hands out the Property instance itself, so bindings follow later changes; HeroName below
    /// goes through this same object.
    /// </summary>
    public EZData.Property<string> HeroNameProperty
    {
        get { return _privateHeroNameProperty; }
    }
    public string HeroName
    {
        get { return HeroNameProperty.GetValue(); }
        set { HeroNameProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateHeroHeadBoxProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroHeadBoxProperty
    {
        get { return _privateHeroHeadBoxProperty; }
    }
    public string HeroHeadBox
    {
        get { return HeroHeadBoxProperty.GetValue(); }
        set { HeroHeadBoxProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateHeroHeadBgProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroHeadBgProperty
    {
        get { return _privateHeroHeadBgProperty; }
    }
    public string HeroHeadBg
    {
        get { return HeroHeadBgProperty.GetValue(); }
        set { HeroHeadBgProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateHeroHeadIconProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroHeadIconProperty
    {
        get { return _privateHeroHeadIconProperty; }
    }
    public string HeroHeadIcon
    {
        get { return HeroHeadIconProperty.GetValue(); }
        set { HeroHeadIconProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateHeroStarLvProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroStarLvProperty
    {
        get { return _privateHeroStarLvProperty; }
    }
    /// <summary>
    /// The star level is kept as a string, not a number, so whatever text is assigned is what
    /// bindings receive.
    /// </summary>
    public string HeroStarLv
    {
        get { return HeroStarLvProperty.GetValue(); }
        set { HeroStarLvProperty.SetValue(value); }
    }
}
