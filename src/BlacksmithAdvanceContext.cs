/*
 * View model for the equipment advance panel: bindable flags and text (max states, tip, rate, gold
 * cost, button visibility, effect) plus two advance slots and an item context. The blacksmith page
 * reached through MainPageMgr's context fills these values, and the button handlers here only
 * forward to that page through the MonoSingleton instance, so the page must exist when they fire.
 * Each bindable value is a readonly Property object paired with a plain accessor that reads and
 * writes through it. The slot and item objects are created once in the constructor and cannot be
 * replaced from outside.
 */
using UnityEngine;
using EZData;
public class BlacksmithAdvanceContext : Context
{
    /// <summary>
    /// Two separate max flags are kept, IsAdvanceMax and IsMax; nothing in this class derives one
    /// from the other, so each must be set on its own.
    /// </summary>
    private readonly Property<bool> _privateIsAdvanceMaxProperty = new Property<bool>();
    public Property<bool> IsAdvanceMaxProperty
    {
        get
        {
            return _privateIsAdvanceMaxProperty;
        }
    }
    public bool IsAdvanceMax
    {
        get
        {
            return IsAdvanceMaxProperty.GetValue();
        }
        set
        {
            IsAdvanceMaxProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsMaxProperty = new Property<bool>();
    public Property<bool> IsMaxProperty
    {
        get
        {
            return _privateIsMaxProperty;
        }
    }
    public bool IsMax
    {
        get
        {
            return IsMaxProperty.GetValue();
        }
        set
        {
            IsMaxProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateAdvanceTipProperty = new Property<string>();
    public Property<string> AdvanceTipProperty
    {
        get
        {
            return _privateAdvanceTipProperty;
        }
    }
    public string AdvanceTip
    {
        get
        {
            return AdvanceTipProperty.GetValue();
        }
        set
        {
            AdvanceTipProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The rate is stored as display text rather than a number, so no arithmetic happens on it
    /// here.
    /// </summary>
    private readonly Property<string> _privateAdvanceRateProperty = new Property<string>();
    public Property<string> AdvanceRateProperty
    {
        get
        {
            return _privateAdvanceRateProperty;
        }
    }
    public string AdvanceRate
    {
        get
        {
            return AdvanceRateProperty.GetValue();
        }
        set
        {  
            AdvanceRateProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateShowRateProperty = new Property<bool>();
    public Property<bool> ShowRateProperty
    {
        get
        {
            return _privateShowRateProperty;
        }
    }
    public bool ShowRate
    {
        get
        {
            return ShowRateProperty.GetValue();
        }
        set
        {
            ShowRateProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsShowInfoProperty = new Property<bool>();
    public Property<bool> IsShowInfoProperty
    {
        get
        {
            return _privateIsShowInfoProperty;
        }
    }
    public bool IsShowInfo
    {
        get
        {
            return IsShowInfoProperty.GetValue();
        }
        set
        {
            IsShowInfoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Private setters and the constructor mean MainItem, SecondItem and itemData are never null;
    /// outside code changes these objects in place instead of replacing them.
    /// </summary>
    public AdvanceItem MainItem { get; private set; }
    public AdvanceItem SecondItem { get; private set; }
    public BaseItemContext itemData { get; private set; }

    /// <summary>
    /// Gold cost is display text only.
    /// </summary>
    private readonly Property<string> _privateGoldConsumeProperty = new Property<string>();
    public Property<string> GoldConsumeProperty
    {
        get
        {
            return _privateGoldConsumeProperty;
        }
    }
    public string GoldConsume
    {
        get
        {
            return GoldConsumeProperty.GetValue();
        }
        set
        {
            GoldConsumeProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsShowOneKeyAddProperty = new Property<bool>();
    public Property<bool> IsShowOneKeyAddProperty
    {
        get
        {
            return _privateIsShowOneKeyAddProperty;
        }
    }
    public bool IsShowOneKeyAdd
    {
        get
        {
            return IsShowOneKeyAddProperty.GetValue();
        }
        set
        {
            IsShowOneKeyAddProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsShowClickAdvanceProperty = new Property<bool>();
    public Property<bool> IsShowClickAdvanceProperty
    {
        get
        {
            return _privateIsShowClickAdvanceProperty;
        }
    }
    public bool IsShowClickAdvance
    {
        get
        {
            return IsShowClickAdvanceProperty.GetValue();
        }
        set
        {
            IsShowClickAdvanceProperty.SetValue(value);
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
    /// <summary>
    /// Elements are BaseItemContext, not AdvanceShowItem; the backing field is readonly, so the
    /// list is filled and cleared in place and never swapped for a new one.
    /// </summary>
    private readonly Collection<BaseItemContext> _privateAdvanceShowItemCollection = new Collection<BaseItemContext>{};
    public Collection<BaseItemContext> AdvanceShowItemCollection
    {
        get
        {
            return _privateAdvanceShowItemCollection;
        }
    }
    private readonly Property<string> _privateShowEffectProperty = new Property<string>();
    public Property<string> ShowEffectProperty
    {
        get
        {
            return _privateShowEffectProperty;
        }
    }
    public string ShowEffect
    {
        get
        {
            return ShowEffectProperty.GetValue();
        }
        set
        {
            ShowEffectProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsToStrengthProperty = new Property<bool>();
    public Property<bool> IsToStrengthProperty
    {
        get
        {
            return _privateIsToStrengthProperty;
        }
    }
    public bool IsToStrength
    {
        get
        {
            return IsToStrengthProperty.GetValue();
        }
        set
        {
            IsToStrengthProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsCanStrenghtProperty = new Property<bool>();
    public Property<bool> IsCanStrenghtProperty
    {
        get
        {
            return _privateIsCanStrenghtProperty;
        }
    }
    public bool IsCanStrenght
    {
        get
        {
            return IsCanStrenghtProperty.GetValue();
        }
        set
        {
            IsCanStrenghtProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Allocates the two slots and the item context once; all later updates land on these same
    /// instances.
    /// </summary>
    public BlacksmithAdvanceContext()
    {
        MainItem = new AdvanceItem();
        SecondItem = new AdvanceItem();
        itemData = new BaseItemContext();
    }

    /// <summary>
    /// Passes false to the page's one-key add, while the level-up panel calls the same method with
    /// true, so the flag tells the page which panel asked.
    /// </summary>
    public void OnClickOneKeyAdd()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickOneKeyAdd(false);
    }

    /// <summary>
    /// Sends the advance request first, then broadcasts the advance sound on the PlayLobbyAudio
    /// message; RequestAdvance returns nothing that is checked here, so the sound is broadcast
    /// whatever the request's outcome.
    /// </summary>
    public void OnClickAdvance()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RequestAdvance();
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.EquipAdvance, true);
    }

    /// <summary>
    /// Forwards to the page's switch to strengthening; no state in this context changes.
    /// </summary>
    public void ToStrength()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.ToStrength();
    }
}
