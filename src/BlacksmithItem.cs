/*
 * Base view model for an equipment entry in the blacksmith screens, holding bindable display
 * values (star level, owner hero, lock, level, name, icon, tags, added exp). It also turns raw
 * touch events into click, long-press and lock actions. Press-down records the time and arms the
 * long press; a later click is honoured only if it comes within the 0.2 second window. A press
 * held past that window shows the equipment tip popup until release or drag. Clicks on unlocked
 * items go to the blacksmith page with this item as the argument.
 */
using UnityEngine;
using EZData;
using System;
public class BlacksmithItem : Context
{
    private readonly Property<float> _privateStarLvProperty = new Property<float>();
    public Property<float> StarLvProperty
    {
        get
        {
            return _privateStarLvProperty;
        }
    }
    public float StarLv
    {
        get
        {
            return StarLvProperty.GetValue();
        }
        set
        {
            StarLvProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Star-up selection passes this item to the page without the lock or timing checks that
    /// OnClickItem applies.
    /// </summary>
    public void OnClickSelectUpStar()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.ClickEquipItemInUpStar(this);
    }
    private readonly Property<string> _privateHeroProperty = new Property<string>();
    public Property<string> HeroProperty
    {
        get
        {
            return _privateHeroProperty;
        }
    }
    public string Hero
    {
        get
        {
            return HeroProperty.GetValue();
        }
        set
        {
            HeroProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateHaveHeroProperty = new Property<bool>();
    public Property<bool> HaveHeroProperty
    {
        get
        {
            return _privateHaveHeroProperty;
        }
    }
    public bool HaveHero
    {
        get
        {
            return HaveHeroProperty.GetValue();
        }
        set
        {
            HaveHeroProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Eid is a plain field, not a bindable Property, and is virtual so subclasses can override the
    /// accessor; the long-press tip is requested with this value.
    /// </summary>
    private string eid;
    public virtual string Eid
    {
        get
        {
            return eid;
        }
        set
        {
            eid = value;
        }
    }
    private readonly Property<bool> _privateItemIsShowProperty = new Property<bool>();
    public Property<bool> ItemIsShowProperty
    {
        get
        {
            return _privateItemIsShowProperty;
        }
    }
    public bool ItemIsShow
    {
        get
        {
            return ItemIsShowProperty.GetValue();
        }
        set
        {
            ItemIsShowProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty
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
    private readonly Property<bool> _privateIsFirstSelectProperty = new Property<bool>();
    public Property<bool> IsFirstSelectProperty
    {
        get
        {
            return _privateIsFirstSelectProperty;
        }
    }
    public bool IsFirstSelect
    {
        get
        {
            return IsFirstSelectProperty.GetValue();
        }
        set
        {
            IsFirstSelectProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsSecondSelectProperty = new Property<bool>();
    public Property<bool> IsSecondSelectProperty
    {
        get
        {
            return _privateIsSecondSelectProperty;
        }
    }
    public bool IsSecondSelect
    {
        get
        {
            return IsSecondSelectProperty.GetValue();
        }
        set
        {
            IsSecondSelectProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsLockProperty = new Property<bool>();
    public Property<bool> IsLockProperty
    {
        get
        {
            return _privateIsLockProperty;
        }
    }
    public bool IsLock
    {
        get
        {
            return IsLockProperty.GetValue();
        }
        set
        {
            IsLockProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get
        {
            return _privateLevelProperty;
        }
    }
    public string Level
    {
        get
        {
            return LevelProperty.GetValue();
        }
        set
        {
            LevelProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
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
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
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
    private readonly Property<bool> _privateShowBgProperty = new Property<bool>();
    public Property<bool> ShowBgProperty
    {
        get
        {
            return _privateShowBgProperty;
        }
    }
    public bool ShowBg
    {
        get
        {
            return ShowBgProperty.GetValue();
        }
        set
        {
            ShowBgProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateEquipTagProperty = new Property<string>();
    public Property<string> EquipTagProperty
    {
        get
        {
            return _privateEquipTagProperty;
        }
    }
    public string EquipTag
    {
        get
        {
            return EquipTagProperty.GetValue();
        }
        set
        {
            EquipTagProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateAddExpProperty = new Property<string>();
    public Property<string> AddExpProperty
    {
        get
        {
            return _privateAddExpProperty;
        }
    }
    public string AddExp
    {
        get
        {
            return AddExpProperty.GetValue();
        }
        set
        {
            AddExpProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Time.time of the last press-down; it starts at 0, so a click with no press-down first is
    /// ignored once more than 0.2 seconds have passed since start.
    /// </summary>
    private float pressTime;
    /// <summary>
    /// Threshold in seconds that separates a tap from a long press.
    /// </summary>
    private float needPressTime = 0.2f;
    /// <summary>
    /// Set on press-down and cleared on release, so the long-press tip can only appear while the
    /// press is still held.
    /// </summary>
    private bool canPress;
    /// <summary>
    /// Called for clicks on locked items; it must be assigned before such a click, because Invoke
    /// on a null delegate throws.
    /// </summary>
    public Action lockInfoAction;
    public void OnClickItem()
    {
        // Only taps pass: a press-down at 10.00 and a click at 10.15 give 0.15, which is not above
        // 0.2, so the click proceeds; a click at 10.30 gives 0.30 and is dropped as a long press.
        if (Time.time - pressTime > needPressTime)
        {
            return;
        }
        // Locked items skip the click sound and the page handler and show lock info instead.
        if (IsLock)
        {
            OnClickLock();
            return;
        }
        Messenger<LobbyAudioType,bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.EquipClick, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickEquipItem(this);
    }

    /// <summary>
    /// Select path with no timing check and no sound; a locked item is ignored silently instead of
    /// showing lock info.
    /// </summary>
    public void OnClickSelect()
    {
        if (IsLock)
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickEquipItem(this);
    }

    /// <summary>
    /// Shows the tip to the left, keyed by eid, only while the press is held and after the 0.2 s
    /// tap window; shorter holds do nothing here.
    /// </summary>
    public void OnPressItem()
    {
        if (canPress&& Time.time - pressTime > needPressTime)
        {
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, string.Empty, PressDirection.Left, PressShowType.Equip, eid);
        }
    }
    
    /// <summary>
    /// Arms the long press and starts the timer that both OnClickItem and OnPressItem measure
    /// against.
    /// </summary>
    public void OnPressDown()
    {
        canPress = true;
        pressTime = Time.time;
    }

    /// <summary>
    /// Disarms the long press and asks the tip popup to hide each time, even if it was never shown.
    /// </summary>
    public void OnPressUp()
    {
        canPress = false;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top);
    }

    /// <summary>
    /// A drag is treated as a release, so dragging cancels any pending or visible tip.
    /// </summary>
    public void OnDragItem()
    {

        OnPressUp();
    }

    public void OnClickLock()
    {
        lockInfoAction.Invoke();
    }
}
