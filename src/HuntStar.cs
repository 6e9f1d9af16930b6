/*
 * Binding context for a single star, holding only the sprite name shown for it, read and written
 * through StarIconProperty.
 */
using UnityEngine;
using EZData;

public class HuntStar : Context
{
	private readonly Property<string> _privateStarIconProperty = new Property<string>();

	public Property<string> StarIconProperty
	{
		get { return _privateStarIconProperty; }
	}

	public string StarIcon
	{
		get { return StarIconProperty.GetValue(); }
		set { StarIconProperty.SetValue(value); }
	}
}
