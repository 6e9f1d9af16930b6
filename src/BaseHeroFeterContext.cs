/*
 * Holds the display state of one hero slot on the fetter screen, plus the slot's reactions to
 * clicks. Each value lives in a readonly EZData.Property field. It is exposed twice: as the
 * Property object, and as a plain accessor that reads and writes through GetValue and SetValue.
 * BaseHeroFetersContext.Init fills one instance per partner slot. Copy moves every value from
 * another instance before deferring to the base class. The click handlers build lookup strings
 * from the slot's CID through RoleMgr, or broadcast the slot itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseHeroFeterContext : BaseUnitContext 
{
    /// <summary>
    /// The backing Property is created once and never replaced, so anything holding
    /// HeroIconProperty keeps seeing later HeroIcon assignments.
    /// </summary>
    private readonly EZData.Property<string> _privateHeroIconProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroIconProperty
    {
        get
        {
            return _privateHeroIconProperty;
        }
    }
    public string HeroIcon
    {
        get { return HeroIconProperty.GetValue(); }
        set { HeroIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Init gives EnchanceAttr and Descript the same text, and NewAttr wraps that text with the
    /// tier and the partner name.
    /// </summary>
    private readonly EZData.Property<string> _privateEnchanceAttrProperty = new EZData.Property<string>();
    public EZData.Property<string> EnchanceAttrProperty
    {
        get
        {
            return _privateEnchanceAttrProperty;
        }
    }
    public string EnchanceAttr
    {
        get { return EnchanceAttrProperty.GetValue(); }
        set { EnchanceAttrProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateNewAttrProperty = new EZData.Property<string>();
    public EZData.Property<string> NewAttrProperty
    {
        get
        {
            return _privateNewAttrProperty;
        }
    }
    public string NewAttr
    {
        get { return NewAttrProperty.GetValue(); }
        set { NewAttrProperty.SetValue(value); }
    }

    /// <summary>
    /// CanCall, IsHave and CanGet act as a group: Init sets exactly one of the three per slot,
    /// IsHave for any owned level and CanCall or CanGet for level 0.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanCallProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanCallProperty
    {
        get
        {
            return _privateCanCallProperty;
        }
    }
    public bool CanCall
    {
        get { return CanCallProperty.GetValue(); }
        set { CanCallProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsHaveProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsHaveProperty
    {
        get
        {
            return _privateIsHaveProperty;
        }
    }
    public bool IsHave
    {
        get { return IsHaveProperty.GetValue(); }
        set { IsHaveProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateCanGetProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanGetProperty
    {
        get
        {
            return _privateCanGetProperty;
        }
    }
    public bool CanGet
    {
        get { return CanGetProperty.GetValue(); }
        set { CanGetProperty.SetValue(value); }
    }

    /// <summary>
    /// Depending on the slot's level in Init, AttrDescript holds a next-tier preview, a localized
    /// hint, the max-tier text, or an empty string.
    /// </summary>
    private readonly EZData.Property<string> _privateAttrDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> AttrDescriptProperty
    {
        get
        {
            return _privateAttrDescriptProperty;
        }
    }
    public string AttrDescript
    {
        get { return AttrDescriptProperty.GetValue(); }
        set { AttrDescriptProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }
    public string Descript
    {
        get { return DescriptProperty.GetValue(); }
        set { DescriptProperty.SetValue(value); }
    }

    /// <summary>
    /// StarCount, NewStar and NewStarPic are display text; Init formats them from numbers, so they
    /// are strings rather than ints.
    /// </summary>
    private readonly EZData.Property<string> _privateStarCountProperty = new EZData.Property<string>();
    public EZData.Property<string> StarCountProperty
    {
        get
        {
            return _privateStarCountProperty;
        }
    }
    public string StarCount
    {
        get { return StarCountProperty.GetValue(); }
        set { StarCountProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateNewStarProperty = new EZData.Property<string>();
    public EZData.Property<string> NewStarProperty
    {
        get
        {
            return _privateNewStarProperty;
        }
    }
    public string NewStar
    {
        get { return NewStarProperty.GetValue(); }
        set { NewStarProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateNewStarPicProperty = new EZData.Property<string>();
    public EZData.Property<string> NewStarPicProperty
    {
        get
        {
            return _privateNewStarPicProperty;
        }
    }
    public string NewStarPic
    {
        get { return NewStarPicProperty.GetValue(); }
        set { NewStarPicProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    /// <summary>
    /// In Init's own-roster path this is owned stones over needed stones, e.g. 30 of 50 gives 0.6;
    /// it goes above 1 when more are owned than needed.
    /// </summary>
    private readonly EZData.Property<float> _privateStarBarValProperty = new EZData.Property<float>();
    public EZData.Property<float> StarBarValProperty
    {
        get
        {
            return _privateStarBarValProperty;
        }
    }
    public float StarBarVal
    {
        get { return StarBarValProperty.GetValue(); }
        set { StarBarValProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateStoneTextProperty = new EZData.Property<string>();
    public EZData.Property<string> StoneTextProperty
    {
        get
        {
            return _privateStoneTextProperty;
        }
    }
    public string StoneText
    {
        get { return StoneTextProperty.GetValue(); }
        set { StoneTextProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsFullStarProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsFullStarProperty
    {
        get
        {
            return _privateIsFullStarProperty;
        }
    }
    public bool IsFullStar
    {
        get { return IsFullStarProperty.GetValue(); }
        set { IsFullStarProperty.SetValue(value); }
    }

    /// <summary>
    /// Builds an item key from "122" followed by the hero id looked up for CID, e.g. hero id 205
    /// gives 122205, and opens the get-info page for it. This is the same key shape Init uses to
    /// count a partner's stones. RoleKey.heroId + string.Empty turns the enum into its member name,
    /// so the lookup asks for heroId.
    /// </summary>
    public void OnClickGet()
    {
        string _hcidKeyHeroKey = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID,
                                                  RoleKey.heroId + string.Empty);
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(_hcidKeyHeroKey, string.Empty, true);
    }
    /// <summary>
    /// Sends request 6000 with a single cid entry made of "10", the hero id of CID and "1", e.g.
    /// hero id 205 gives 102051; Init builds the same shape before it knows the star.
    /// </summary>
    public void OnClickGoPicture()
    {
        string tempCid = "10" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID,
                                                  RoleKey.heroId + string.Empty) + "1";
        Dictionary<string, object> _send = new Dictionary<string, object>();
        _send.Add("cid", tempCid);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6000", _send, true);
    }
    
    /// <summary>
    /// Listeners of OnClickFeterHeroIcon receive this instance itself, not a copy.
    /// </summary>
    public void OnClickItem()
    {
        Messenger<BaseHeroFeterContext>.Broadcast("OnClickFeterHeroIcon", this);
    }
    /// <summary>
    /// Overwrites every slot property with those of source, then lets the base class copy its own
    /// state. A source of any other type makes the cast throw InvalidCastException.
    /// BaseHeroFetersContext uses this to mirror its first slot into CurFeterItem, so a property
    /// added to this class needs a line here too, or the mirror keeps a stale value.
    /// </summary>
    public override void Copy (BaseUnitContext source)
    {
        var feterHero = (BaseHeroFeterContext)source;
        HeroIcon = feterHero.HeroIcon;
        HeroBg = feterHero.HeroBg;
        HeroBox = feterHero.HeroBox;
        EnchanceAttr = feterHero.EnchanceAttr;
        AttrDescript = feterHero.AttrDescript;
        Descript = feterHero.Descript;
        StarCount = feterHero.StarCount;
        NewStar = feterHero.NewStar;
        NewStarPic = feterHero.NewStarPic;
        StarBarVal = feterHero.StarBarVal;
        StoneText = feterHero.StoneText;
        IsFullStar = feterHero.IsFullStar;
        CanCall = feterHero.CanCall;
        IsHave = feterHero.IsHave;
        CanGet = feterHero.CanGet;
        NewAttr = feterHero.NewAttr;
        base.Copy(source);
    }
}
