/*
 * Bindable figures for one side of the field, used as the left and right members of the page
 * context: an IsIn flag, a float Progress and three counts kept as strings. Holds no logic; other
 * code sets these values.
 */
using System;
using EZData;

public class WorldFightFieldItem : Context
{
	private readonly Property<bool> _privateIsInProperty = new Property<bool>();

	private readonly Property<float> _privateProgressProperty = new Property<float>();

	private readonly Property<string> _privateIntergralNumProperty = new Property<string>();

	private readonly Property<string> _privateHoldNumProperty = new Property<string>();

	private readonly Property<string> _privatePeopleNumProperty = new Property<string>();

	public Property<bool> IsInProperty
	{
		get
		{
			return this._privateIsInProperty;
		}
	}

	public bool IsIn
	{
		get
		{
			return this.IsInProperty.GetValue();
		}
		set
		{
			this.IsInProperty.SetValue(value);
		}
	}

	public Property<float> ProgressProperty
	{
		get
		{
			return this._privateProgressProperty;
		}
	}

	/// <summary>
	/// The setter stores whatever float it receives unchanged, with no clamping to any range.
	/// </summary>
	public float Progress
	{
		get
		{
			return this.ProgressProperty.GetValue();
		}
		set
		{
			this.ProgressProperty.SetValue(value);
		}
	}

	public Property<string> IntergralNumProperty
	{
		get
		{
			return this._privateIntergralNumProperty;
		}
	}

	/// <summary>
	/// Kept as a string, so callers format the number before assigning it; the name is used as
	/// spelled.
	/// </summary>
	public string IntergralNum
	{
		get
		{
			return this.IntergralNumProperty.GetValue();
		}
		set
		{
			this.IntergralNumProperty.SetValue(value);
		}
	}

	public Property<string> HoldNumProperty
	{
		get
		{
			return this._privateHoldNumProperty;
		}
	}

	public string HoldNum
	{
		get
		{
			return this.HoldNumProperty.GetValue();
		}
		set
		{
			this.HoldNumProperty.SetValue(value);
		}
	}

	public Property<string> PeopleNumProperty
	{
		get
		{
			return this._privatePeopleNumProperty;
		}
	}

	public string PeopleNum
	{
		get
		{
			return this.PeopleNumProperty.GetValue();
		}
		set
		{
			this.PeopleNumProperty.SetValue(value);
		}
	}
}
