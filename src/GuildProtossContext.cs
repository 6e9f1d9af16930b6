/*
 * Holds the display state of a guild protoss loot page as bindable values and turns the page's
 * click and press events into server requests, popups or tooltip updates. Each handler reads the
 * counts it needs from shared singletons such as UserMgr and VipMgr at click time, so nothing is
 * cached between clicks. The reward, log, ranking, refresh and purchase handlers only send
 * requests through HttpRequestControl and change none of this object's values themselves. The
 * press handlers work as a pair: press fills and shows the tip, release hides it.
 */
using System.Collections.Generic;
using EZData;
using LitJson;
using MiniJSON;

public class GuildProtossContext : Context
{
	/// <summary>
	/// Backing holders for every page value; being readonly, each Property object stays the same
	/// for the life of the context, and only the value inside it changes through the paired
	/// accessors below.
	/// </summary>
	private readonly Property<string> _privateMyRankingProperty = new Property<string>();

	private readonly Property<string> _privateBtnContextProperty = new Property<string>();

	private readonly Property<string> _privateMyTotalProtossProperty = new Property<string>();

	private readonly Property<string> _privateMyBeLootedProtossProperty = new Property<string>();

	private readonly Property<string> _privateProtossOverTimeProperty = new Property<string>();

	private readonly Property<string> _privateBackFightTimeProperty = new Property<string>();

	private readonly Property<bool> _privateFightFullProperty = new Property<bool>();

	private readonly Property<string> _privateBrushBtnContentProperty = new Property<string>();

	private readonly Property<string> _privateCanFightNumberProperty = new Property<string>();

	private readonly Property<string> _privateFightValueProperty = new Property<string>();

	private readonly Property<string> _privateCurrentLootProtossProperty = new Property<string>();

	private readonly Property<string> _privateEquipNameProperty = new Property<string>();

	private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();

	private readonly Property<bool> _privateShowTipProperty = new Property<bool>();

	private readonly Property<bool> _privateIsCanGetRewardProperty = new Property<bool>();

	private readonly Property<bool> _privateShowRewardBtnProperty = new Property<bool>();

	private readonly Property<string> _privateRewardIcon1Property = new Property<string>();

	private readonly Property<string> _privateRewardNumber1Property = new Property<string>();

	private readonly Property<string> _privateRewardIcon2Property = new Property<string>();

	private readonly Property<string> _privateRewardNumber2Property = new Property<string>();

	private readonly Property<string> _privateRewardIcon3Property = new Property<string>();

	private readonly Property<string> _privateRewardNumber3Property = new Property<string>();

	private readonly Property<string> _privateRewardProgressTxtProperty = new Property<string>();

	private readonly Property<float> _privateRewardProgressFProperty = new Property<float>();

	/// <summary>
	/// The three collections are created once and exposed without setters, so callers change their
	/// contents rather than replacing them.
	/// </summary>
	private readonly Collection<ProtossRewardInfor> _privateProtossRewardList = new Collection<ProtossRewardInfor>(false);

	private readonly Collection<HeroBottomCtx> _privateHeroIconCollection = new Collection<HeroBottomCtx>(false);

	private readonly Collection<PvpItem> _privateUserCollection = new Collection<PvpItem>(false);

	private readonly Property<bool> _privateCanBrushProperty = new Property<bool>();

	private readonly Property<bool> _privateIsLockSuperise1Property = new Property<bool>();

	private readonly Property<bool> _privateIsLockSuperise2Property = new Property<bool>();

	private readonly Property<string> _privateLockSuperise1Property = new Property<string>();

	private readonly Property<string> _privateLockSuperise2Property = new Property<string>();

	/// <summary>
	/// Each value has two members: this one returns the holder object itself, and the plain
	/// property below reads or writes through GetValue and SetValue on that same holder.
	/// </summary>
	public  Property<  string  >  MyRankingProperty
	{
		get
		{
			return _privateMyRankingProperty;
		}
	}

	public  string  MyRanking
	{
		get
		{
			return MyRankingProperty.GetValue();
		}
		set
		{
			MyRankingProperty.SetValue(value);
		}
	}

	public  Property<  string  >  BtnContextProperty
	{
		get
		{
			return _privateBtnContextProperty;
		}
	}

	public  string  BtnContext
	{
		get
		{
			return BtnContextProperty.GetValue();
		}
		set
		{
			BtnContextProperty.SetValue(value);
		}
	}

	public  Property<  string  >  MyTotalProtossProperty
	{
		get
		{
			return _privateMyTotalProtossProperty;
		}
	}

