/*
 * Context for one floor entry in the hunt list: a state number, boss icon and texture, title, box
 * icon, lock text, bubble text, a star collection and a reward collection, all exposed for
 * binding. The public floor field is not bound. It is the key the two press handlers pass to the
 * hunt page, so pressing shows that floor's reward tips and releasing hides them.
 */
using UnityEngine;
using EZData;

public class HuntItemContext : Context
{
	/// <summary>
	/// A plain field rather than a Property, so changing it updates no widget; only the press
	/// handlers read it.
	/// </summary>
	public int floor;
	private readonly Property<int> _privateStateProperty = new Property<int>();
	private readonly Property<string> _privateBossIconProperty = new Property<string>();
	private readonly Property<string> _privateTitleProperty = new Property<string>();
	private readonly Property<string> _privateBoxIconProperty = new Property<string>();
	private readonly Property<string> _privateLockDescriptProperty = new Property<string>();
	private readonly Property<string> _privatePopoTextProperty = new Property<string>();
	/// <summary>
	/// Holds a Texture2D object directly, unlike the icon properties, which hold sprite names.
	/// </summary>
	private readonly Property<Texture2D> _privateBossTextureProperty = new Property<Texture2D>();
	private readonly Collection<HuntStar> _privateStars = new Collection<HuntStar>(false);
	private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);

	public Property<int> StateProperty
	{
		get { return _privateStateProperty; }
	}

	public int State
	{
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

	public Property<string> BossIconProperty
	{
		get { return _privateBossIconProperty; }
	}

	public string BossIcon
	{
		get { return BossIconProperty.GetValue(); }
		set { BossIconProperty.SetValue(value); }
	}

	public Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public Property<string> BoxIconProperty
	{
		get { return _privateBoxIconProperty; }
	}

	public string BoxIcon
	{
		get { return BoxIconProperty.GetValue(); }
		set { BoxIconProperty.SetValue(value); }
	}

	public Property<string> LockDescriptProperty
	{
		get { return _privateLockDescriptProperty; }
	}

	public string LockDescript
	{
		get { return LockDescriptProperty.GetValue(); }
		set { LockDescriptProperty.SetValue(value); }
	}

	public Property<string> PopoTextProperty
	{
		get { return _privatePopoTextProperty; }
	}

	public string PopoText
	{
		get { return PopoTextProperty.GetValue(); }
		set { PopoTextProperty.SetValue(value); }
	}

	public Property<Texture2D> BossTextureProperty
	{
		get { return _privateBossTextureProperty; }
	}

	public Texture2D BossTexture
	{
		get { return BossTextureProperty.GetValue(); }
		set { BossTextureProperty.SetValue(value); }
	}

	public Collection<HuntStar> Stars
	{
		get { return _privateStars; }
	}

	public Collection<BaseItemContext> Rewards
	{
		get { return _privateRewards; }
	}

	/// <summary>
	/// Press down passes true and press up passes false for the same floor, so the tips stay open
	/// only while the entry is held.
	/// </summary>
	public void OnPressDownTips()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.ShowRewardTips(floor,true);
	}
	public void OnPressUpTips()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.ShowRewardTips(floor,false);
	}
}
