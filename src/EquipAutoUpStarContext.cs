/*
 * Holds the state of the automatic star-raising panel. Its text, flags and counts live in EZData
 * Property objects, the item being raised is MainItem, and a material list is kept in Items. Each
 * plain property reads and writes its Property object, so a value set through either path is the
 * same value. The stepper handlers keep Amount between a floor worked out from MainItem.StarLv and
 * a cap of 5. AutoBuy just flips a flag, and the send handler hands off to the blacksmith page
 * reached through the MainPageMgr singleton.
 */
using EZData;

public class EquipAutoUpStarContext : Context {
    /// <summary>
    /// Backing store for IsEmpty. Every value below follows the same pattern: a readonly Property
    /// object, an accessor that exposes it, and a plain property that calls GetValue and SetValue
    /// on it.
    /// </summary>
    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

    public Property<bool> IsEmptyProperty {
        get { return _privateIsEmptyProperty; }
    }

    public bool IsEmpty {
        get { return IsEmptyProperty.GetValue(); }
        set { IsEmptyProperty.SetValue(value); }
    }

    /// <summary>
    /// Within this class only the constructor assigns it, so one BlacksmithItem instance lasts for
    /// the context's lifetime. OnClickReduce reads its StarLv.
    /// </summary>
    public BlacksmithItem MainItem { get; private set; }

    /// <summary>
    /// The field is readonly, so the list object is never replaced; callers change its contents
    /// through Items.
    /// </summary>
    private readonly Collection<BaseItemContext> _privateItems = new Collection<BaseItemContext>(false);

    public Collection<BaseItemContext> Items {
        get { return _privateItems; }
    }

    private readonly Property<string> _privateUpStarTipProperty = new Property<string>();

    public Property<string> UpStarTipProperty {
        get { return _privateUpStarTipProperty; }
    }

    public string UpStarTip {
        get { return UpStarTipProperty.GetValue(); }
        set { UpStarTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateDownStarTipProperty = new Property<string>();

    public Property<string> DownStarTipProperty {
        get { return _privateDownStarTipProperty; }
    }

    public string DownStarTip {
        get { return DownStarTipProperty.GetValue(); }
        set { DownStarTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateBeforeAttr1Property = new Property<string>();

    public Property<string> BeforeAttr1Property {
        get { return _privateBeforeAttr1Property; }
    }

    public string BeforeAttr1 {
        get { return BeforeAttr1Property.GetValue(); }
        set { BeforeAttr1Property.SetValue(value); }
    }

    private readonly Property<string> _privateBeforeAttr2Property = new Property<string>();

    public Property<string> BeforeAttr2Property {
        get { return _privateBeforeAttr2Property; }
    }

    public string BeforeAttr2 {
        get { return BeforeAttr2Property.GetValue(); }
        set { BeforeAttr2Property.SetValue(value); }
    }

    private readonly Property<string> _privateAfterAttr1Property = new Property<string>();

    public Property<string> AfterAttr1Property {
        get { return _privateAfterAttr1Property; }
    }

    public string AfterAttr1 {
        get { return AfterAttr1Property.GetValue(); }
        set { AfterAttr1Property.SetValue(value); }
    }

    private readonly Property<string> _privateAfterAttr2Property = new Property<string>();

    public Property<string> AfterAttr2Property {
        get { return _privateAfterAttr2Property; }
    }

    public string AfterAttr2 {
        get { return AfterAttr2Property.GetValue(); }
        set { AfterAttr2Property.SetValue(value); }
    }

    private readonly Property<string> _privateEmptyTipProperty = new Property<string>();

    public Property<string> EmptyTipProperty {
        get { return _privateEmptyTipProperty; }
    }

    public string EmptyTip {
        get { return EmptyTipProperty.GetValue(); }
        set { EmptyTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateUpStarEffectProperty = new Property<string>();

    public Property<string> UpStarEffectProperty {
        get { return _privateUpStarEffectProperty; }
    }

    public string UpStarEffect {
        get { return UpStarEffectProperty.GetValue(); }
        set { UpStarEffectProperty.SetValue(value); }
    }


    /// <summary>
    /// OnClickAdd and OnClickReduce step this value, but the setter applies no bounds, so values
    /// outside their range can still be assigned directly.
    /// </summary>
    private readonly Property<int> _privateAmountProperty = new Property<int>();

    public Property<int> AmountProperty {
        get { return _privateAmountProperty; }
    }

    public int Amount {
        get { return AmountProperty.GetValue(); }
        set { AmountProperty.SetValue(value); }
    }

    private readonly Property<string> _privateAutoUpTextProperty = new Property<string>();

    public Property<string> AutoUpTextProperty {
        get { return _privateAutoUpTextProperty; }
    }

    public string AutoUpText {
        get { return AutoUpTextProperty.GetValue(); }
        set { AutoUpTextProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsAutoBuyProperty = new Property<bool>();

    public Property<bool> IsAutoBuyProperty {
        get { return _privateIsAutoBuyProperty; }
    }

    public bool IsAutoBuy {
        get { return IsAutoBuyProperty.GetValue(); }
        set { IsAutoBuyProperty.SetValue(value); }
    }


    private readonly Property<bool> _privateAutoUpstarProperty = new Property<bool>();

    public Property<bool> AutoUpstarProperty {
        get { return _privateAutoUpstarProperty; }
    }

    public bool AutoUpstar {
        get { return AutoUpstarProperty.GetValue(); }
        set { AutoUpstarProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateBgMaskProperty = new Property<bool>();

    public Property<bool> BgMaskProperty {
        get { return _privateBgMaskProperty; }
    }

    public bool BgMask {
        get { return BgMaskProperty.GetValue(); }
        set { BgMaskProperty.SetValue(value); }
    }

    /// <summary>
    /// Creates MainItem up front so OnClickReduce can read StarLv without a null check.
    /// </summary>
    public EquipAutoUpStarContext() {
        MainItem = new BlacksmithItem();
    }

    /// <summary>
    /// Does no work here; the blacksmith page reached through the MainPageMgr singleton performs
    /// the send.
    /// </summary>
    public void OnClickSendAutoUpStar() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnSendAutoUpStar();
    }

    /// <summary>
    /// Each click flips IsAutoBuy, so two clicks restore the starting value.
    /// </summary>
    public void OnClickAutoBuy() {
        IsAutoBuy = !IsAutoBuy;
    }

    /// <summary>
    /// Raises Amount by one only while it is below 5: 4 becomes 5 and 5 stays 5, so this handler
    /// never passes the cap.
    /// </summary>
    public void OnClickAdd() {
        if (Amount < 5) {
            this.Amount += 1;
        }
    }

    /// <summary>
    /// Lowers Amount only while it exceeds StarLv * 10 / 2 + 1, worked out in float, which equals
    /// StarLv * 5 + 1. With StarLv 0 the floor is 1, so Amount 3 goes to 2, then 1, and stops
    /// there.
    /// </summary>
    public void OnClickReduce() {
        if (Amount > MainItem.StarLv * 10f / 2f + 1f) {
            this.Amount -= 1;
        }
    }
}
