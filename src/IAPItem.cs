/*
 * Holds the bindable display values for one purchasable item (icon, price, name, two description
 * lines and an optional tag) and passes a buy click on to the IAP page. Each public value property
 * reads and writes through its own EZData property object, so a set goes through SetValue, where
 * bound views can pick it up. The plain id field is not bound, and it is the only value passed on
 * when the item is bought.
 */
using EZData;
using MiniJSON;

public class IAPItem : Context
{
	/// <summary>
	/// Key handed to the IAP page's OnClickBuy. It is a plain field, so changing it notifies no
	/// binding.
	/// </summary>
	public string id;

	private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privatePriceProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateDescript01Property = new EZData.Property<string>();

	/// <summary>
	/// Stored apart from TagText, so an item can keep its tag text while this flag is off.
	/// </summary>
	private readonly EZData.Property<bool> _privateIsShowTagProperty = new EZData.Property<bool>();

	private readonly EZData.Property<string> _privateTagTextProperty = new EZData.Property<string>();

	public EZData.Property<string> IconProperty
	{
		get
		{
			return this._privateIconProperty;
		}
	}

	public string Icon
	{
		get
		{
			return this.IconProperty.GetValue();
		}
		set
		{
			this.IconProperty.SetValue(value);
		}
	}

	public EZData.Property<string> PriceProperty
	{
		get
		{
			return this._privatePriceProperty;
		}
	}

	public string Price
	{
		get
		{
			return this.PriceProperty.GetValue();
		}
		set
		{
			this.PriceProperty.SetValue(value);
		}
	}

	public EZData.Property<string> NameProperty
	{
		get
		{
			return this._privateNameProperty;
		}
	}

	public string Name
	{
		get
		{
			return this.NameProperty.GetValue();
		}
		set
		{
			this.NameProperty.SetValue(value);
		}
	}

	public EZData.Property<string> DescriptProperty
	{
		get
		{
			return this._privateDescriptProperty;
		}
	}

	public string Descript
	{
		get
		{
			return this.DescriptProperty.GetValue();
		}
		set
		{
			this.DescriptProperty.SetValue(value);
		}
	}

	public EZData.Property<string> Descript01Property
	{
		get
		{
			return this._privateDescript01Property;
		}
	}

	public string Descript01
	{
		get
		{
			return this.Descript01Property.GetValue();
		}
		set
		{
			this.Descript01Property.SetValue(value);
		}
	}

	public EZData.Property<bool> IsShowTagProperty
	{
		get
		{
			return this._privateIsShowTagProperty;
		}
	}

	public bool IsShowTag
	{
		get
		{
			return this.IsShowTagProperty.GetValue();
		}
		set
		{
			this.IsShowTagProperty.SetValue(value);
		}
	}

	public EZData.Property<string> TagTextProperty
	{
		get
		{
			return this._privateTagTextProperty;
		}
	}

	public string TagText
	{
		get
		{
			return this.TagTextProperty.GetValue();
		}
		set
		{
			this.TagTextProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Reaches the IAP page through the main page manager's shared context and passes only id, so
	/// none of the displayed values take part in the purchase call.
	/// </summary>
	public void OnClickBuy()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickBuy(this.id);
	}
}
