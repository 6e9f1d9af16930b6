/*
 * Holds the bindable state of the integral gift page: string properties for name, remaining time,
 * last time and info text, collections of ranks, rewards, gift items and players, and a separate
 * entry for the player's own rank. The UI reads and writes the strings through their Property
 * wrappers, while collections change in place. Back closes the page through MainPageMgr.
 */
using EZData;
using LitJson;
using UnityEngine;

public class PageIntegralGiftContext : Context
{
	private readonly Property<string> _privateNameProperty = new Property<string>();

	private readonly Property<string> _privateRemainTimeProperty = new Property<string>();

	/// <summary>
	/// The collection fields are readonly, so each property returns the same instance for the
	/// object's lifetime and only its contents change.
	/// </summary>
	private readonly Collection<TimeLuckyRankItem> _privateRanks = new Collection<TimeLuckyRankItem>();

	private readonly Collection<TimeLuckyRewardItem> _privateRewards = new Collection<TimeLuckyRewardItem>();

	private readonly Collection<IntegralGiftItem> _privateItems = new Collection<IntegralGiftItem>();

	private readonly Property<string> _privateLastTimeProperty = new Property<string>();

	private readonly Collection<IntegralGiftGetItem> _privateGetPlayers = new Collection<IntegralGiftGetItem>();

	private readonly Property<string> _privateInfoContentProperty = new Property<string>();

	public Property<string> NameProperty => _privateNameProperty;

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

	public Property<string> RemainTimeProperty => _privateRemainTimeProperty;

	public string RemainTime
	{
		get
		{
			return RemainTimeProperty.GetValue();
		}
		set
		{
			RemainTimeProperty.SetValue(value);
		}
	}

	public Collection<TimeLuckyRankItem> Ranks => _privateRanks;

	/// <summary>
	/// Me has a private setter and is created in the constructor, so it is never null after
	/// construction and only this class can replace it.
	/// </summary>
	public TimeLuckyRankItem Me { get; private set; }

	public Collection<TimeLuckyRewardItem> Rewards => _privateRewards;

	public Collection<IntegralGiftItem> Items => _privateItems;

	public Property<string> LastTimeProperty => _privateLastTimeProperty;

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

	public Collection<IntegralGiftGetItem> GetPlayers => _privateGetPlayers;

	public Property<string> InfoContentProperty => _privateInfoContentProperty;

	public string InfoContent
	{
		get
		{
			return InfoContentProperty.GetValue();
		}
		set
		{
			InfoContentProperty.SetValue(value);
		}
	}

	public PageIntegralGiftContext()
	{
		Me = new TimeLuckyRankItem();
	}

	public void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageIntegralGift(isIn: false);
	}
}
