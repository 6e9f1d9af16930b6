/*
 * Describes one difficulty level of an activity in a scrolling list. Plain fields carry its ids,
 * required level, reward type and difficulty number, and bindable properties carry what the UI
 * shows. Selecting the item also rescales its icon. Press and center events go either to the
 * activity info page or to pageStarDetail, and the center handlers first broadcast a switch sound.
 */
using UnityEngine;


public class PageActivityLevelItemContext : EZData.Context
{
	/// <summary>
	/// These five plain fields are not bindable, so changing them updates no bound view; the caller
	/// must also set the matching display properties.
	/// </summary>
	public string activityId;
    public string levelId;
    public int needLevel;
    public string rewardType;
    public int difficultLevel;
    readonly EZData.Property<string>
        _privateDifficultDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> DifficultDescriptProperty
    {
        get
        {
            return _privateDifficultDescriptProperty;
        }
    }
    
    public string DifficultDescript
    {
        get
        {
            return DifficultDescriptProperty.GetValue();
        }
        set
        {
            DifficultDescriptProperty.SetValue(value);
        }
    }
    readonly EZData.Property<bool>
        _privateIsOpenProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsOpenProperty
    {
        get
        {
            return _privateIsOpenProperty;
        }
    }
    
    public bool IsOpen
    {
        get
        {
            return IsOpenProperty.GetValue();
        }
        set
        {
            IsOpenProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateIconProperty = new EZData.Property<string>();
    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }
    
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateNeedLevelDescripProperty = new EZData.Property<string>();
    public EZData.Property<string> NeedLevelDescripProperty
    {
        get
        {
            return _privateNeedLevelDescripProperty;
        }
    }
    
    public string NeedLevelDescrip
    {
        get
        {
            return NeedLevelDescripProperty.GetValue();
        }
        set
        {
            NeedLevelDescripProperty.SetValue(value);
        }
    }
    readonly EZData.Property<bool>
        _privateIsSelectProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsSelectProperty
    {
        get
        {
            return _privateIsSelectProperty;
        }
    }
    
    public bool IsSelect
    {
        get
        {
            return IsSelectProperty.GetValue();
        }
        // The scale follows the selection: true gives full size, Vector3.one, and false shrinks to
        // (0.9, 0.9, 0.9).
        set
        {
            // Only this setter keeps the scale in step. Calling IsSelectProperty.SetValue directly
            // stores the flag without touching IconScale.
            IsSelectProperty.SetValue(value);
            if (value)
            {
                IconScale = Vector3.one;
            }
            else
            {
                IconScale = Vector3.one*0.9f;
            }
        }
    }
    /// <summary>
    /// Written by the IsSelect setter. It can also be set directly, which breaks its link to the
    /// selection until IsSelect is assigned again.
    /// </summary>
    readonly EZData.Property<Vector3>
        _privateIconScaleProperty = new EZData.Property<Vector3>();
    public EZData.Property<Vector3> IconScaleProperty
    {
        get
        {
            return _privateIconScaleProperty;
        }
    }
    
    public Vector3 IconScale
    {
        get
        {
            return IconScaleProperty.GetValue();
        }
        set
        {
            IconScaleProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateMissionDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> MissionDescriptProperty
    {
        get
        {
            return _privateMissionDescriptProperty;
        }
    }
    
    public string MissionDescript
    {
        get
        {
            return MissionDescriptProperty.GetValue();
        }
        set
        {
            MissionDescriptProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateCostPowerProperty = new EZData.Property<string>();
    public EZData.Property<string> CostPowerProperty
    {
        get
        {
            return _privateCostPowerProperty;
        }
    }
    
    public string CostPower
    {
        get
        {
            return CostPowerProperty.GetValue();
        }
        set
        {
            CostPowerProperty.SetValue(value);
        }
    }

    /// <summary>
    /// OnPress and OnPressSD pass no item and only tell the page that a drag is under way; the SD
    /// variant reports to pageStarDetail.
    /// </summary>
    public void OnPress()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.info.OnDragItem();
    }
    public void OnPressSD()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnDragItem();
    }

    /// <summary>
    /// The switch sound is broadcast before the page is told which item is centered, and the page
    /// receives this instance.
    /// </summary>
    public void OnCenterSD()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnCenterDifficultItem(this);
    }
    /// <summary>
    /// Follows the same order as OnCenterSD, but sends the centered item to the activity info page.
    /// </summary>
    public void OnCenter()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.info.OnCenterDifficultItem(this);
    }

}
