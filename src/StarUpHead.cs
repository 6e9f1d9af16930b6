/*
 * Hero head for the star-up page: adds a bindable Name to HeroBottomCtx and overrides OnClick with
 * an empty body, so clicking does nothing.
 */
using EZData;
using UnityEngine;

public class StarUpHead : HeroBottomCtx
{
	private readonly Property<string> _privateNameProperty = new Property<string>();

	public Property<string> NameProperty
	{
		get
		{
			return _privateNameProperty;
		}
	}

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

	public override void OnClick()
	{
		
	}
}
