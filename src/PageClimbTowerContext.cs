/*
 * Holds the bindable state of the climb-tower page. Each value is kept in an EZData property or
 * collection, exposed both as the binding object and as a typed getter and setter. PageClimbTower
 * fills these values when the tower opens, when a floor is clicked and when heroes are refreshed.
 * The click handlers at the end are what the view invokes. Rule, close-info, team and fight calls
 * are forwarded to the page registered in MainPageMgr's context. Reset, team search and invite
 * send their requests from here.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageClimbTowerContext : EZData.Context
{
    /// <summary>
    /// Backing fields are readonly, so each accessor returns the same binding object for the
    /// context's lifetime and anything bound to it keeps seeing the live value.
    /// </summary>
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateShowResetProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privatePowerProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    /// <summary>
    /// Collections are filled by PageClimbTower, either through Tools.CopyContextList or by reusing
    /// and adding items.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateRewardCollection = new EZData.Collection<BaseItemContext>(false);
    private readonly EZData.Collection<MonsterItemContext> _privateMonsterCollection = new EZData.Collection<MonsterItemContext>(false);
    private readonly EZData.Collection<HeroBottomCtx> _privateHeroCollection = new EZData.Collection<HeroBottomCtx>(false);
    private readonly EZData.Property<string> _privateNeedFightValProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSummonerIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSummonerLevelProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSummonerNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privatePassTimeProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsPassProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateCanFightProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateInfoTitleProperty = new EZData.Property<string>();
    private readonly EZData.Collection<EquipAttriCtx> _privateBuffItems = new EZData.Collection<EquipAttriCtx>(false);
    private readonly EZData.Property<string> _privateInfoContentProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsLockSuperise1Property = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateIsLockSuperise2Property = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateLockSuperise1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLockSuperise2Property = new EZData.Property<string>();
    public PageClimbTowerContext() {
    }
    /// <summary>
    /// Each value comes in a pair: the Property accessor returns the binding object itself, and the
    /// plain property below reads and writes through its GetValue and SetValue. The same pattern
    /// repeats for every value in this class.
    /// </summary>
    public EZData.Property<string> NameProperty {
        get {
            return _privateNameProperty;
        }
    }
    /// <summary>
    /// Written by OpenClimbTower for the current level and by LoopItemClick for the chosen level,
    /// both as the localized "第{0}层" text.
    /// </summary>
    public string Name {
        get {
            return NameProperty.GetValue();
        }
        set {
            NameProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> ShowResetProperty {
        get {
            return _privateShowResetProperty;
        }
    }
    /// <summary>
    /// True when the server's reset count is not "0"; OnClickReset is the matching action.
    /// </summary>
    public bool ShowReset {
        get {
            return ShowResetProperty.GetValue();
        }
        set {
            ShowResetProperty.SetValue(value);
        }
    }
    public EZData.Property<string> PowerProperty {
        get {
            return _privatePowerProperty;
        }
    }
    /// <summary>
    /// Text of the entry cost constant, set on each open.
    /// </summary>
    public string Power {
        get {
            return PowerProperty.GetValue();
        }
        set {
            PowerProperty.SetValue(value);
        }
    }
    public EZData.Property<string> FightValProperty {
        get {
            return _privateFightValProperty;
        }
    }
    /// <summary>
    /// The team power for PosType.pos as text, refreshed with the hero slots.
    /// </summary>
    public string FightVal {
        get {
            return FightValProperty.GetValue();
        }
        set {
            FightValProperty.SetValue(value);
        }
    }
    public EZData.Collection<BaseItemContext> RewardCollection {
        get {
            return _privateRewardCollection;
        }
    }
    /// <summary>
    /// Grows as needed but never shrinks; extra items are hidden, and at most five are shown at
    /// once.
    /// </summary>
    public EZData.Collection<MonsterItemContext> MonsterCollection {
        get {
            return _privateMonsterCollection;
        }
    }
    /// <summary>
    /// Five slots created on the first hero refresh and then reused, with empty ones hidden.
    /// </summary>
    public EZData.Collection<HeroBottomCtx> HeroCollection {
        get {
            return _privateHeroCollection;
        }
    }
    public EZData.Property<string> NeedFightValProperty {
        get {
            return _privateNeedFightValProperty;
        }
    }
    public string NeedFightVal {
        get {
            return NeedFightValProperty.GetValue();
        }
        set {
            NeedFightValProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SummonerIconProperty {
        get {
            return _privateSummonerIconProperty;
        }
    }
    public string SummonerIcon {
        get {
            return SummonerIconProperty.GetValue();
        }
        set {
            SummonerIconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> HeroBgProperty {
        get {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg {
        get {
            return HeroBgProperty.GetValue();
        }
        set {
            HeroBgProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SummonerLevelProperty {
        get {
            return _privateSummonerLevelProperty;
        }
    }
    public string SummonerLevel {
        get {
            return SummonerLevelProperty.GetValue();
        }
        set {
            SummonerLevelProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SummonerNameProperty {
        get {
            return _privateSummonerNameProperty;
        }
    }
    public string SummonerName {
        get {
            return SummonerNameProperty.GetValue();
        }
        set {
            SummonerNameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> HeroBoxProperty {
        get {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox {
        get {
            return HeroBoxProperty.GetValue();
        }
        set {
            HeroBoxProperty.SetValue(value);
        }
    }
    public EZData.Property<string> PassTimeProperty {
        get {
            return _privatePassTimeProperty;
        }
    }
    public string PassTime {
        get {
            return PassTimeProperty.GetValue();
        }
        set {
            PassTimeProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsPassProperty {
        get {
            return _privateIsPassProperty;
        }
    }
    /// <summary>
    /// Reset to false each time the tower opens.
    /// </summary>
    public bool IsPass {
        get {
            return IsPassProperty.GetValue();
        }
        set {
            IsPassProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> CanFightProperty {
        get {
            return _privateCanFightProperty;
        }
    }
    /// <summary>
    /// True on open; after a click it is true only when the chosen level is at or below the highest
    /// level reached.
    /// </summary>
    public bool CanFight {
        get {
            return CanFightProperty.GetValue();
        }
        set {
            CanFightProperty.SetValue(value);
        }
    }
    public EZData.Property<string> InfoTitleProperty {
        get {
            return _privateInfoTitleProperty;
        }
    }
    /// <summary>
    /// InfoTitle and InfoContent are set once in Awake from localization and the rule config.
    /// </summary>
    public string InfoTitle {
        get {
            return InfoTitleProperty.GetValue();
        }
        set {
            InfoTitleProperty.SetValue(value);
        }
    }
    /// <summary>
    /// One entry per buff in the tower buff data, shown as name plus percentage.
    /// </summary>
    public EZData.Collection<EquipAttriCtx> BuffItems {
        get {
            return _privateBuffItems;
        }
    }
    public EZData.Property<string> InfoContentProperty {
        get {
            return _privateInfoContentProperty;
        }
    }
    public string InfoContent {
        get {
            return InfoContentProperty.GetValue();
        }
        set {
            InfoContentProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsLockSuperise1Property {
        get {
            return _privateIsLockSuperise1Property;
        }
    }
    /// <summary>
    /// The two lock flags gate the two extra team slots; their hint texts are assigned only while
    /// the flag is true.
    /// </summary>
    public bool IsLockSuperise1 {
        get {
            return IsLockSuperise1Property.GetValue();
        }
        set {
            IsLockSuperise1Property.SetValue(value);
        }
    }
    public EZData.Property<bool> IsLockSuperise2Property {
        get {
            return _privateIsLockSuperise2Property;
        }
    }
    public bool IsLockSuperise2 {
        get {
            return IsLockSuperise2Property.GetValue();
        }
        set {
            IsLockSuperise2Property.SetValue(value);
        }
    }
    public EZData.Property<string> LockSuperise1Property {
        get {
            return _privateLockSuperise1Property;
        }
    }
    public string LockSuperise1 {
        get {
            return LockSuperise1Property.GetValue();
        }
        set {
            LockSuperise1Property.SetValue(value);
        }
    }
    public EZData.Property<string> LockSuperise2Property {
        get {
            return _privateLockSuperise2Property;
        }
    }
    public string LockSuperise2 {
        get {
            return LockSuperise2Property.GetValue();
        }
        set {
            LockSuperise2Property.SetValue(value);
        }
    }
    /// <summary>
    /// These forwarders depend on PageClimbTower.Awake having stored the page in MainPageMgr's
    /// context.
    /// </summary>
    public void OnClickRule()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageClimbTower.OnClickRule();
    }

    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageClimbTower.OnClickCloseInfo();
    }

    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageClimbTower.OnClickTeam();
    }

    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageClimbTower.OnClickFight();
    }

    /// <summary>
    /// Asks for confirmation first: ResetClimb is the confirm callback and null is the cancel
    /// callback. The title and message go through LocalizationMgr, but the button labels are passed
    /// as they are.
    /// </summary>
    public void OnClickReset()
    {
        MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
            DataSingleton<LocalizationMgr>.instance.GetValue("是否确定重置？"), ResetClimb, "确定", null, "取消");
    }

    void ResetClimb()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // length is the number of tower rows, the same count used to pad the loop data.
        dic.Add("length", DataSingleton<climbTowerMgr>.instance.IdDataDic.Count);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2176", dic, true);
    }

    /// <summary>
    /// Team search sends request "2177" with no payload after a debug log.
    /// </summary>
    public void OnclickSerachTeam()
    {
        Debug.Log("寻找队伍");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2177", null, true);
    }

    /// <summary>
    /// Invite sends request "2178", also with no payload.
    /// </summary>
    public void OnclickInviteTeam()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2178", null, true);
    }
}
