/*
 * Binding contexts for the thirty-day sign-in page. The page context holds the day list and the
 * total-days label, and each day item carries the fields the page fills in. Clicks on either
 * context forward to the page registered on MainPageMgr's context, so they rely on Page30DaySignIn
 * having run its Awake.
 */
using EZData;
public class Page30DaySignInContext
{
    /// <summary>
    /// The page copies its built list in and selects entries by index, using -1 for no selection.
    /// </summary>
    private readonly EZData.Collection<Day30SignInItem> _privateSignInItems = new EZData.Collection<Day30SignInItem>(false);
    private readonly EZData.Property<string> _privateTotalSignInDayProperty = new EZData.Property<string>();
    public EZData.Collection<Day30SignInItem> SignInItems
    {
        get
        {
            return this._privateSignInItems;
        }
    }
    public EZData.Property<string> TotalSignInDayProperty
    {
        get
        {
            return this._privateTotalSignInDayProperty;
        }
    }
    public string TotalSignInDay
    {
        get
        {
            return this.TotalSignInDayProperty.GetValue();
        }
        set
        {
            this.TotalSignInDayProperty.SetValue(value);
        }
    }
    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.page30DaySignIn.OnClickBack();
    }
}
/// <summary>
/// One day of the sign-in list. State uses the page's codes: 1 signed, 2 claimable, 4 offered as a
/// paid make-up, and 3 otherwise.
/// </summary>
public class Day30SignInItem : BaseItemContext
{
    private readonly EZData.Property<bool> _privateHaveVipProperty = new EZData.Property<bool>();
    /// <summary>
    /// Label text such as V3, built from the doubling VIP level; HaveVip is false when that level
    /// is 0.
    /// </summary>
    private readonly EZData.Property<string> _privateDoubleVipProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSignInDayProperty = new EZData.Property<string>();
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    public EZData.Property<bool> HaveVipProperty
    {
        get
        {
            return this._privateHaveVipProperty;
        }
    }
    public bool HaveVip
    {
        get
        {
            return this.HaveVipProperty.GetValue();
        }
        set
        {
            this.HaveVipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DoubleVipProperty
    {
        get
        {
            return this._privateDoubleVipProperty;
        }
    }
    public string DoubleVip
    {
        get
        {
            return this.DoubleVipProperty.GetValue();
        }
        set
        {
            this.DoubleVipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SignInDayProperty
    {
        get
        {
            return this._privateSignInDayProperty;
        }
    }
    public string SignInDay
    {
        get
        {
            return this.SignInDayProperty.GetValue();
        }
        set
        {
            this.SignInDayProperty.SetValue(value);
        }
    }
    public EZData.Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }
    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }
        set
        {
            this.StateProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Ignores clicks while CanClick is false; otherwise the page uses State to decide what the
    /// click does.
    /// </summary>
    public override void OnClickItem()
    {
        if (!this.CanClick)
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.page30DaySignIn.OnClickItem(this);
    }
    /// <summary>
    /// Copies the base fields, then the four day fields. The cast throws InvalidCastException when
    /// source is not a Day30SignInItem.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        base.Copy(source);
        Day30SignInItem day30SignInItem = (Day30SignInItem)source;
        this.State = day30SignInItem.State;
        this.HaveVip = day30SignInItem.HaveVip;
        this.DoubleVip = day30SignInItem.DoubleVip;
        this.SignInDay = day30SignInItem.SignInDay;
    }
}
