/*
 * Holds the bindable data for the quality-up success page. It carries a new-skin flag, star heads
 * before and after, left and right hero icon data and a list of attribute pairs. It also carries
 * strings for the hero model, the new skill, two effects, a title and a property tip. The
 * constructor creates the four sub-objects once and their setters are private, so bindings can
 * keep them while their contents change. OnClickBack hands the click to the page that MainPageMgr
 * has registered as pageQualityUpSuccess.
 */
using UnityEngine;

public class PageQualityUpSuccessContext : EZData.Context
{
    /// <summary>
    /// Creates the sub-objects here so the four getters return an object from the first read on.
    /// </summary>
    public PageQualityUpSuccessContext()
    {
        oldHeroHead = new StarUpHead();
        newHeroHead = new StarUpHead();
        // Right and left each get their own HeroIconModerInfor, so one side's name, icons and star
        // level can differ from the other's.
        RightHeroInfor = new HeroIconModerInfor();
        LeftHeroInfor = new HeroIconModerInfor();
    }

    readonly EZData.Property<bool> _privateIsNewSkinProperty = new EZData.Property<bool>();

    public EZData.Property<bool> IsNewSkinProperty
    {
        get { return _privateIsNewSkinProperty; }
    }
    public bool IsNewSkin
    {
        get { return IsNewSkinProperty.GetValue(); }
        set { IsNewSkinProperty.SetValue(value); }
    }

    /// <summary>
    /// The private setter means only this class can replace the object; in the code here, only the
    /// constructor assigns it.
    /// </summary>
    public StarUpHead oldHeroHead { get; private set; }

    public StarUpHead newHeroHead { get; private set; }

    public HeroIconModerInfor RightHeroInfor { get; private set; }

    public HeroIconModerInfor LeftHeroInfor { get; private set; }

    /// <summary>
    /// Reachable only through the getter below, so callers change its entries rather than replace
    /// the collection.
    /// </summary>
    readonly EZData.Collection<StarUpAttrPair> _privateAttriCollection = new EZData.Collection<StarUpAttrPair>(false);
    public EZData.Collection<StarUpAttrPair> AttriCollection
    {
        get { return _privateAttriCollection; }
    }

    readonly EZData.Property<string> _privateHeroModelProperty = new EZData.Property<string>();

    public EZData.Property<string> HeroModelProperty
    {
        get { return _privateHeroModelProperty; }
    }
    public string HeroModel
    {
        get { return HeroModelProperty.GetValue(); }
        set { HeroModelProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateSkillIconProperty = new EZData.Property<string>();
    public EZData.Property<string> SkillIconProperty
    {
        get { return _privateSkillIconProperty; }
    }
    public string SkillIcon
    {
        get { return SkillIconProperty.GetValue(); }
        set { SkillIconProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateSkillNameProperty = new EZData.Property<string>();
    public EZData.Property<string> SkillNameProperty
    {
        get { return _privateSkillNameProperty; }
    }
    public string SkillName
    {
        get { return SkillNameProperty.GetValue(); }
        set { SkillNameProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateSkillDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> SkillDescriptProperty
    {
        get { return _privateSkillDescriptProperty; }
    }
    public string SkillDescript
    {
        get { return SkillDescriptProperty.GetValue(); }
        set { SkillDescriptProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateChangeModelEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> ChangeModelEffectProperty
    {
        get { return _privateChangeModelEffectProperty; }
    }
    public string ChangeModelEffect
    {
        get { return ChangeModelEffectProperty.GetValue(); }
        set { ChangeModelEffectProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateFlashEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> FlashEffectProperty
    {
        get { return _privateFlashEffectProperty; }
    }
    public string FlashEffect
    {
        get { return FlashEffectProperty.GetValue(); }
        set { FlashEffectProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateUpTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> UpTitleProperty
    {
        get { return _privateUpTitleProperty; }
    }
    public string UpTitle
    {
        get { return UpTitleProperty.GetValue(); }
        set { UpTitleProperty.SetValue(value); }
    }

    readonly EZData.Property<string> _privateProPertyTipProperty = new EZData.Property<string>();
    public EZData.Property<string> ProPertyTipProperty
    {
        get { return _privateProPertyTipProperty; }
    }
    public string ProPertyTip
    {
        get { return ProPertyTipProperty.GetValue(); }
        set { ProPertyTipProperty.SetValue(value); }
    }

    public void OnClickBack()
    {
        // Forwards to the page object kept in MainPageMgr's context, so a binding on this context
        // can trigger the page's back handling.
        MonoSingleton<MainPageMgr>.instance.Context.pageQualityUpSuccess.OnClickBack();
    }
}
