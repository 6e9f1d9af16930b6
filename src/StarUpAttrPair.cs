/*
 * Represents one row of the star-up attribute comparison: a localized attribute name, the old and
 * new values as strings already formatted by PageStarUpSuccess, and a ShowLight flag that the page
 * sets on even rows to alternate them. Each value is kept in an EZData Property behind a plain
 * getter and setter.
 */
using EZData;

public class StarUpAttrPair : Context
{
	private readonly Property<bool> _privateShowLightProperty = new Property<bool>();

	public Property<bool> ShowLightProperty
	{
		get
		{
			return _privateShowLightProperty;
		}
	}

	public bool ShowLight
	{
		get
		{
			return ShowLightProperty.GetValue();
		}
		set
		{
			ShowLightProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateAttrNameProperty = new Property<string>();

	public Property<string> AttrNameProperty
	{
		get
		{
			return _privateAttrNameProperty;
		}
	}

	public string AttrName
	{
		get
		{
			return AttrNameProperty.GetValue();
		}
		set
		{
			AttrNameProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateOldValProperty = new Property<string>();

	public Property<string> OldValProperty
	{
		get
		{
			return _privateOldValProperty;
		}
	}

	/// <summary>
	/// Stored as text such as "105"; the page turns the summed number into a string before setting
	/// it.
	/// </summary>
	public string OldVal
	{
		get
		{
			return OldValProperty.GetValue();
		}
		set
		{
			OldValProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateNewValProperty = new Property<string>();

	public Property<string> NewValProperty
	{
		get
		{
			return _privateNewValProperty;
		}
	}

	public string NewVal
	{
		get
		{
			return NewValProperty.GetValue();
		}
		set
		{
			NewValProperty.SetValue(value);
		}
	}
}
