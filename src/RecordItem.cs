/*
 * One row of the auction record list: six bindable display strings plus a plain timeSpan value,
 * with Copy refreshing a row from another RecordItem.
 */
using EZData;

public class RecordItem : BaseUnitContext
{
	/// <summary>
	/// Each display string sits in a readonly Property&lt;string&gt;, read and written through
	/// GetValue/SetValue by the matching accessor.
	/// </summary>
	private readonly Property<string> _privateTimeProperty = new Property<string>();

	private readonly Property<string> _privateProductNameProperty = new Property<string>();

	private readonly Property<string> _privateCostProperty = new Property<string>();

	private readonly Property<string> _privateTypeProperty = new Property<string>();

	private readonly Property<string> _privateBackgroundProperty = new Property<string>();

	private readonly Property<string> _privateUserNameProperty = new Property<string>();

	/// <summary>
	/// A plain field rather than a Property, and Copy does not assign it.
	/// </summary>
	public long timeSpan;

	public Property<string> TimeProperty => _privateTimeProperty;

	public string Time
	{
		get
		{
			return TimeProperty.GetValue();
		}
		set
		{
			TimeProperty.SetValue(value);
		}
	}

	public Property<string> ProductNameProperty => _privateProductNameProperty;

	public string ProductName
	{
		get
		{
			return ProductNameProperty.GetValue();
		}
		set
		{
			ProductNameProperty.SetValue(value);
		}
	}

	public Property<string> CostProperty => _privateCostProperty;

	public string Cost
	{
		get
		{
			return CostProperty.GetValue();
		}
		set
		{
			CostProperty.SetValue(value);
		}
	}

	public Property<string> TypeProperty => _privateTypeProperty;

	public string Type
	{
		get
		{
			return TypeProperty.GetValue();
		}
		set
		{
			TypeProperty.SetValue(value);
		}
	}

	public Property<string> BackgroundProperty => _privateBackgroundProperty;

	public string Background
	{
		get
		{
			return BackgroundProperty.GetValue();
		}
		set
		{
			BackgroundProperty.SetValue(value);
		}
	}

	public Property<string> UserNameProperty => _privateUserNameProperty;

	public string UserName
	{
		get
		{
			return UserNameProperty.GetValue();
		}
		set
		{
			UserNameProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Carries over the six display strings, then calls base.Copy; the cast throws
	/// InvalidCastException if source is not a RecordItem.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		RecordItem recordItem = (RecordItem)source;
		Time = recordItem.Time;
		ProductName = recordItem.ProductName;
		Cost = recordItem.Cost;
		Type = recordItem.Type;
		Background = recordItem.Background;
		UserName = recordItem.UserName;
		base.Copy(source);
	}
}
