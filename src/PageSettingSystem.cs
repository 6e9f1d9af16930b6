/*
 * Backs a settings page with three on/off switches (music, audio and awake) plus a log-out action.
 * Each switch state lives in PlayerPrefs as "1" or "0" under SystemMusic, SystemAudio or
 * SystemAwake. PageSettingSystem reads those keys just before the page is shown and fills the
 * shared SettingSystemContext with a label, controller name, color and offset per switch. The
 * context's Set methods flip a key on click, save PlayerPrefs and update the label and controller,
 * and only the music switch broadcasts its new state, through "SetSystemMusic".
 */
using UnityEngine;

/// <summary>
/// Bindable state for the settings page; MainPageMgr holds the instance that both the page and the
/// Set handlers write to.
/// </summary>
public class SettingSystemContext : EZData.Context
{
    /// <summary>
    /// Music switch fields. The controller holds "button_04" when on and "cg2" when off, and the
    /// label holds the localized on or off text. Position and color are set only by
    /// PageSettingSystem when the page opens.
    /// </summary>
    private readonly EZData.Property<string> _privateMusicControllerProperty = new EZData.Property<string>();
    public EZData.Property<string> MusicControllerProperty
    {
        get { return _privateMusicControllerProperty; }
    }
    public string MusicController
    {
        get { return MusicControllerProperty.GetValue(); }
        set { MusicControllerProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateMusicLabelProperty = new EZData.Property<string>();
    public EZData.Property<string> MusicLabelProperty
    {
        get { return _privateMusicLabelProperty; }
    }
    public string MusicLabel
    {
        get { return MusicLabelProperty.GetValue(); }
        set { MusicLabelProperty.SetValue(value); }
    }
    private readonly EZData.Property<Vector3> _privateMusicPositionProperty = new EZData.Property<Vector3>();
    public EZData.Property<Vector3> MusicPositionProperty
    {
        get { return _privateMusicPositionProperty; }
    }
    public Vector3 MusicPosition
    {
        get { return MusicPositionProperty.GetValue(); }
        set { MusicPositionProperty.SetValue(value); }
    }
    private readonly EZData.Property<Color> _privateMusicColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> MusicColorProperty
    {
        get { return _privateMusicColorProperty; }
    }
    public Color MusicColor
    {
        get { return MusicColorProperty.GetValue(); }
        set { MusicColorProperty.SetValue(value); }
    }


    /// <summary>
    /// Audio switch fields mirror the music ones, with the same controller names and the same on
    /// and off colors and positions.
    /// </summary>
    private readonly EZData.Property<string> _privateAudioControllerProperty = new EZData.Property<string>();
    public EZData.Property<string> AudioControllerProperty
    {
        get { return _privateAudioControllerProperty; }
    }
    public string AudioController
    {
        get { return AudioControllerProperty.GetValue(); }
        set { AudioControllerProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateAudioLableProperty = new EZData.Property<string>();
    public EZData.Property<string> AudioLableProperty
    {
        get { return _privateAudioLableProperty; }
    }
    public string AudioLable
    {
        get { return AudioLableProperty.GetValue(); }
        set { AudioLableProperty.SetValue(value); }
    }
    private readonly EZData.Property<Vector3> _privateAudioPositionProperty = new EZData.Property<Vector3>();
    public EZData.Property<Vector3> AudioPositionProperty
    {
        get { return _privateAudioPositionProperty; }
    }
    public Vector3 AudioPosition
    {
        get { return AudioPositionProperty.GetValue(); }
        set { AudioPositionProperty.SetValue(value); }
    }
    private readonly EZData.Property<Color> _privateAudioColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> AudioColorProperty
    {
        get { return _privateAudioColorProperty; }
    }
    public Color AudioColor
    {
        get { return AudioColorProperty.GetValue(); }
        set { AudioColorProperty.SetValue(value); }
    }

    /// <summary>
    /// The awake switch has only a label and a controller, with no position or color.
    /// </summary>
    private readonly EZData.Property<string> _privateAwakeLableProperty = new EZData.Property<string>();
    public EZData.Property<string> AwakeLableProperty
    {
        get { return _privateAwakeLableProperty; }
    }
    public string AwakeLable
    {
        get { return AwakeLableProperty.GetValue(); }
        set { AwakeLableProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateAwakeControllerProperty = new EZData.Property<string>();
    public EZData.Property<string> AwakeControllerProperty
    {
        get { return _privateAwakeControllerProperty; }
    }
    public string AwakeController
    {
        get { return AwakeControllerProperty.GetValue(); }
        set { AwakeControllerProperty.SetValue(value); }
    }
    /// <summary>
    /// Flips SystemAwake: "0" becomes "1", and any other value, including an empty or missing one,
    /// becomes "0". The label and controller are updated through MainPageMgr's context rather than
    /// this, and PlayerPrefs.Save writes the change at once.
    /// </summary>
    public void SetAwake()
    {
        string systemawake = PlayerPrefs.GetString("SystemAwake");
        if (systemawake == "0")
        {
            MainPageMgr.instance.Context.settingSystemContext.AwakeLable = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.AwakeController = "button_04";
            PlayerPrefs.SetString("SystemAwake", "1");
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.AwakeLable = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.AwakeController = "cg2";
            PlayerPrefs.SetString("SystemAwake", "0");
        } 
        PlayerPrefs.Save();
    }

    public void ClosePlane()
    {
        MainPageMgr.instance.BringPageSettingSystem(false);
    }

    /// <summary>
    /// Does the same flip as SetAwake for SystemMusic, then broadcasts the new state as a bool to
    /// listeners of "SetSystemMusic". Color and position are not changed here; they follow the
    /// stored value the next time BrushSystemSetting runs.
    /// </summary>
    public void SetMusic()
    {
        string systemmusic = PlayerPrefs.GetString("SystemMusic");
        if (systemmusic == "0")
        {
            MainPageMgr.instance.Context.settingSystemContext.MusicLabel = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.MusicController = "button_04";
            PlayerPrefs.SetString("SystemMusic", "1");
            Messenger<bool>.Broadcast("SetSystemMusic",true);
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.MusicLabel = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.MusicController = "cg2";
            PlayerPrefs.SetString("SystemMusic", "0");
            Messenger<bool>.Broadcast("SetSystemMusic", false);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Does the same flip for SystemAudio with no broadcast, so nothing here notifies other code of
    /// the change.
    /// </summary>
    public void SetAudio()
    {
        string systemaudio = PlayerPrefs.GetString("SystemAudio");
        if (systemaudio == "0")
        {
            MainPageMgr.instance.Context.settingSystemContext.AudioLable = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.AudioController = "button_04";
            PlayerPrefs.SetString("SystemAudio", "1");
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.AudioLable = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.AudioController = "cg2";
            PlayerPrefs.SetString("SystemAudio", "0");
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows a confirmation alert; only confirm has a handler, CancelOK, and cancel passes null.
    /// </summary>
    public void CancelSummoner()
    {
        CommonPageMgr.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定注销此用户吗？"),
            CancelOK, "确定", null, "取消");
    }
    /// <summary>
    /// Logs the user out through the login SDK factory.
    /// </summary>
    public void CancelOK()
    {
        LoginSDKFactory.instance.Logout();
    }
}
/// <summary>
/// Settings page that rebuilds the switch display from PlayerPrefs each time it is brought in.
/// </summary>
public class PageSettingSystem : TweenPage
{

    private SettingSystemContext settingSystemContext;

    protected override void  Awake()
    {
        base.Awake();

        // Cached from MainPageMgr in Awake, although BrushSystemSetting reads the context from
        // MainPageMgr again instead of using this field.
        settingSystemContext = MainPageMgr.instance.Context.settingSystemContext;

        
    }

	void Start () {
	
	}

    /// <summary>
    /// Runs before the page is shown, so the switches match the stored values on every opening.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        BrushSystemSetting();

    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
    }

    public override bool OnClickMask()
    {
        return base.OnClickMask();
    }

    /// <summary>
    /// After the base handling, hides the page through MainPageMgr, the same call ClosePlane on the
    /// context makes.
    /// </summary>
    public override void OnClickBack()
    {
        base.OnClickBack();

        MainPageMgr.instance.BringPageSettingSystem(false);
    }

    /// <summary>
    /// For each switch, a missing or empty key is stored as "1", so switches default to on; after
    /// that, "1" shows the on state and any other value shows the off state. Colors are byte
    /// components divided by 255, so (246, 146, 58, 255) becomes about (0.965, 0.573, 0.227, 1).
    /// The on state uses an x offset of -43.4 and the off state 16.5.
    /// </summary>
    private void BrushSystemSetting()
    {
        string systemmusic = PlayerPrefs.GetString("SystemMusic");
        Debuger.Log("SystemMusic");
        if (string.IsNullOrEmpty(systemmusic))
        {
            PlayerPrefs.SetString("SystemMusic", "1");
            systemmusic = PlayerPrefs.GetString("SystemMusic");
        }
        if(systemmusic=="1")
        {
            MainPageMgr.instance.Context.settingSystemContext.MusicColor = new Color(246f/255f,146f/255f,58f/255f,255f/255f);
            MainPageMgr.instance.Context.settingSystemContext.MusicLabel = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.MusicPosition = new Vector3(-43.4f, 0, 0);
            MainPageMgr.instance.Context.settingSystemContext.MusicController = "button_04";
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.MusicColor = new Color(255f/255f,255f/255f,255f/255f,255f/255f);
            MainPageMgr.instance.Context.settingSystemContext.MusicLabel = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.MusicPosition = new Vector3(16.5f, 0, 0);
            MainPageMgr.instance.Context.settingSystemContext.MusicController = "cg2";
        }

        // The awake switch sets only its label and controller, matching the fields its context
        // has.
        string systemawake = PlayerPrefs.GetString("SystemAwake");
        Debuger.Log("SystemAwake");
        if (string.IsNullOrEmpty(systemawake))
        {
            PlayerPrefs.SetString("SystemAwake", "1");
            systemawake = PlayerPrefs.GetString("SystemAwake");
        }
        if (systemawake == "1")
        {
            MainPageMgr.instance.Context.settingSystemContext.AwakeLable = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.AwakeController = "button_04";
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.AwakeLable = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.AwakeController = "cg2";
        }

        // Audio uses the same default-to-"1" rule and the same color, offset and controller values
        // as music.
        string systemaudio = PlayerPrefs.GetString("SystemAudio");
        Debuger.Log("SystemAudio");
        if (string.IsNullOrEmpty(systemaudio))
        {
            PlayerPrefs.SetString("SystemAudio", "1");
            systemaudio = PlayerPrefs.GetString("SystemAudio");
        }
        if (systemaudio == "1")
        {
            MainPageMgr.instance.Context.settingSystemContext.AudioColor = new Color(246f / 255f, 146f / 255f, 58f / 255f, 255f / 255f);
            MainPageMgr.instance.Context.settingSystemContext.AudioLable = DataSingleton<LocalizationMgr>.instance.GetValue("开");
            MainPageMgr.instance.Context.settingSystemContext.AudioPosition = new Vector3(-43.4f, 0, 0);
            MainPageMgr.instance.Context.settingSystemContext.AudioController = "button_04";
        }
        else
        {
            MainPageMgr.instance.Context.settingSystemContext.AudioColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
            MainPageMgr.instance.Context.settingSystemContext.AudioLable = DataSingleton<LocalizationMgr>.instance.GetValue("关");
            MainPageMgr.instance.Context.settingSystemContext.AudioPosition = new Vector3(16.5f, 0, 0);
            MainPageMgr.instance.Context.settingSystemContext.AudioController = "cg2";
        }
    }

    
}