	public  string  MyTotalProtoss
	{
		get
		{
			return MyTotalProtossProperty.GetValue();
		}
		set
		{
			MyTotalProtossProperty.SetValue(value);
		}
	}

	public  Property<  string  >  MyBeLootedProtossProperty
	{
		get
		{
			return _privateMyBeLootedProtossProperty;
		}
	}

	public  string  MyBeLootedProtoss
	{
		get
		{
			return MyBeLootedProtossProperty.GetValue();
		}
		set
		{
			MyBeLootedProtossProperty.SetValue(value);
		}
	}

	public  Property<  string  >  ProtossOverTimeProperty
	{
		get
		{
			return _privateProtossOverTimeProperty;
		}
	}

	public  string  ProtossOverTime
	{
		get
		{
			return ProtossOverTimeProperty.GetValue();
		}
		set
		{
			ProtossOverTimeProperty.SetValue(value);
		}
	}

	public  Property<  string  >  BackFightTimeProperty
	{
		get
		{
			return _privateBackFightTimeProperty;
		}
	}

	public  string  BackFightTime
	{
		get
		{
			return BackFightTimeProperty.GetValue();
		}
		set
		{
			BackFightTimeProperty.SetValue(value);
		}
	}

	public  Property<  bool  >  FightFullProperty
	{
		get
		{
			return _privateFightFullProperty;
		}
	}

	public  bool  FightFull
	{
		get
		{
			return FightFullProperty.GetValue();
		}
		set
		{
			FightFullProperty.SetValue(value);
		}
	}

	public  Property<  string  >  BrushBtnContentProperty
	{
		get
		{
			return _privateBrushBtnContentProperty;
		}
	}

	public  string  BrushBtnContent
	{
		get
		{
			return BrushBtnContentProperty.GetValue();
		}
		set
		{
			BrushBtnContentProperty.SetValue(value);
		}
	}

	public  Property<  string  >  CanFightNumberProperty
	{
		get
		{
			return _privateCanFightNumberProperty;
		}
	}

	public  string  CanFightNumber
	{
		get
		{
			return CanFightNumberProperty.GetValue();
		}
		set
		{
			CanFightNumberProperty.SetValue(value);
		}
	}

	public  Property<  string  >  FightValueProperty
	{
		get
		{
			return _privateFightValueProperty;
		}
	}

	public  string  FightValue
	{
		get
		{
			return FightValueProperty.GetValue();
		}
		set
		{
			FightValueProperty.SetValue(value);
		}
	}

	public  Property<  string  >  CurrentLootProtossProperty
	{
		get
		{
			return _privateCurrentLootProtossProperty;
		}
	}

	public  string  CurrentLootProtoss
	{
		get
		{
			return CurrentLootProtossProperty.GetValue();
		}
		set
		{
			CurrentLootProtossProperty.SetValue(value);
		}
	}

	public  Property<  string  >  EquipNameProperty
	{
		get
		{
			return _privateEquipNameProperty;
		}
	}

	public  string  EquipName
	{
		get
		{
			return EquipNameProperty.GetValue();
		}
		set
		{
			EquipNameProperty.SetValue(value);
		}
	}

	public  Property<  string  >  EquipDescriptProperty
	{
		get
		{
			return _privateEquipDescriptProperty;
		}
	}

	public  string  EquipDescript
	{
		get
		{
			return EquipDescriptProperty.GetValue();
		}
		set
		{
			EquipDescriptProperty.SetValue(value);
		}
	}

	public  Property<  bool  >  ShowTipProperty
	{
		get
		{
			return _privateShowTipProperty;
		}
	}

	public  bool  ShowTip
	{
		get
		{
			return ShowTipProperty.GetValue();
		}
		set
		{
			ShowTipProperty.SetValue(value);
		}
	}

	public  Property<  bool  >  IsCanGetRewardProperty
	{
		get
		{
			return _privateIsCanGetRewardProperty;
		}
	}

	public  bool  IsCanGetReward
	{
		get
		{
			return IsCanGetRewardProperty.GetValue();
		}
		set
		{
			IsCanGetRewardProperty.SetValue(value);
		}
	}

	public  Property<  bool  >  ShowRewardBtnProperty
	{
		get
		{
			return _privateShowRewardBtnProperty;
		}
	}

	public  bool  ShowRewardBtn
	{
		get
		{
			return ShowRewardBtnProperty.GetValue();
		}
		set
		{
			ShowRewardBtnProperty.SetValue(value);
		}
	}

	public  Property<  string  >  RewardIcon1Property
	{
		get
		{
			return _privateRewardIcon1Property;
		}
	}

