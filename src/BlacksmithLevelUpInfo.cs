/*
 * View model for the equipment level-up panel, holding bindable visibility, the exp bar value and
 * text, a list of before/after attribute pairs, the gold cost, and flags for the buttons and the
 * max state. The blacksmith page reached through MainPageMgr fills it. Its three handlers forward
 * button presses back to that page, and one of them switches over to the advance page.
 */
using UnityEngine;
using EZData;
public class BlacksmithLevelUpInfo : Context
{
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
    /// Progress is a float for the bar, and ExpTxt carries the matching text; the two are set
    /// separately and nothing here keeps them in step.
    /// </summary>
    private readonly Property<float> _privateExpProgressValProperty = new Property<float>();
    public Property<float> ExpProgressValProperty
    {
        get
        {
            return _privateExpProgressValProperty;
        }
    }
    public float ExpProgressVal
    {
        get
        {
            return ExpProgressValProperty.GetValue();
        }
        set
        {
            ExpProgressValProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateExpTxtProperty = new Property<string>();
    public Property<string> ExpTxtProperty
    {
        get
        {
            return _privateExpTxtProperty;
        }
    }
    public string ExpTxt
    {
        get
        {
            return ExpTxtProperty.GetValue();
        }
        set
        {
            ExpTxtProperty.SetValue(value);
        }
    }
    /// <summary>
    /// One EquipLevelUpAttrPair per attribute row; the field is readonly, so rows are added and
    /// removed in place.
    /// </summary>
    private readonly Collection<EquipLevelUpAttrPair> _privateAttrPairs = new Collection<EquipLevelUpAttrPair>{};
    public Collection<EquipLevelUpAttrPair> AttrPairs
    {
        get
        {
            return _privateAttrPairs;
        }
    }
    /// <summary>
    /// Gold cost is held as display text.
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
    private readonly Property<bool> _privateIsShowStrengthenProperty = new Property<bool>();
    public Property<bool> IsShowStrengthenProperty
    {
        get
        {
            return _privateIsShowStrengthenProperty;
        }
    }
    public bool IsShowStrengthen
    {
        get
        {
            return IsShowStrengthenProperty.GetValue();
        }
        set
        {
            IsShowStrengthenProperty.SetValue(value);
        }
    }
    /// <summary>
    /// IsCanAdvance and IsToAdvance are independent flags; nothing here derives one from the other
    /// or from IsMax.
    /// </summary>
    private readonly Property<bool> _privateIsCanAdvanceProperty = new Property<bool>();
    public Property<bool> IsCanAdvanceProperty
    {
        get
        {
            return _privateIsCanAdvanceProperty;
        }
    }
    public bool IsCanAdvance
    {
        get
        {
            return IsCanAdvanceProperty.GetValue();
        }
        set
        {
            IsCanAdvanceProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsToAdvanceProperty = new Property<bool>();
    public Property<bool> IsToAdvanceProperty
    {
        get
        {
            return _privateIsToAdvanceProperty;
        }
    }
    public bool IsToAdvance
    {
        get
        {
            return IsToAdvanceProperty.GetValue();
        }
        set
        {
            IsToAdvanceProperty.SetValue(value);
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

    /// <summary>
    /// Passes true to the page's one-key add, where the advance panel passes false, so the page can
    /// tell which panel asked.
    /// </summary>
    public void OnClickOneKeyAdd()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickOneKeyAdd(true);
    }

    /// <summary>
    /// Unlike OnClickAdvance, the sound is broadcast before the strengthen request is sent.
    /// </summary>
    public void OnClickStrengthen()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.EquipStrengthen, true);
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RequestStrengthen();
    }

    /// <summary>
    /// Logs a debug message, then asks the page to open the advance page; the counterpart of
    /// BlacksmithAdvanceContext.ToStrength.
    /// </summary>
    public void ToAdvance()
    {
        Debug.Log("跳转升阶");
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.ToAdvancePage();
    }
}
