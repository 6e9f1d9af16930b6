/*
 * Holds the bindable values for the Protoss result page and handles its buttons. Each value lives
 * in a readonly EZData Property behind a plain C# property. PageProtossSuccess fills TitileIcon,
 * baseProtoss, lootProtoss, EquipName and EquipDescript once settlement data is back. OnPressDown
 * and OnPressUp raise and clear ShowTip for as long as a press lasts, and BackLobby leaves the
 * scene for MainGUI.
 */
using UnityEngine;
using EZData;

public class ProtossSuccessConText : Context 
{
    #region Binding Property KeyNumber

    private readonly Property<string> _privateKeyNumberProperty = new Property<string>();
    public Property<string> KeyNumberProperty
    {
        get
        {
            return _privateKeyNumberProperty;
        }
    }
    public string KeyNumber
    {
        get
        {
            return KeyNumberProperty.GetValue();
        }
        set
        {
            KeyNumberProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property EquipName

    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    public Property<string> EquipNameProperty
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

    #endregion

    #region Binding Property EquipDescript

    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    public Property<string> EquipDescriptProperty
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

    #endregion

    #region Binding Property ShowTip

    /// <summary>
    /// A bool that is true only while a press is held, through the OnPressDown and OnPressUp pair
    /// below.
    /// </summary>
    private readonly Property<bool> _privateShowTipProperty = new Property<bool>();
    public Property<bool> ShowTipProperty
    {
        get
        {
            return _privateShowTipProperty;
        }
    }
    public bool ShowTip
    {
        get
        {
            return ShowTipProperty.GetValue();
        }
        set
        {
            ShowTipProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property TitileIcon

    /// <summary>
    /// PageProtossSuccess sets this to one of two icon names depending on the win flag. It stays
    /// unset when that flag is neither "1" nor "0".
    /// </summary>
    private readonly Property<string> _privateTitileIconProperty = new Property<string>();
    public Property<string> TitileIconProperty
    {
        get
        {
            return _privateTitileIconProperty;
        }
    }
    public string TitileIcon
    {
        get
        {
            return TitileIconProperty.GetValue();
        }
        set
        {
            TitileIconProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property baseProtoss

    /// <summary>
    /// Holds either the value taken from GameControl or "0". PageProtossSuccess uses "0" for empty
    /// data and for any ProtossType other than "0".
    /// </summary>
    private readonly Property<string> _privatebaseProtossProperty = new Property<string>();
    public Property<string> baseProtossProperty
    {
        get
        {
            return _privatebaseProtossProperty;
        }
    }
    public string baseProtoss
    {
        get
        {
            return baseProtossProperty.GetValue();
        }
        set
        {
            baseProtossProperty.SetValue(value);
        }
    }

    #endregion

    #region Binding Property lootProtoss

    /// <summary>
    /// Stays "0" unless the win flag is "1", so a loss never shows loot.
    /// </summary>
    private readonly Property<string> _privatelootProtossProperty = new Property<string>();
    public Property<string> lootProtossProperty
    {
        get
        {
            return _privatelootProtossProperty;
        }
    }
    public string lootProtoss
    {
        get
        {
            return lootProtossProperty.GetValue();
        }
        set
        {
            lootProtossProperty.SetValue(value);
        }
    }

    #endregion
    /// <summary>
    /// The two handlers work as a pair. If the release never arrives, ShowTip stays true until the
    /// next OnPressUp.
    /// </summary>
    public void OnPressUp()
    {
        ShowTip = false;
    }
    public void OnPressDown()
    {
        ShowTip = true;
    }
	
    /// <summary>
    /// The main page key is written to GameControl before LoadLevelAsync is called, so GUildProtoss
    /// is already in place when the load begins.
    /// </summary>
    public void BackLobby()
    {
		
		MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.GUildProtoss;
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync ("MainGUI");
		
    }
}
