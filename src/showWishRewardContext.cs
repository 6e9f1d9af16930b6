/*
 * Holds a reward list and two string values, a stone icon and a stone number, as EZData objects
 * that a bound view can read. The plain string accessors read and write through those property
 * objects, so both routes see the same value.
 */
using UnityEngine;

public class showWishRewardContext : EZData.Context
{
	public showWishRewardContext()
	{
	}


	/// <summary>
	/// The field is readonly and the getter returns this same instance, so callers change its
	/// contents rather than replace it.
	/// </summary>
	private readonly EZData.Collection< wishRewardInfor > _privateRewardList = new EZData.Collection< wishRewardInfor > ( false );
	public EZData.Collection< wishRewardInfor > RewardList
	{
		get
		{
			return this._privateRewardList;
		}
	}

	private readonly EZData.Property< string > _privateStoneIconProperty = new EZData.Property< string >();
	public EZData.Property< string > StoneIconProperty
	{
		get
		{
			return this._privateStoneIconProperty;
		}
	}

	/// <summary>
	/// Reads and writes go through StoneIconProperty, so a value set here is what that property
	/// object holds.
	/// </summary>
	public string StoneIcon
	{
		get
		{
			return this.StoneIconProperty.GetValue();
		}

		set
		{
			this.StoneIconProperty.SetValue( value );
		}
	}

	private readonly EZData.Property< string > _privateStoneNumberProperty = new EZData.Property< string >();
	public EZData.Property< string > StoneNumberProperty
	{
		get
		{
			return this._privateStoneNumberProperty;
		}
	}

	/// <summary>
	/// Same pattern as StoneIcon, and the number is kept as a string, not a numeric type.
	/// </summary>
	public string StoneNumber
	{
		get
		{
			return this.StoneNumberProperty.GetValue();
		}

		set
		{
			this.StoneNumberProperty.SetValue( value );
		}
	}


}
