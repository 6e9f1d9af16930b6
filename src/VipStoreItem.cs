/*
 * Turns one VIP mall gift entry into bindable UI data and handles the player's taps on it. The
 * entry's display values (name and count, prices, states, icon, hero art, reach flag) each sit in
 * a Property so that bound views and code share one value. The plain fields Ids, ItemId and Number
 * hold the entry's identity and amount. A tap on Get checks States and the VIP level. It then
 * builds a StoreItemCtx from the entry and the player's holdings and opens the store item page.
 */
using EZData;

/// <summary>
/// VIP商城礼包Ctx
/// </summary>

public class VipStoreItem : Context
{
    /// <summary>
    /// This must hold integer text, because OnClickGet reads it with int.Parse to set the
    /// StoreItemCtx id.
    /// </summary>
    public string Ids = string.Empty;
    /// <summary>
    /// This one value feeds the press tips, the item-type branches in OnClickGet and the get-info
    /// jump.
    /// </summary>
    public string ItemId = string.Empty;
    /// <summary>
    /// Each bindable value follows the same pattern: a readonly Property object plus a plain
    /// wrapper that reads and writes through it, so setting the wrapper changes what holders of the
    /// Property see.
    /// </summary>
    private readonly Property<string> _privateNameAndNumberProperty = new Property<string>();
    public Property<string> NameAndNumberProperty
    {
        get { return _privateNameAndNumberProperty; }
    }

    public string NameAndNumber
    {
        get
        {
            return NameAndNumberProperty.GetValue();
        }
        set
        {
            NameAndNumberProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateBasePriceProperty = new Property<string>();
    public Property<string> BasePriceProperty
    {
        get { return _privateBasePriceProperty; }
    }

    public string BasePrice
    {
        get
        {
            return BasePriceProperty.GetValue();
        }
        set
        {
            BasePriceProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateCurrentPriceProperty = new Property<string>();
    public Property<string> CurrentPriceProperty
    {
        get { return _privateCurrentPriceProperty; }
    }

    /// <summary>
    /// OnClickGet parses this as an integer price and also passes the raw text on as PriceTex.
    /// </summary>
    public string CurrentPrice
    {
        get
        {
            return CurrentPriceProperty.GetValue();
        }
        set
        {
            CurrentPriceProperty.SetValue(value);
        }
    }
    private readonly Property<int> _privateStatesProperty = new Property<int>();
    /// <summary>
    /// This is passed to the store page as the Amount string.
    /// </summary>
    public int Number = 0;
    public Property<int> StatesProperty
    {
        get { return _privateStatesProperty; }
    }

    /// <summary>
    /// This value picks the OnClickGet branch: 0 tries to buy, 2 shows a timing tip, and any other
    /// value does nothing.
    /// </summary>
    public int States
    {
        get
        {
            return StatesProperty.GetValue();
        }
        set
        {
            StatesProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsReachProperty = new Property<bool>();
    public Property<bool> IsReachProperty
    {
        get { return _privateIsReachProperty; }
    }

    public bool IsReach
    {
        get
        {
            return IsReachProperty.GetValue();
        }
        set
        {
            IsReachProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get { return _privateIconProperty; }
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
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get { return _privateHeroBgProperty; }
    }

    public string HeroBg
    {
        get
        {
            return HeroBgProperty.GetValue();
        }
        set
        {
            HeroBgProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty
    {
        get { return _privateHeroBoxProperty; }
    }

    public string HeroBox
    {
        get
        {
            return HeroBoxProperty.GetValue();
        }
        set
        {
            HeroBoxProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsHeroProperty = new Property<bool>();
    public Property<bool> IsHeroProperty
    {
        get { return _privateIsHeroProperty; }
    }

    public bool IsHero
    {
        get
        {
            return IsHeroProperty.GetValue();
        }
        set
        {
            IsHeroProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Press down shows the tip for ItemId, and release hides it again.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, ItemId);
    }

    /// <summary>
    /// 点击Get
    /// </summary>
    public void OnClickGet()
    {
        if (States == 0)
        {
            // At VIP level 0 no purchase is set up; a two-button alert offers OnClickRecharge as
            // its confirm action.
            if (DataSingleton<VipMgr>.instance.VipLevel() == 0)
            {
                MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(
                    DataSingleton<LocalizationMgr>.instance.GetValue("提示"),
                    DataSingleton<LocalizationMgr>.instance.GetValue("VIP1即可购买，是否前往充值？"),
                    OnClickRecharge
                    );
            }
            else
            {
                // This and the diamond balance must both parse, or int.Parse throws. With price
                // 300 and balance 250, IsEnough becomes false.
                int price = int.Parse(CurrentPrice);
                int nowHasMoney = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam));
                StoreItemCtx storeItemCtx = new StoreItemCtx();
                storeItemCtx.CID = ItemId;
                // "0" stays for every type other than Prop and Money, including Equip, which fills
                // its attribute lists instead.
                storeItemCtx.NowHave = "0";
                if (Tools.GetDataIdType(ItemId) == DataIdType.Prop)
                {
                    storeItemCtx.NowHave = $"{DataSingleton<UserMgr>.instance.GetItemCtn(ItemId)}";
                }
                else if (Tools.GetDataIdType(ItemId) == DataIdType.Equip)
                {
                    var value = DataSingleton<EquipMgr>.instance.GetValuesById(ItemId);
                    // The attribute collections already in storeItemCtx are filled by this call.
                    DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(ItemId, value, storeItemCtx.AttrValues, storeItemCtx.RateAttriCollection );
                }
                else if (Tools.GetDataIdType(ItemId) == DataIdType.Money)
                {
                    // The user field name comes from the resource row for ItemId, and then the
                    // player's value for that field is read.
                    storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(ItemId, ResourcesKey.userField + ""));
                }
                storeItemCtx.IsEquipOrProp = Tools.GetDataIdType(ItemId) == DataIdType.Equip;
                storeItemCtx.id = int.Parse(Ids);
                storeItemCtx.Amount = Number.ToString();
                // The price icon comes from the resource row keyed "2".
                storeItemCtx.PriceTypeIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("2", ResourcesKey.icon);
                storeItemCtx.PriceTex = CurrentPrice;
                storeItemCtx.IsEnough = nowHasMoney >= price;
                // StoreType.VIPMall tells the page that the request came from the VIP mall.
                MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(true, storeItemCtx, StoreType.VIPMall);
            }
        }
        else if (States == 2)
        {
            // A localized text tip is the only response here, and no page opens.
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("时间未到，无法购买！"));
        }
    }

    /// <summary>
    /// 跳转
    /// </summary>
    public void OnClickRecharge()
    {
        // Opens the page named "PageIAP" through ModuleGuide.
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
    // 商品物品获取
    public void OnClickItem()
    {
        // The second argument is passed as an empty string.
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(ItemId, "");
    }
}