	public  string  RewardIcon1
	{
		get
		{
			return RewardIcon1Property.GetValue();
		}
		set
		{
			RewardIcon1Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardNumber1Property
	{
		get
		{
			return _privateRewardNumber1Property;
		}
	}

	public  string  RewardNumber1
	{
		get
		{
			return RewardNumber1Property.GetValue();
		}
		set
		{
			RewardNumber1Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardIcon2Property
	{
		get
		{
			return _privateRewardIcon2Property;
		}
	}

	public  string  RewardIcon2
	{
		get
		{
			return RewardIcon2Property.GetValue();
		}
		set
		{
			RewardIcon2Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardNumber2Property
	{
		get
		{
			return _privateRewardNumber2Property;
		}
	}

	public  string  RewardNumber2
	{
		get
		{
			return RewardNumber2Property.GetValue();
		}
		set
		{
			RewardNumber2Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardIcon3Property
	{
		get
		{
			return _privateRewardIcon3Property;
		}
	}

	public  string  RewardIcon3
	{
		get
		{
			return RewardIcon3Property.GetValue();
		}
		set
		{
			RewardIcon3Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardNumber3Property
	{
		get
		{
			return _privateRewardNumber3Property;
		}
	}

	public  string  RewardNumber3
	{
		get
		{
			return RewardNumber3Property.GetValue();
		}
		set
		{
			RewardNumber3Property.SetValue(value);
		}
	}

	public  Property<  string  >  RewardProgressTxtProperty
	{
		get
		{
			return _privateRewardProgressTxtProperty;
		}
	}

	public  string  RewardProgressTxt
	{
		get
		{
			return RewardProgressTxtProperty.GetValue();
		}
		set
		{
			RewardProgressTxtProperty.SetValue(value);
		}
	}

	public  Property<  float  >  RewardProgressFProperty
	{
		get
		{
			return _privateRewardProgressFProperty;
		}
	}

	public  float  RewardProgressF
	{
		get
		{
			return RewardProgressFProperty.GetValue();
		}
		set
		{
			RewardProgressFProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Returns the same collection instance on every call, so items added through one reference are
	/// seen through any other.
	/// </summary>
	public  Collection<  ProtossRewardInfor  >  ProtossRewardList
	{
		get
		{
			return _privateProtossRewardList;
		}
	}

	public  Collection<  HeroBottomCtx  >  HeroIconCollection
	{
		get
		{
			return _privateHeroIconCollection;
		}
	}

	public  Collection<  PvpItem  >  UserCollection
	{
		get
		{
			return _privateUserCollection;
		}
	}

	public  Property<  bool  >  CanBrushProperty
	{
		get
		{
			return _privateCanBrushProperty;
		}
	}

	public  bool  CanBrush
	{
		get
		{
			return CanBrushProperty.GetValue();
		}
		set
		{
			CanBrushProperty.SetValue(value);
		}
	}

	public  Property<  bool  >  IsLockSuperise1Property
	{
		get
		{
			return _privateIsLockSuperise1Property;
		}
	}

	public  bool  IsLockSuperise1
	{
		get
		{
			return IsLockSuperise1Property.GetValue();
		}
		set
		{
			IsLockSuperise1Property.SetValue(value);
		}
	}

	public  Property<  bool  >  IsLockSuperise2Property
	{
		get
		{
			return _privateIsLockSuperise2Property;
		}
	}

	public  bool  IsLockSuperise2
	{
		get
		{
			return IsLockSuperise2Property.GetValue();
		}
		set
		{
			IsLockSuperise2Property.SetValue(value);
		}
	}

	public  Property<  string  >  LockSuperise1Property
	{
		get
		{
			return _privateLockSuperise1Property;
		}
	}

	public  string  LockSuperise1
	{
		get
		{
			return LockSuperise1Property.GetValue();
		}
		set
		{
			LockSuperise1Property.SetValue(value);
		}
	}

	public  Property<  string  >  LockSuperise2Property
	{
		get
		{
			return _privateLockSuperise2Property;
		}
	}

	public  string  LockSuperise2
	{
		get
		{
			return LockSuperise2Property.GetValue();
		}
		set
		{
			LockSuperise2Property.SetValue(value);
		}
	}

	/// <summary>
	/// Only the constructor assigns these four, so after construction they are never null and
	/// always refer to the same PvpItem objects; callers fill in those objects instead of swapping
	/// them.
	/// </summary>
	public  PvpItem  MyItem  { get; private set; }

	public  PvpItem  ChampionItem1  { get; private set; }

	public  PvpItem  ChampionItem2  { get; private set; }

	public  PvpItem  ChampionItem3  { get; private set; }

	public  GuildProtossContext  ()
	{
		MyItem = new PvpItem();
		ChampionItem1 = new PvpItem();
		ChampionItem2 = new PvpItem();
		ChampionItem3 = new PvpItem();
	}

	/// <summary>
	/// Opens the PVP team page with PosType.defpos selected; the two flags are passed to
	/// MainPageMgr as given.
	/// </summary>
	public  void  OnClickProtossTeam  ()
	{
		MonoSingleton<MainPageMgr>.instance.BringPvpTeamPage(true, PosType.defpos, false);
	}

	/// <summary>
	/// Claims the reward tier for the player's combined protoss total, for example 120 own plus 30
	/// looted gives 150, which GuildprotossReachMgr turns into the value sent under the "protoss"
	/// key.
	/// </summary>
	public  void  OnClickGetReward  ()
	{
		// int.Parse throws if either stored user value is null or not an integer string, so both
		// keys must be filled before this button can be pressed.
		int ownGuildProtoss = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.baseProtoss.ToString()));
		int lootGuildProtoss = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString()));
		int protoss = ownGuildProtoss + lootGuildProtoss;
		Dictionary<string, object> ht = new Dictionary<string, object>();
		// The second argument is passed to GetRewardByReceiveIndex unchanged; whatever that method
		// returns is sent as the request body.
		ht["protoss"] = DataSingleton<GuildprotossReachMgr>.instance.GetRewardByReceiveIndex(protoss, "4");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7235", ht, true);
	}

	public  void  OnClickProtossLog  ()
	{
		// Requests with no body; the reply handling is left entirely to HttpRequestControl.
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7229", null, true);
	}

	public  void  OnClickBrushEnemy  ()
	{
		// The cooldown gate reads CanBrush from the context that MainPageMgr holds as
		// pageGuildProtoss, not from this instance, so that object's flag is what decides whether
		// the refresh request goes out.
		if (MonoSingleton<MainPageMgr>.instance.Context.pageGuildProtoss.CanBrush)
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7234", null, true);
		}
		else
		{
			// The text shown is looked up through LocalizationMgr, using the literal string as its
			// key.
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("刷新对手的冷却时间未到！"));
		}
	}

	public  void  OnClickRule  ()
	{
		MonoSingleton<MainPageMgr>.instance.BringpageProtossRule(true);
	}

	/// <summary>
	/// Release half of the press tooltip; it only hides the tip and leaves the last name and
	/// description in place.
	/// </summary>
	public  void  OnPressUp  ()
	{
		ShowTip = false;
	}

	public  void  OnPressDown  ()
	{
		// Name and description are filled before ShowTip is set, so the tip never appears showing
		// stale text from an earlier press; both come from the resource with id "18".
		EquipName = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("18", ResourcesKey.name.ToString());
		EquipDescript = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("18", ResourcesKey.describe.ToString());
		ShowTip = true;
	}

	public  void  OnClickRanking  ()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7226", null, true);
	}

	/// <summary>
	/// Offers to buy one more loot attempt: it compares today's purchases with the VIP cap, looks
	/// up the price of the next purchase and asks for confirmation before sending the buy request.
	/// </summary>
	public  void  OnClickBuyFightTime  ()
	{
		// Both counts go through int.Parse, which throws on a null or non-numeric value.
		int buyProtossLootCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyProtossLootCount.ToString()));
		int VipbuyLootCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.buyLootCount));
		// At or above the cap the player only gets a notice showing the cap and the method
		// returns, so no cost lookup or request happens.
		if (buyProtossLootCount >= VipbuyLootCount)
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("抢夺次数的购买今日已达到上限{0}次,请提升VIP等级增加购买次数", VipbuyLootCount), null, "确定", true, true);
			return;
		}
		// Writes the whole BuyPowerMgr id table to the debug log as JSON before the cost is looked
		// up.
		Debuger.Log("data=" + Json.Serialize(DataSingleton<BuyPowerMgr>.instance.IdDataDic));
		// The cost is for the purchase after those already made: with 2 bought, purchase number 3
		// is priced.
		int moonNum = DataSingleton<BuyPowerMgr>.instance.GetCost(buyProtossLootCount + 1, BuyPowerKey.protossLootCount);
		// The dialog shows what remains of the cap, so with 2 bought out of 5 it reads 3/5; cancel
		// passes a null callback and does nothing.
		MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否购买抢夺次数？\n还可购买{0}/{1}次", VipbuyLootCount - buyProtossLootCount, VipbuyLootCount), delegate
		{
			// Only the confirm button sends the request; this method never changes the stored
			// purchase count itself.
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7230", null, true);
		}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", moonNum.ToString());
	}
}
