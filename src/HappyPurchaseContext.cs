/// <summary>
/// Bindable state and input handlers for a purchase page that offers two IAP items: id "16" backs
/// the HS members and id "17" backs the JHS members. PageHappyPurchase fills the icons, counts,
/// state flags and the two cid fields. The press handlers show or hide a tip for a reward item, and
/// the click handlers start a purchase for their id. The HS and JHS members mirror each other and
/// differ only in the IAP id and cid they use.
/// </summary>
public class HappyPurchaseContext : EZData.Context {
    private readonly EZData.Property<bool> _privateHSStateProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateJHSStateProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateHSIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateJHSIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHSNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateJHSNumberProperty = new EZData.Property<string>();
    /// <summary>
    /// These are plain fields, not bindable. They hold the reward item id taken from each IAP's
    /// dailyReward value, and only the press-down handlers read them to choose what the tip
    /// describes. Both stay empty until PageHappyPurchase.BindData runs.
    /// </summary>
    public string HScid = string.Empty;
    public string JJScid = string.Empty;
    public EZData.Property<bool> HSStateProperty { get { return _privateHSStateProperty; } }
    public global::System.Boolean HSState { 
            get { return HSStateProperty.GetValue();}
            set { HSStateProperty.SetValue(value); }
        }
    public EZData.Property<bool> JHSStateProperty { get { return _privateJHSStateProperty; } }
    public global::System.Boolean JHSState { 
            get { return JHSStateProperty.GetValue();}
            set { JHSStateProperty.SetValue(value); }
        }
    public EZData.Property<string> HSIconProperty { get { return _privateHSIconProperty; } }
    public global::System.String HSIcon { 
            get { return HSIconProperty.GetValue();}
            set { HSIconProperty.SetValue(value); }
        }
    public EZData.Property<string> JHSIconProperty { get { return _privateJHSIconProperty; } }
    public global::System.String JHSIcon { 
            get { return JHSIconProperty.GetValue();}
            set { JHSIconProperty.SetValue(value); }
        }
    public EZData.Property<string> HSNumberProperty { get { return _privateHSNumberProperty; } }
    public global::System.String HSNumber { 
            get { return HSNumberProperty.GetValue();}
            set { HSNumberProperty.SetValue(value); }
        }
    public EZData.Property<string> JHSNumberProperty { get { return _privateJHSNumberProperty; } }
    public global::System.String JHSNumber { 
            get { return JHSNumberProperty.GetValue();}
            set { JHSNumberProperty.SetValue(value); }
        }

    /// <summary>
    /// Press-up hides the tip for both rewards, so this one handler pairs with both press-down
    /// variants.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// Shows the tip above the pressed widget for the item in HScid; before BindData has run, the
    /// id passed is empty.
    /// </summary>
    public void RewardOnPressDownHS()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, HScid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void RewardOnPressDownJJS()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, JJScid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void OnClickHS()
    {
        // The purchase goes ahead only when IAPMgr reports type "5" for id "16". Any other type
        // makes the click do nothing and shows no message.
        string iapType = DataSingleton<IAPMgr>.instance._GetValueByPropertyName("16", IAPKey.type.ToString());
        if (iapType == "5")
        {
            // An IAP that is already active shows the localized already-bought tip and returns
            // before Purchase, so a repeat tap does not start a second purchase.
            bool isActive = DataSingleton<UserIAPMgr>.instance.IsIAPActive("16");
            if (isActive)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经购买过了"));
                return;
            }
            MonoSingleton<IAPFactory>.instance.Purchase("16");
        }
    }

    public void OnClickJHS()
    {
        string iapType = DataSingleton<IAPMgr>.instance._GetValueByPropertyName("17", IAPKey.type.ToString());
        if (iapType == "5")
        {
            bool isActive = DataSingleton<UserIAPMgr>.instance.IsIAPActive("17");
            if (isActive)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经购买过了"));
                return;
            }
            MonoSingleton<IAPFactory>.instance.Purchase("17");
        }
    }
}
