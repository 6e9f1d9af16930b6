/*
 * Holds the bindable state for the hero details page in EZData Property and Collection fields.
 * Each single value has a Property accessor for binding plus a plain accessor that goes through
 * GetValue and SetValue; collections expose only a getter. PageOtherHero writes into this state
 * during RefreshHeroInfo and related calls. The constructor creates the six equipment boxes that
 * RefreshHeroEquipInfo fills, along with the fetter sub-context. Button handlers here and in the
 * two box classes forward to the page registered on MainPageMgr, so they rely on
 * PageOtherHero.Awake having run.
 */
using UnityEngine;
using EZData;

public class PageOtherHeroContext : Context
{
    /// <summary>
    /// Backing stores are readonly; widgets bind to these objects, and values change through them
    /// rather than by replacing them.
    /// </summary>
    private readonly Property<string> _privateHeroNameProperty = new Property<string>();
    private readonly Collection<LobbyPlayerEquipBoxCtx> _privateEquipBoxCollection = new Collection<LobbyPlayerEquipBoxCtx>(false);
    private readonly Collection<HeroAttrCtx> _privateHeroAttrCollection = new Collection<HeroAttrCtx>(false);
    private readonly Property<string> _privateStarCountProperty = new Property<string>();
    private readonly Property<int> _privateLvProperty = new Property<int>();
    private readonly Property<string> _privateIconNameProperty = new Property<string>();
    private readonly Property<bool> _privateIsAwakeStateProperty = new Property<bool>();
    private readonly Property<string> _privateHeroModelProperty = new Property<string>();
    private readonly Property<string> _privateCareerIconProperty = new Property<string>();
    private readonly Property<string> _privateCareerTxtProperty = new Property<string>();
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    private readonly Property<string> _privateShowQualityEffect1Property = new Property<string>();
    private readonly Property<string> _privateShowQualityEffect2Property = new Property<string>();
    private readonly Collection<WashItem> _privateRiseAttrs = new Collection<WashItem>(false);
    private readonly Collection<HeroAttrCtx> _privateHeroShorAttrCollection = new Collection<HeroAttrCtx>(false);
    private readonly Collection<HeroAttrCtx> _privateHeroShortUpAttrList = new Collection<HeroAttrCtx>(false);
    private readonly Collection<HeroAttrCtx> _privateHeroRateAttsList = new Collection<HeroAttrCtx>(false);
    private readonly Collection<HeroBottomCtx> _privateHeroCollection = new Collection<HeroBottomCtx>(false);
    private readonly Collection<HeroBottomCtx> _privateAddHeroCollection = new Collection<HeroBottomCtx>(false);
    private readonly Property<bool> _privateIsFetersAttriShowProperty = new Property<bool>();
    private readonly Property<string> _privateFetersStarCountProperty = new Property<string>();
    private readonly Property<string> _privateSkinButtonNameProperty = new Property<string>();
    private readonly Property<bool> _privateFetterModuleIsOpenProperty = new Property<bool>();
    /// <summary>
    /// Six boxes are created up front because RefreshHeroEquipInfo reads indexes 0 to 5 with
    /// GetItem and never adds; each starts with icon "equip" and a null eid until the first
    /// refresh.
    /// </summary>
    public PageOtherHeroContext()
    {
        for(int i = 0; i<6; i++)
        {
            LobbyPlayerEquipBoxCtx tmp = new LobbyPlayerEquipBoxCtx();
            tmp.IconName = "equip";
            tmp.eid = null;
            EquipBoxCollection.Add(tmp);
        }
        // Created once and reused for every hero; RefreshFetterAttri re-initializes it with the
        // new id.
        heroFetersContext = new BaseHeroFetersContext();
    }
    /// <summary>
    /// Gives the binding layer the Property object itself, while the paired plain accessor reads or
    /// writes its value; the same pairing repeats for each single value below.
    /// </summary>
    public Property<string> HeroNameProperty
    {
        get
        {
            return _privateHeroNameProperty;
        }
    }
    public string HeroName
    {
        get
        {
            return HeroNameProperty.GetValue();
        }
        set
        {
            HeroNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Contents are updated in place through GetItem, never cleared or replaced by the page.
    /// </summary>
    public Collection<LobbyPlayerEquipBoxCtx> EquipBoxCollection
    {
        get
        {
            return _privateEquipBoxCollection;
        }
    }
    public Collection<HeroAttrCtx> HeroAttrCollection
    {
        get
        {
            return _privateHeroAttrCollection;
        }
    }
    public Property<string> StarCountProperty
    {
        get
        {
            return _privateStarCountProperty;
        }
    }
    public string StarCount
    {
        get
        {
            return StarCountProperty.GetValue();
        }
        set
        {
            StarCountProperty.SetValue(value);
        }
    }
    public Property<int> LvProperty
    {
        get
        {
            return _privateLvProperty;
        }
    }
    public int Lv
    {
        get
        {
            return LvProperty.GetValue();
        }
        set
        {
            LvProperty.SetValue(value);
        }
    }
    public Property<string> IconNameProperty
    {
        get
        {
            return _privateIconNameProperty;
        }
    }
    public string IconName
    {
        get
        {
            return IconNameProperty.GetValue();
        }
        set
        {
            IconNameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Cleared on each RefreshHeroInfo and flipped by SwitchHeroModel; when it is true, both
    /// RefreshHeroModel and SwitchHeroModel pick the awake model.
    /// </summary>
    public Property<bool> IsAwakeStateProperty
    {
        get
        {
            return _privateIsAwakeStateProperty;
        }
    }
    public bool IsAwakeState
    {
        get
        {
            return IsAwakeStateProperty.GetValue();
        }
        set
        {
            IsAwakeStateProperty.SetValue(value);
        }
    }
    public Property<string> HeroModelProperty
    {
        get
        {
            return _privateHeroModelProperty;
        }
    }
    public string HeroModel
    {
        get
        {
            return HeroModelProperty.GetValue();
        }
        set
        {
            HeroModelProperty.SetValue(value);
        }
    }
    public Property<string> CareerIconProperty
    {
        get
        {
            return _privateCareerIconProperty;
        }
    }
    public string CareerIcon
    {
        get
        {
            return CareerIconProperty.GetValue();
        }
        set
        {
            CareerIconProperty.SetValue(value);
        }
    }
    public Property<string> CareerTxtProperty
    {
        get
        {
            return _privateCareerTxtProperty;
        }
    }
    public string CareerTxt
    {
        get
        {
            return CareerTxtProperty.GetValue();
        }
        set
        {
            CareerTxtProperty.SetValue(value);
        }
    }
    public Property<string> FightValProperty
    {
        get
        {
            return _privateFightValProperty;
        }
    }
    public string FightVal
    {
        get
        {
            return FightValProperty.GetValue();
        }
        set
        {
            FightValProperty.SetValue(value);
        }
    }
    public Property<string> ShowQualityEffect1Property
    {
        get
        {
            return _privateShowQualityEffect1Property;
        }
    }
    public string ShowQualityEffect1
    {
        get
        {
            return ShowQualityEffect1Property.GetValue();
        }
        set
        {
            ShowQualityEffect1Property.SetValue(value);
        }
    }
    public Property<string> ShowQualityEffect2Property
    {
        get
        {
            return _privateShowQualityEffect2Property;
        }
    }
    public string ShowQualityEffect2
    {
        get
        {
            return ShowQualityEffect2Property.GetValue();
        }
        set
        {
            ShowQualityEffect2Property.SetValue(value);
        }
    }
    /// <summary>
    /// Rebuilt with five wash rows on each refresh.
    /// </summary>
    public Collection<WashItem> RiseAttrs
    {
        get
        {
            return _privateRiseAttrs;
        }
    }
    public Collection<HeroAttrCtx> HeroShorAttrCollection
    {
        get
        {
            return _privateHeroShorAttrCollection;
        }
    }
    public Collection<HeroAttrCtx> HeroShortUpAttrList
    {
        get
        {
            return _privateHeroShortUpAttrList;
        }
    }
    public Collection<HeroAttrCtx> HeroRateAttsList
    {
        get
        {
            return _privateHeroRateAttsList;
        }
    }
    /// <summary>
    /// Heroes whose defpos is below 4.
    /// </summary>
    public Collection<HeroBottomCtx> HeroCollection
    {
        get
        {
            return _privateHeroCollection;
        }
    }
    /// <summary>
    /// Heroes whose defpos is above 3.
    /// </summary>
    public Collection<HeroBottomCtx> AddHeroCollection
    {
        get
        {
            return _privateAddHeroCollection;
        }
    }
    public Property<bool> IsFetersAttriShowProperty
    {
        get
        {
            return _privateIsFetersAttriShowProperty;
        }
    }
    /// <summary>
    /// Flipped by OnClickButtonFetersAttr; when it becomes true, the fetter data is refreshed for
    /// the current hero.
    /// </summary>
    public bool IsFetersAttriShow
    {
        get
        {
            return IsFetersAttriShowProperty.GetValue();
        }
        set
        {
            IsFetersAttriShowProperty.SetValue(value);
        }
    }
    public Property<string> FetersStarCountProperty
    {
        get
        {
            return _privateFetersStarCountProperty;
        }
    }
    public string FetersStarCount
    {
        get
        {
            return FetersStarCountProperty.GetValue();
        }
        set
        {
            FetersStarCountProperty.SetValue(value);
        }
    }
    public Property<string> SkinButtonNameProperty
    {
        get
        {
            return _privateSkinButtonNameProperty;
        }
    }
    /// <summary>
    /// Holds a localized label that switches between two keys as the fetter panel is toggled.
    /// </summary>
    public string SkinButtonName
    {
        get
        {
            return SkinButtonNameProperty.GetValue();
        }
        set
        {
            SkinButtonNameProperty.SetValue(value);
        }
    }
    public Property<bool> FetterModuleIsOpenProperty
    {
        get
        {
            return _privateFetterModuleIsOpenProperty;
        }
    }
    /// <summary>
    /// Set on each bring-in by PageOtherFetterInit, as the negation of the module check for "34".
    /// </summary>
    public bool FetterModuleIsOpen
    {
        get
        {
            return FetterModuleIsOpenProperty.GetValue();
        }
        set
        {
            FetterModuleIsOpenProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Only the constructor assigns it, so bindings keep one instance for the life of the context.
    /// </summary>
    public BaseHeroFetersContext heroFetersContext { get; private set; }

    /// <summary>
    /// 对应英雄id
    /// </summary>
    public string id;

    /// <summary>
    /// Flips IsAwakeState, then loads the normal model and replaces it with the awake one if the
    /// new state is true; it reads id, so it depends on RefreshHeroModel having run for the shown
    /// hero.
    /// </summary>
    public void SwitchHeroModel()
    {
        string skinId = DataSingleton<HeroSkinMgr>.instance.GetSkinId(id, true);
        string unlockLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.unlockLv);
        IsAwakeState = !IsAwakeState;
        HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(id, true, true);
        if (IsAwakeState) HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(id, true, true);
    }

    public void OnClickFetters()
    {
        // Plays the switch sound through the messenger before forwarding to the page's toggle.
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero.OnClickButtonFetersAttr();
    }

    /// <summary>
    /// 长按如何查看更多英雄的羁绊介绍
    /// </summary>
    public void OnPressFeters()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero.OnPressFeters();
    }

    /// <summary>
    /// 松开关闭Tips
    /// </summary>
    public void OnPressUpFeters()
    {
        // Passing false hides the tips that OnPressFeters opened.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}

/// <summary>
/// Equipment box whose click is forwarded, with itself as the argument, to the registered page,
/// which may open the equip page.
/// </summary>
public class LobbyPlayerEquipBoxCtx : EquipBoxCtx
{
    public LobbyPlayerEquipBoxCtx()
    {
    }

    public override void OnClick()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero.OnClickEquipBox(this);
    }
}

/// <summary>
/// Hero strip entry; a click sets CurHid before ChangeHero so the fetter toggle and the back action
/// then use the newly chosen hero.
/// </summary>
public class LobbyPlayerHeroBottomCtx : HeroBottomCtx
{
    public LobbyPlayerHeroBottomCtx()
    {
    }

    public override void OnClick()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero.CurHid = hid;
        MonoSingleton<MainPageMgr>.instance.Context.pageOtherHero.ChangeHero(hid);
    }
}
