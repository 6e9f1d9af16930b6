/*
 * Data-binding contexts for the mission page: chapter list items, page-wide state and reward
 * boxes. Page-wide state covers the selected world, unlock flags, double-reward flags and effect
 * triggers. Most click handlers forward to the pageMission or pageLobby objects stored on
 * MainPageMgr's context. Some handlers first check IsPageInLevel or a module unlock. Mode and
 * world switches set EffectChangeElite to empty and then to "1", so every click yields a change to
 * "1".
 */
using EZData;
using UnityEngine;

/// <summary>
/// One chapter in the chapter list. Its CID is the chapter number passed to the page on click.
/// </summary>
public class MissionChapterItem : BaseUnitContext {

    public Property<bool> IsOpenProperty { get; } = new Property<bool>();

    public bool IsOpen {
        get { return IsOpenProperty.GetValue(); }
        set { IsOpenProperty.SetValue(value); }
    }


    public Property<string> NameProperty { get; } = new Property<string>();

    public string Name {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }


    public Property<string> starsProperty { get; } = new Property<string>();

    public string stars {
        get { return starsProperty.GetValue(); }
        set { starsProperty.SetValue(value); }
    }


    public Property<string> openConditionProperty { get; } = new Property<string>();

    public string openCondition {
        get { return openConditionProperty.GetValue(); }
        set { openConditionProperty.SetValue(value); }
    }

    public void OnClickItem() {

        // CID must be integer text, because int.Parse throws otherwise.
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickChapterItem(int.Parse(CID));

    }

    /// <summary>
    /// Copies the four bound fields of this type, then lets the base class copy the inherited ones.
    /// The cast throws InvalidCastException if source is another BaseUnitContext type.
    /// </summary>
    public override void Copy(BaseUnitContext source) {
        MissionChapterItem s = (MissionChapterItem)source;

        IsOpen = s.IsOpen;
        Name = s.Name;
        stars = s.stars;
        openCondition = s.openCondition;

        base.Copy(source);
    }
}

/// <summary>
/// State for the whole mission page, bound to the view. Its handlers are entry points for UI
/// clicks.
/// </summary>
public class PageMissionContext : Context {


    public Collection<MissionChapterItem> Chapters { get; private set; } = new Collection<MissionChapterItem>(false);

    public Property<int> CurPageProperty { get; } = new Property<int>();

    public int CurPage {
        get { return CurPageProperty.GetValue(); }
        set { CurPageProperty.SetValue(value); }
    }

    public Property<string> CurChapterNameProperty { get; } = new Property<string>();

    public string CurChapterName {
        get { return CurChapterNameProperty.GetValue(); }
        set { CurChapterNameProperty.SetValue(value); }
    }

    public Property<bool> IsSelectNormalProperty { get; } = new Property<bool>();

    public bool IsSelectNormal {
        get { return IsSelectNormalProperty.GetValue(); }
        set { IsSelectNormalProperty.SetValue(value); }
    }

    public Property<int> MissionTypeStateProperty { get; } = new Property<int>();

    public int MissionTypeState
    {
        get { return MissionTypeStateProperty.GetValue(); }
        set { MissionTypeStateProperty.SetValue(value); }
    }

    public Property<int> WorldIndexProperty { get; } = new Property<int>();

    /// <summary>
    /// The handlers below treat world 1 specially: only there do the mode buttons trigger the
    /// delayed mode switch. OnClickWorld1 sets it to 1.
    /// </summary>
    public int WorldIndex
    {
        get { return WorldIndexProperty.GetValue(); }
        set { WorldIndexProperty.SetValue(value); }
    }



    public Property<bool> IsLockEliteProperty { get; } = new Property<bool>();

    public bool IsLockElite
    {
        get { return IsLockEliteProperty.GetValue(); }
        set { IsLockEliteProperty.SetValue(value); }
    }


    public Property<bool> IsClimbTowerProperty { get; } = new Property<bool>();

    public bool IsClimbTower {
        get { return IsClimbTowerProperty.GetValue(); }
        set { IsClimbTowerProperty.SetValue(value); }
    }

    public Property<bool> IsLockNightmareProperty { get; } = new Property<bool>();

    public bool IsLockNightmare
    {
        get { return IsLockNightmareProperty.GetValue(); }
        set { IsLockNightmareProperty.SetValue(value); }
    }

    public Collection<MissionRewardBoxContext> MissionRewardBoxCollection { get; private set; } = new Collection<MissionRewardBoxContext>(false);


    public Property<bool> PTDoubleRewardProperty { get; } = new Property<bool>();

    public bool PTDoubleReward
    {
        get { return PTDoubleRewardProperty.GetValue(); }
        set { PTDoubleRewardProperty.SetValue(value); }
    }

    public Property<bool> JYDoubleRewardProperty { get; } = new Property<bool>();

    public bool JYDoubleReward
    {
        get { return JYDoubleRewardProperty.GetValue(); }
        set { JYDoubleRewardProperty.SetValue(value); }
    }

    public Property<bool> EMDoubleRewardProperty { get; } = new Property<bool>();

    public bool EMDoubleReward
    {
        get { return EMDoubleRewardProperty.GetValue(); }
        set { EMDoubleRewardProperty.SetValue(value); }
    }

    public Property<string> EffectChangeEliteProperty { get; } = new Property<string>();

    public string EffectChangeElite
    {
        get { return EffectChangeEliteProperty.GetValue(); }
        set { EffectChangeEliteProperty.SetValue(value); }
    }

