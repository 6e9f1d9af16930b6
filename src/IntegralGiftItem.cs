/*
 * Defines two bindable item contexts for the integral gift page, one holding an index, name and
 * title per entry, and one extending BaseItemContext with a day label and an id that Copy carries
 * over.
 */
using EZData;
using LitJson;
using UnityEngine;

public class IntegralGiftGetItem : Context
{
	public int index;

	private readonly Property<string> _privateNameProperty = new Property<string>();

	private readonly Property<string> _privateTitleProperty = new Property<string>();

	public Property<string> NameProperty => _privateNameProperty;

	public string Name
	{
		get
		{
			return NameProperty.GetValue();
		}
		set
		{
			NameProperty.SetValue(value);
		}
	}

	public Property<string> TitleProperty => _privateTitleProperty;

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
}
public class IntegralGiftItem : BaseItemContext
{
	private readonly Property<string> _privateDayProperty = new Property<string>();

	public string id;

	public Property<string> DayProperty => _privateDayProperty;

	public string Day
	{
		get
		{
			return DayProperty.GetValue();
		}
		set
		{
			DayProperty.SetValue(value);
		}
	}

	public override void Copy(BaseUnitContext source)
	{
		// The cast throws InvalidCastException when source is not an IntegralGiftItem; Day and id
		// are copied before base.Copy handles the inherited fields.
		IntegralGiftItem integralGiftItem = (IntegralGiftItem)source;
		Day = integralGiftItem.Day;
		id = integralGiftItem.id;
		base.Copy(source);
	}
}
