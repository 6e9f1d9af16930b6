/*
 * Bindable EZData model for a hero icon cell. It holds three string values (icon, background and
 * box) plus an IsShow flag, each exposed both as a Property for binding and as a plain value.
 */
using UnityEngine;
using EZData;

public class HeroIconBaseModel : Context
{
	/// <summary>
	/// These Property objects are readonly and created once, so views stay bound to the same
	/// objects while only their values change.
	/// </summary>
	private readonly Property<string> _privateHeroIconProperty = new Property<string>();
	private readonly Property<string> _privateHeroBgProperty = new Property<string>();
	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
	private readonly Property<bool> _privateIsShowProperty = new Property<bool>();

	public Property<string> HeroIconProperty { get { return _privateHeroIconProperty; } }
	public string HeroIcon { get { return HeroIconProperty.GetValue(); } set { HeroIconProperty.SetValue(value); } }

	public Property<string> HeroBgProperty { get { return _privateHeroBgProperty; } }
	public string HeroBg { get { return HeroBgProperty.GetValue(); } set { HeroBgProperty.SetValue(value); } }

	public Property<string> HeroBoxProperty { get { return _privateHeroBoxProperty; } }
	public string HeroBox { get { return HeroBoxProperty.GetValue(); } set { HeroBoxProperty.SetValue(value); } }

	public Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
	public bool IsShow { get { return IsShowProperty.GetValue(); } set { IsShowProperty.SetValue(value); } }

}