    public Property<string> EffectOpenPageProperty { get; } = new Property<string>();

    public string EffectOpenPage
    {
        get { return EffectOpenPageProperty.GetValue(); }
        set { EffectOpenPageProperty.SetValue(value); }
    }

    public Property<bool> TalentLockProperty { get; } = new Property<bool>();

    public bool TalentLock
    {
        get { return TalentLockProperty.GetValue(); }
        set { TalentLockProperty.SetValue(value); }
    }

    public Property<bool> IsShowAllWorldProperty { get; } = new Property<bool>();

    public bool IsShowAllWorld
    {
        get { return IsShowAllWorldProperty.GetValue(); }
        set { IsShowAllWorldProperty.SetValue(value); }
    }




    public void OnClickBack() {
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickBack();
    }

    public void OnClickFrontPage() {
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickFrontPage();
    }

    public void OnClickBackPage() {

        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickBackPage();
    }

    public void OnClickNoFun ()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("功能尚未开启"));
    }

    public void OnClickChangeWorld ()
    {
        // Toggles whether the world selector is shown. OnClickWorld1 hides it again.
        IsShowAllWorld = !IsShowAllWorld;
    }

    public void OnClickClimbTower ()
    {
        // The climb tower is gated on module "41". When the module is closed, that module's
        // missionLimitDes text is shown as a tip instead of sending the request.
        if ( DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("41") )
        {
            DataSingleton<climbTowerMgr>.instance.SendClimbTower();   
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<ModuleMgr>.instance._GetValueByPropertyName("41",ModuleKey.missionLimitDes));
        }
    }

    public void OnClickNormal ()
    {
        // The value passes through empty before "1", so each click produces a change to "1" even
        // if it was already "1".
        EffectChangeElite = string.Empty;
        EffectChangeElite = "1";

        // Outside world 1 only the effect trigger fires, and the mission type is not switched.
        if (WorldIndex == 1)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickNormalDelay(MissionType.Normal);
        }
    }

    public void OnClickJingying()
    {
        // If IsPageInLevel returns false, the handler returns before the effect or the switch, so
        // nothing changes on screen from this handler.
        if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMissionElite", true)) {
            return;
        }
        EffectChangeElite = string.Empty;
        EffectChangeElite = "1";

        if (WorldIndex == 1)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickNormalDelay(MissionType.Elite);
        }
    }

    public void OnClickNightmare ()
    {
        // The gate checks a different page name per world: "PageMissionNightmare" in world 1 and
        // "PageMissionNightmare2" in any other world.
        if (WorldIndex == 1) {
            if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMissionNightmare", true)) {
                return;
            }
        } else {
            if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMissionNightmare2", true)) {
                return;
            }
        }
        
        EffectChangeElite = string.Empty;
        EffectChangeElite = "1";

        if (WorldIndex == 1)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickNormalDelay(MissionType.Nightmare);
        }
    }

    public void OnClickHero ()
    {
        // The lobby shortcuts below call pageLobby directly, so they depend on the lobby page
        // being registered on MainPageMgr's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickHero();
    }

    public void OnClickDailyTask ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickDailyTask();
    }

    public void OnClickTalent ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTalent();
    }

    public void OnClickTeam ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTeam();
    }

    public void OnClickRewardMask() {
        // The reward panel is closed first. Then the chest animation message is broadcast with the
        // page's current missionType.
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.BringRewardPanel(false, 0);

        Messenger<MissionType>.Broadcast("PlayerChestAnimation",MonoSingleton<MainPageMgr>.instance.Context.pageMission.missionType);
    }

    public void OnClickWorld1() {
        EffectChangeElite = string.Empty;
        EffectChangeElite = "1";
        // WorldIndex is set before the page is called. This handler always switches to Normal
        // missions and then closes the world selector.
        WorldIndex = 1;
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickNormalDelay(MissionType.Normal);
        IsShowAllWorld = false;
    }

    public void OnClickChapters() {
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickChapters();
    }

    public void OnClickCloseChapter() {
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickCloseChapter();
    }

}

/// <summary>
/// One mission reward box. rewardIndex and sceneRewardId are plain fields, not bindings, and
/// sceneRewardId starts as an empty string.
/// </summary>
public class MissionRewardBoxContext : Context {

    public int rewardIndex;

    public string sceneRewardId = string.Empty;

    public Property<string> NameProperty { get; } = new Property<string>();

    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }

    public Property<string> IconNameProperty { get; } = new Property<string>();

    public string IconName
    {
        get { return IconNameProperty.GetValue(); }
        set { IconNameProperty.SetValue(value); }
    }

    public Property<string> CountProperty { get; } = new Property<string>();

    public string Count
    {
        get { return CountProperty.GetValue(); }
        set { CountProperty.SetValue(value); }
    }

    public Property<string> TipsProperty { get; } = new Property<string>();

    public string Tips
    {
        get { return TipsProperty.GetValue(); }
        set { TipsProperty.SetValue(value); }
    }

    public Property<int> IsCanGetProperty { get; } = new Property<int>();

    public int IsCanGet
    {
        get { return IsCanGetProperty.GetValue(); }
        set { IsCanGetProperty.SetValue(value); }
    }


    public void OnClickGet() {
        // Passes this whole box, so the page receives its rewardIndex, sceneRewardId and bound
        // values together.
        MonoSingleton<MainPageMgr>.instance.Context.pageMission.OnClickGetReward(this);
    }

}
