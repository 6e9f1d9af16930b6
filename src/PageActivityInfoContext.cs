/*
 * Holds the bindable state of an activity detail panel: a collection of level items, a collection
 * of reward items, a mission title, and the name, description and visibility of a reward info
 * display. Two child contexts, one of each item type, are created once in the constructor and can
 * only be read from outside. OnClickTeam hands the click to the lobby page's OnClickHero.
 */
using UnityEngine;

public class PageActivityInfoContext : EZData.Context
{
    /// <summary>
    /// Readonly, so bindings to this collection stay valid; its contents change by adding and
    /// removing items, never by replacing the collection.
    /// </summary>
    readonly EZData.Collection<PageActivityLevelItemContext>
        _privateLevelCollection = new EZData.Collection<PageActivityLevelItemContext>();
    public EZData.Collection<PageActivityLevelItemContext> LevelCollection
    {
        get
        {
            return _privateLevelCollection;
        }
    }
    readonly EZData.Collection<ActiveRewardItemContext>
        _privateRewardCollection = new EZData.Collection<ActiveRewardItemContext>();
    public EZData.Collection<ActiveRewardItemContext> RewardCollection
    {
        get
        {
            return _privateRewardCollection;
        }
    }
    /// <summary>
    /// The private setters and the constructor together mean both child contexts exist from
    /// construction on and cannot be replaced from outside.
    /// </summary>
    public PageActivityItemContext pageActivityItemCtx { get; private set; }
    public PageActivityLevelItemContext missionInfoCtx { get; private set; }
    readonly EZData.Property<string>
        _privateMissionTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> MissionTitleProperty
    {
        get
        {
            return _privateMissionTitleProperty;
        }
    }
    
    public string MissionTitle
    {
        get
        {
            return MissionTitleProperty.GetValue();
        }
        set
        {
            MissionTitleProperty.SetValue(value);
        }
    }


    public PageActivityInfoContext()
    {
        pageActivityItemCtx = new PageActivityItemContext();
        missionInfoCtx = new PageActivityLevelItemContext();
    }
    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickHero();
    }
    /// <summary>
    /// Nothing in this class sets IsShowRewardInfo, EquipName or EquipDescript, so the code that
    /// fills the panel must assign all three itself.
    /// </summary>
    readonly EZData.Property<bool>
        _privateIsShowRewardInfoProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowRewardInfoProperty
    {
        get
        {
            return _privateIsShowRewardInfoProperty;
        }
    }
    
    public bool IsShowRewardInfo
    {
        get
        {
            return IsShowRewardInfoProperty.GetValue();
        }
        set
        {
            IsShowRewardInfoProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateEquipNameProperty = new EZData.Property<string>();
    public EZData.Property<string> EquipNameProperty
    {
        get
        {
            return _privateEquipNameProperty;
        }
    }
    
    public string EquipName
    {
        get
        {
            return EquipNameProperty.GetValue();
        }
        set
        {
            EquipNameProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateEquipDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> EquipDescriptProperty
    {
        get
        {
            return _privateEquipDescriptProperty;
        }
    }
    
    public string EquipDescript
    {
        get
        {
            return EquipDescriptProperty.GetValue();
        }
        set
        {
            EquipDescriptProperty.SetValue(value);
        }
    }
}
