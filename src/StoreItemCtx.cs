/// <summary>
/// Holds the display state of one store entry as observable values that the store page can read,
/// set and bind to. Each value lives in a readonly EZData.Property, and a plain C# property
/// forwards to its GetValue/SetValue, so both paths read and write the same storage. Two
/// EZData.Collection lists hold equipment attribute entries. ClickBuy hands the whole object to the
/// store page on the main page manager, and that page decides what buying means.
/// </summary>
public class StoreItemCtx : BaseItemContext
{
    /// <summary>
    /// Plain fields with no Property wrapper, so changing them goes through no SetValue call and
    /// nothing in this class copies them into NameTex or PriceTex.
    /// </summary>
    public int id;
    public int price;

    /// <summary>
    /// Readonly, so the Property object stays the same one for the life of the item; anything that
    /// took the object from NameTexProperty keeps seeing every later value set through NameTex.
    /// </summary>
    private readonly EZData.Property<string> _privateNameTexProperty = new EZData.Property<string>();
    public EZData.Property<string> NameTexProperty
    {
        get { return _privateNameTexProperty; }
    }

    /// <summary>
    /// Getter and setter only forward to the backing Property; this class does no validation or
    /// formatting on the string.
    /// </summary>
    public string NameTex
    {
        get { return NameTexProperty.GetValue(); }
        set { NameTexProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePriceTexProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTexProperty
    {
        get { return _privatePriceTexProperty; }
    }

    /// <summary>
    /// A string kept apart from the integer price field; nothing here derives one from the other,
    /// so whoever fills the item must set both.
    /// </summary>
    public string PriceTex
    {
        get { return PriceTexProperty.GetValue(); }
        set { PriceTexProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsEquipOrPropProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsEquipOrPropProperty
    {
        get { return _privateIsEquipOrPropProperty; }
    }

    public bool IsEquipOrProp
    {
        get { return IsEquipOrPropProperty.GetValue(); }
        set { IsEquipOrPropProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateShowHaveProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ShowHaveProperty
    {
        get { return _privateShowHaveProperty; }
    }

    public bool ShowHave
    {
        get { return ShowHaveProperty.GetValue(); }
        set { ShowHaveProperty.SetValue(value); }
    }

    /// <summary>
    /// IsDiscount and DiscountIcon are set independently; this class does not clear the icon when
    /// the flag is false.
    /// </summary>
    private readonly EZData.Property<bool> mIsDiscountProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsDiscountProperty
    {
        get { return mIsDiscountProperty; }
    }
    public bool IsDiscount
    {
        get { return IsDiscountProperty.GetValue(); }
        set { IsDiscountProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> mDiscountIconProperty = new EZData.Property<string>();
    public EZData.Property<string> DiscountIconProperty
    {
        get { return mDiscountIconProperty; }
    }
    public string DiscountIcon
    {
        get { return DiscountIconProperty.GetValue(); }
        set { DiscountIconProperty.SetValue(value); }
    }

    /// <summary>
    /// An integer with no range check here; PriceTypeIcon is a separate string that this class
    /// never updates when PriceType changes.
    /// </summary>
    private readonly EZData.Property<int> mPriceTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> PriceTypeProperty
    {
        get { return mPriceTypeProperty; }
    }
    public int PriceType
    {
        get { return PriceTypeProperty.GetValue(); }
        set { PriceTypeProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> mPriceTypeIconProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTypeIconProperty
    {
        get { return mPriceTypeIconProperty; }
    }
    public string PriceTypeIcon
    {
        get { return PriceTypeIconProperty.GetValue(); }
        set { PriceTypeIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsEnoughProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsEnoughProperty
    {
        get { return _privateIsEnoughProperty; }
    }

    public bool IsEnough
    {
        get { return IsEnoughProperty.GetValue(); }
        set { IsEnoughProperty.SetValue(value); }
    }

    /// <summary>
    /// Integer state with no checks or transitions in this class; any value set is stored as given.
    /// </summary>
    private readonly EZData.Property<int> mStoreItemStateProperty = new EZData.Property<int>();
    public EZData.Property<int> StoreItemStateProperty
    {
        get { return mStoreItemStateProperty; }
    }

    public int StoreItemState
    {
        get { return StoreItemStateProperty.GetValue(); }
        set { StoreItemStateProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> mOpenVipLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenVipLevelProperty
    {
        get { return mOpenVipLevelProperty; }
    }

    public string OpenVipLevel
    {
        get { return OpenVipLevelProperty.GetValue(); }
        set { OpenVipLevelProperty.SetValue(value); }
    }

    /// <summary>
    /// Only the reference is readonly: entries are added or removed through the collection itself,
    /// never by swapping the list. Both collections are built with the same false constructor
    /// argument.
    /// </summary>
    private readonly EZData.Collection<EquipAttriCtx> _privateAttrValues = new EZData.Collection<EquipAttriCtx>(false);

    public EZData.Collection<EquipAttriCtx> AttrValues
    {
        get { return _privateAttrValues; }
    }

    /// <summary>
    /// A second list of the same entry type, filled and read apart from AttrValues; nothing here
    /// copies entries between them.
    /// </summary>
    private readonly EZData.Collection<EquipAttriCtx> _privateRateAttriCollection = new EZData.Collection<EquipAttriCtx>(false);
    public EZData.Collection<EquipAttriCtx> RateAttriCollection
    {
        get { return _privateRateAttriCollection; }
    }


    /// <summary>
    /// Holds a string, while ShowHave is a separate bool; setting one does not change the other.
    /// </summary>
    private readonly EZData.Property<string> _privateNowHaveProperty = new EZData.Property<string>();
    public EZData.Property<string> NowHaveProperty
    {
        get { return _privateNowHaveProperty; }
    }

    public string NowHave
    {
        get { return NowHaveProperty.GetValue(); }
        set { NowHaveProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsDivisionProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsDivisionProperty
    {
        get { return _privateIsDivisionProperty; }
    }

    public bool IsDivision
    {
        get { return IsDivisionProperty.GetValue(); }
        set { IsDivisionProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateHaveProgressProperty = new EZData.Property<bool>();
    public EZData.Property<bool> HaveProgressProperty
    {
        get{ return _privateHaveProgressProperty;}
    }

    public bool HaveProgress
    {
        get { return HaveProgressProperty.GetValue(); }
        set { HaveProgressProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateStoneTexProperty = new EZData.Property<string>();
    public EZData.Property<string> StoneTexProperty
    {
        get { return _privateStoneTexProperty; }
    }

    public string StoneTex
    {
        get { return StoneTexProperty.GetValue(); }
        set { StoneTexProperty.SetValue(value); }
    }

    /// <summary>
    /// A float stored as given, with no clamping in this class; HaveProgress and StoneTex are
    /// separate values that are not set from it.
    /// </summary>
    private readonly EZData.Property<float> _privateStoneProgressValProperty = new EZData.Property<float>();
    public EZData.Property<float> StoneProgressValProperty
    {
        get { return _privateStoneProgressValProperty; }
    }

    public float StoneProgressVal
    {
        get { return StoneProgressValProperty.GetValue(); }
        set { StoneProgressValProperty.SetValue(value); }
    }

    /// <summary>
    /// Only a stored flag; ClickBuy below does not read it, so calling ClickBuy still runs when
    /// ShowBuy is false.
    /// </summary>
    private readonly EZData.Property<bool> _privateShowBuyProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ShowBuyProperty
    {
        get { return _privateShowBuyProperty; }
    }

    public bool ShowBuy
    {
        get { return ShowBuyProperty.GetValue(); }
        set { ShowBuyProperty.SetValue(value); }
    }

    /// <summary>
    /// Virtual so a subclass can replace the purchase path. Passes this object itself, so the store
    /// page reads id, price and the other current values at the moment of the call.
    /// </summary>
    public virtual void ClickBuy()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStore.ClickBuy(this);
    }
}
