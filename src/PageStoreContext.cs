/*
 * Holds the bindable state of a store page: the item list, a title, a timer tip, ticket and
 * refresh-price displays, the remaining refreshes, money, and a division value. Each value sits in
 * an EZData Property with a plain getter and setter on top. The methods at the end are UI
 * callbacks. ClickRefresh is forwarded to the store page registered on MainPageMgr, and the press
 * handlers show the shared tip while an icon is held and hide it on release.
 */
using EZData;

public class PageStoreContext : Context
{
	/// <summary>
	/// Item contexts bound to the store's list; the reference is readonly, so bindings always point
	/// at this one collection.
	/// </summary>
	private readonly Collection<StoreItemCtx> mStoreItemCollection = new Collection<StoreItemCtx>(false);
    
	public Collection<StoreItemCtx> StoreItemCollection
	{
		get
		{
			return mStoreItemCollection;
		}
	}

	/// <summary>
	/// Each Property field is readonly, so a view bound to the exposed Property keeps the same
	/// object while only its value changes.
	/// </summary>
	private readonly Property<string> _privateTitleProperty = new Property<string>();

	public Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}

	/// <summary>
	/// The plain property reads and writes through TitleProperty; setting it here is how code
	/// updates the bound value.
	/// </summary>
	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsShowTimeTipProperty = new Property<bool>();

	public Property<bool> IsShowTimeTipProperty
	{
		get
		{
			return _privateIsShowTimeTipProperty;
		}
	}

	public bool IsShowTimeTip
	{
		get
		{
			return IsShowTimeTipProperty.GetValue();
		}
		set
		{
			IsShowTimeTipProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateTimeTipProperty = new Property<string>();

	public Property<string> TimeTipProperty
	{
		get
		{
			return _privateTimeTipProperty;
		}
	}

	public string TimeTip
	{
		get
		{
			return TimeTipProperty.GetValue();
		}
		set
		{
			TimeTipProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsShowTicketProperty = new Property<bool>();

	public Property<bool> IsShowTicketProperty
	{
		get
		{
			return _privateIsShowTicketProperty;
		}
	}

	public bool IsShowTicket
	{
		get
		{
			return IsShowTicketProperty.GetValue();
		}
		set
		{
			IsShowTicketProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateTicketIconProperty = new Property<string>();

	public Property<string> TicketIconProperty
	{
		get
		{
			return _privateTicketIconProperty;
		}
	}

	public string TicketIcon
	{
		get
		{
			return TicketIconProperty.GetValue();
		}
		set
		{
			TicketIconProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Stored as an int; any formatting for display is left to the bound view.
	/// </summary>
	private readonly Property<int> _privateTicketAmountProperty = new Property<int>();

	public Property<int> TicketAmountProperty
	{
		get
		{
			return _privateTicketAmountProperty;
		}
	}

	public int TicketAmount
	{
		get
		{
			return TicketAmountProperty.GetValue();
		}
		set
		{
			TicketAmountProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateAddRefreshTimePriceIconProperty = new Property<string>();

	public Property<string> AddRefreshTimePriceIconProperty
	{
		get
		{
			return _privateAddRefreshTimePriceIconProperty;
		}
	}

	public string AddRefreshTimePriceIcon
	{
		get
		{
			return AddRefreshTimePriceIconProperty.GetValue();
		}
		set
		{
			AddRefreshTimePriceIconProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Besides its own binding, this value is converted to a string and used as the tip content by
	/// the add-reward press handlers.
	/// </summary>
	private readonly Property<int> _privateAddRefreshTimePriceTypeProperty = new Property<int>();

	public Property<int> AddRefreshTimePriceTypeProperty
	{
		get
		{
			return _privateAddRefreshTimePriceTypeProperty;
		}
	}

	public int AddRefreshTimePriceType
	{
		get
		{
			return AddRefreshTimePriceTypeProperty.GetValue();
		}
		set
		{
			AddRefreshTimePriceTypeProperty.SetValue(value);
		}
	}

	private readonly Property<int> _privateAddRefreshTimePriceAmountProperty = new Property<int>();

	public Property<int> AddRefreshTimePriceAmountProperty
	{
		get
		{
			return _privateAddRefreshTimePriceAmountProperty;
		}
	}

	public int AddRefreshTimePriceAmount
	{
		get
		{
			return AddRefreshTimePriceAmountProperty.GetValue();
		}
		set
		{
			AddRefreshTimePriceAmountProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Held as an int, separate from RefreshLabel, which carries text.
	/// </summary>
	private readonly Property<int> _privateRemainRefreshTimeProperty = new Property<int>();

	public Property<int> RemainRefreshTimeProperty
	{
		get
		{
			return _privateRemainRefreshTimeProperty;
		}
	}

	public int RemainRefreshTime
	{
		get
		{
			return RemainRefreshTimeProperty.GetValue();
		}
		set
		{
			RemainRefreshTimeProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateRefreshLabelProperty = new Property<string>();

	public Property<string> RefreshLabelProperty
	{
		get
		{
			return _privateRefreshLabelProperty;
		}
	}

	public string RefreshLabel
	{
		get
		{
			return RefreshLabelProperty.GetValue();
		}
		set
		{
			RefreshLabelProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsShowMoneyProperty = new Property<bool>();

	public Property<bool> IsShowMoneyProperty
	{
		get
		{
			return _privateIsShowMoneyProperty;
		}
	}

	public bool IsShowMoney
	{
		get
		{
			return IsShowMoneyProperty.GetValue();
		}
		set
		{
			IsShowMoneyProperty.SetValue(value);
		}
	}

	private readonly Property<int> _privateRemainMoneyProperty = new Property<int>();

	public Property<int> RemainMoneyProperty
	{
		get
		{
			return _privateRemainMoneyProperty;
		}
	}

	public int RemainMoney
	{
		get
		{
			return RemainMoneyProperty.GetValue();
		}
		set
		{
			RemainMoneyProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateIsGodPvpProperty = new Property<bool>();

	public Property<bool> IsGodPvpProperty
	{
		get
		{
			return _privateIsGodPvpProperty;
		}
	}

	public bool IsGodPvp
	{
		get
		{
			return IsGodPvpProperty.GetValue();
		}
		set
		{
			IsGodPvpProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Stored as a string rather than a number.
	/// </summary>
	private readonly Property<string> _privateMaxDivisionProperty = new Property<string>();

	public Property<string> MaxDivisionProperty
	{
		get
		{
			return _privateMaxDivisionProperty;
		}
	}

	public string MaxDivision
	{
		get
		{
			return MaxDivisionProperty.GetValue();
		}
		set
		{
			MaxDivisionProperty.SetValue(value);
		}
	}

    public void ClickRefresh()
    {
        // Forwards to the store page registered on MainPageMgr's context instead of acting on this
        // object.
        MonoSingleton<MainPageMgr>.instance.Context.pageStore.ClickRefresh();
    }

    public void RewardOnPressUp()
    {
        // Releasing hides the shared tip and passes empty content.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void RewardOnPressDown()
    {
        // Pressing shows the tip with this context's TicketIcon as its content.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, TicketIcon, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void AddRewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void AddRewardOnPressDown()
    {
        // Unlike RewardOnPressDown, the content is AddRefreshTimePriceType as a string, read from
        // the store page's context through MainPageMgr rather than from this instance.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, MonoSingleton<MainPageMgr>.instance.Context.pageStore.pageStoreCtx.AddRefreshTimePriceType.ToString(), PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void MRewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void MRewardOnPressDown()
    {
        // Same behavior as AddRewardOnPressDown, for a second press target.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, MonoSingleton<MainPageMgr>.instance.Context.pageStore.pageStoreCtx.AddRefreshTimePriceType.ToString(), PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
