/*
 * Holds the bindable display state of one reward icon (visibility, icon, count text, count
 * visibility, description and name) and forwards press-down and press-up on that icon to one of
 * three pages. Each value lives in a readonly EZData.Property, and the matching plain property
 * reads and writes through GetValue and SetValue, so any binding to the Property object sees every
 * assignment. Copy transfers all six values from another instance of this class and then hands
 * over to the base class.
 */
using UnityEngine;

public class ActiveRewardItemContext : BaseItemContext
{
    /// <summary>
    /// Readonly, so the Property object that the UI binds to is created once with the item and
    /// never swapped; only its value changes.
    /// </summary>
    readonly EZData.Property<bool>
        _privateIsShowProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowProperty
    {
        get
        {
            return _privateIsShowProperty;
        }
    }
    
    public bool IsShow
    {
        get
        {
            return IsShowProperty.GetValue();
        }
        set
        {
            IsShowProperty.SetValue(value);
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
        _privateCountProperty = new EZData.Property<string>();
    public EZData.Property<string> CountProperty
    {
        get
        {
            return _privateCountProperty;
        }
    }
    
    /// <summary>
    /// Kept as text, so a number must be formatted by the caller before it is assigned.
    /// </summary>
    public string Count
    {
        get
        {
            return CountProperty.GetValue();
        }
        set
        {
            CountProperty.SetValue(value);
        }
    }
    readonly EZData.Property<bool>
        _privateIsShowCountProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowCountProperty
    {
        get
        {
            return _privateIsShowCountProperty;
        }
    }
    
    public bool IsShowCount
    {
        get
        {
            return IsShowCountProperty.GetValue();
        }
        set
        {
            IsShowCountProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }
    
    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }
    readonly EZData.Property<string>
        _privateNameProperty = new EZData.Property<string>();
    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }
    
    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Down passes true and the matching up handler passes false, so the page can tell the start of
    /// a press from its end. The XJ and SD pairs below follow the same rule but report to
    /// pageStarTrek and pageStarDetail.
    /// </summary>
    public void OnPressDown()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.info.OnPressEquipIcon(this, true);
    }
    public void OnPressUp()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.info.OnPressEquipIcon(this, false);
    }
    public void OnPressDownXJ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarTrek.OnPressEquipIcon(this, true);
    }
    public void OnPressUpXJ()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarTrek.OnPressEquipIcon(this, false);
    }
    public void OnPressDownSD()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnPressEquipIcon(this, true);
    }
    public void OnPressUpSD()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnPressEquipIcon(this, false);
    }
    /// <summary>
    /// The cast throws InvalidCastException if source is any other BaseUnitContext, and a null
    /// source fails at the first read of tempSource.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        ActiveRewardItemContext tempSource = (ActiveRewardItemContext)source;
        IsShow = tempSource.IsShow;
        Icon = tempSource.Icon;
        Count = tempSource.Count;
        IsShowCount = tempSource.IsShowCount;
        Descript = tempSource.Descript;
        Name = tempSource.Name;
        // The base values are copied last, once all six of this class's fields already match the
        // source.
        base.Copy(source);
    }
}
