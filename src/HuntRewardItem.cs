/*
 * Row context for one reward entry: a visibility flag, an icon name, a count and an item name.
 * Each is stored in an EZData Property whose wrapper reads and writes the value, so setting Count
 * or Icon updates any bound widget. Count is a string, so callers format numbers before assigning
 * them.
 */
using UnityEngine;
using EZData;

public class HuntRewardItem : Context
{
	private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
	private readonly Property<string> _privateIconProperty = new Property<string>();
	private readonly Property<string> _privateCountProperty = new Property<string>();
	private readonly Property<string> _privateItemNameProperty = new Property<string>();

	public Property<bool> IsShowProperty
	{
		get { return _privateIsShowProperty; }
	}

	public bool IsShow
	{
		get { return IsShowProperty.GetValue(); }
		set { IsShowProperty.SetValue(value); }
	}

	public Property<string> IconProperty
	{
		get { return _privateIconProperty; }
	}

	public string Icon
	{
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}

	public Property<string> CountProperty
	{
		get { return _privateCountProperty; }
	}

	public string Count
	{
		get { return CountProperty.GetValue(); }
		set { CountProperty.SetValue(value); }
	}

	public Property<string> ItemNameProperty
	{
		get { return _privateItemNameProperty; }
	}

	public string ItemName
	{
		get { return ItemNameProperty.GetValue(); }
		set { ItemNameProperty.SetValue(value); }
	}
}
