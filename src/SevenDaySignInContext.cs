/*
 * Bindable data context for a seven-day sign-in view. It holds two text values, a Vector2 grid
 * cell size and two collections of SevenDaySignInItem. Each scalar has a Property object for
 * binding and a plain accessor that reads and writes through it.
 */
using EZData;
using UnityEngine;

public class SevenDaySignInContext : EZData.Context
{
	private readonly EZData.Property<string> _privateLastTimeProperty = new EZData.Property<string>();
	
	public EZData.Property<string> LastTimeProperty
	{
		get
		{
			return _privateLastTimeProperty;
		}
	}
	
	public string LastTime
	{
		get
		{
			return LastTimeProperty.GetValue();
		}
		set
		{
			LastTimeProperty.SetValue(value);
		}
	}
	
	private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
	
	public EZData.Property<string> DescriptProperty
	{
		get
		{
			return _privateDescriptProperty;
		}
	}
	
	public string Descript
	{
		get
		{
			return DescriptProperty.GetValue();
		}
		set
		{
			DescriptProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// InfoItems and TopItems hold the same item type but are separate lists; nothing in this
	/// context fills either of them.
	/// </summary>
	private readonly EZData.Collection<SevenDaySignInItem> _privateInfoItems = new EZData.Collection<SevenDaySignInItem>(false);
	
	public EZData.Collection<SevenDaySignInItem> InfoItems
	{
		get
		{
			return _privateInfoItems;
		}
	}
	
	private readonly EZData.Property<Vector2> _privategridCellSizeProperty = new EZData.Property<Vector2>();
	
	public EZData.Property<Vector2> gridCellSizeProperty
	{
		get
		{
			return _privategridCellSizeProperty;
		}
	}
	
	/// <summary>
	/// Writes go through gridCellSizeProperty, so a view bound to that property reads the same
	/// value.
	/// </summary>
	public Vector2 gridCellSize
	{
		get
		{
			return gridCellSizeProperty.GetValue();
		}
		set
		{
			gridCellSizeProperty.SetValue(value);
		}
	}
	
	private readonly EZData.Collection<SevenDaySignInItem> _privateTopItems = new EZData.Collection<SevenDaySignInItem>(false);
	
	public EZData.Collection<SevenDaySignInItem> TopItems
	{
		get
		{
			return _privateTopItems;
		}
	}
	
}
