/*
 * One row of either ranking list, with each value wrapped in a bindable property: a period label,
 * a result text, a winner name, an icon flag and a number string. PageBaccaratRank builds fresh
 * instances from server rows. Copy moves all five values from another instance and then lets the
 * base class copy its own state.
 */
using UnityEngine;
using EZData;

public class BigRewardHistoryInfor : BaseUnitContext 
{
	/// <summary>
	/// Holds the formatted result text of the row, such as the hit percentage and amount, not a
	/// game identifier.
	/// </summary>
	private readonly Property<string> _privateGameNumberProperty= new Property<string>();	
		
	public Property<string> GameNumberProperty
	{
		get
		{
			return _privateGameNumberProperty;
		}
	}
	
	public string GameNumber
	{
		get
		{
			return GameNumberProperty.GetValue();
		}
		set
		{
			GameNumberProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privatePeriodProperty= new Property<string>();	
		
	public Property<string> PeriodProperty
	{
		get
		{
			return _privatePeriodProperty;
		}
	}
	
	public string Period
	{
		get
		{
			return PeriodProperty.GetValue();
		}
		set
		{
			PeriodProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// True in player-record rows whose item id field is "17".
	/// </summary>
	private readonly Property<bool> _privateShowIconProperty= new Property<bool>();	
		
	public Property<bool> ShowIconProperty
	{
		get
		{
			return _privateShowIconProperty;
		}
	}
	
	public bool ShowIcon
	{
		get
		{
			return ShowIconProperty.GetValue();
		}
		set
		{
			ShowIconProperty.SetValue(value);
		}
	}
	
	private readonly Property<string> _privateUserNameProperty= new Property<string>();	
		
	public Property<string> UserNameProperty
	{
		get
		{
			return _privateUserNameProperty;
		}
	}
	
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
	
	private readonly Property<string> _privateGoldDiamousNumberProperty= new Property<string>();	
		
	public Property<string> GoldDiamousNumberProperty
	{
		get
		{
			return _privateGoldDiamousNumberProperty;
		}
	}
	
	public string GoldDiamousNumber
	{
		get
		{
			return GoldDiamousNumberProperty.GetValue();
		}
		set
		{
			GoldDiamousNumberProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// The cast throws InvalidCastException if source is another BaseUnitContext subtype. The five
	/// fields are assigned before base.Copy runs.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		var From = (BigRewardHistoryInfor)source;
		
		GameNumber = From.GameNumber;
		Period = From.Period;
		ShowIcon = From.ShowIcon;
		UserName = From.UserName;
		GoldDiamousNumber = From.GoldDiamousNumber;
		
		base.Copy(source);
	}
}
