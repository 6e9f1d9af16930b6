/*
 * Holds the bindable view state and button handlers for a world fight page. PageWorldFightContext
 * is the root and builds the reward, league, history, assign and rule sub-contexts once in its
 * constructor. List rows reuse WorldFightLeagueItem and WorldFightAssignItem, and their Copy
 * overrides move values between BaseUnitContext instances. Most click handlers forward to
 * MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight. The league row handlers instead send
 * HttpRequestControl requests keyed by guildId, and the assign row tracks press-and-hold state
 * that it shares with that page object.
 */
using System.Collections.Generic;


using UnityEngine;

using EZData;


/// <summary>
/// One entry of the history view; WorldFightHistory owns exactly two of these, as Data1 and Data2,
/// and outside code fills their values.
/// </summary>
public class WorldFightHistoryItem : Context {
	/// <summary>
	/// Every backing Property in this file is readonly, so the instance never changes after
	/// construction; the public XxxProperty accessor and the plain wrapper both read and write that
	/// same object.
	/// </summary>
	private readonly Property<string> _privateTitleProperty = new Property<string>();
	private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();
	private readonly Property<string> _privateIconProperty = new Property<string>();
	private readonly Property<string> _privateNameProperty = new Property<string>();
	private readonly Property<string> _privateSocietyNameProperty = new Property<string>();
	private readonly Property<string> _privateHeroBgProperty = new Property<string>();
	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();

	public Property<string> TitleProperty { get { return _privateTitleProperty; } }
	public string Title {
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public Property<bool> IsEmptyProperty { get { return _privateIsEmptyProperty; } }
	public bool IsEmpty {
		get { return IsEmptyProperty.GetValue(); }
		set { IsEmptyProperty.SetValue(value); }
	}

	public Property<string> IconProperty { get { return _privateIconProperty; } }
	public string Icon {
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}

	public Property<string> NameProperty { get { return _privateNameProperty; } }
	public string Name {
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}

	public Property<string> SocietyNameProperty { get { return _privateSocietyNameProperty; } }
	public string SocietyName {
		get { return SocietyNameProperty.GetValue(); }
		set { SocietyNameProperty.SetValue(value); }
	}

	public Property<string> HeroBgProperty { get { return _privateHeroBgProperty; } }
	public string HeroBg {
		get { return HeroBgProperty.GetValue(); }
		set { HeroBgProperty.SetValue(value); }
	}

	public Property<string> HeroBoxProperty { get { return _privateHeroBoxProperty; } }
	public string HeroBox {
		get { return HeroBoxProperty.GetValue(); }
		set { HeroBoxProperty.SetValue(value); }
	}
}

/// <summary>
/// A guild or team row used both in league.Leagues and in the page's Guilds list, so its buttons
/// behave the same in either list.
/// </summary>
public class WorldFightLeagueItem : BaseUnitContext {
	/// <summary>
	/// A plain field rather than a Property, so changing it updates no binding; the dismiss, invite
	/// and quit handlers send it under the "guildId" key.
	/// </summary>
	public string guildId;

	private readonly Property<bool> _privateIsTipProperty = new Property<bool>();
	private readonly Property<int> _privateStateProperty = new Property<int>();
	private readonly Property<string> _privateIconProperty = new Property<string>();
	private readonly Property<string> _privateNameProperty = new Property<string>();
	private readonly Property<string> _privatePeopleNumProperty = new Property<string>();
	private readonly Property<string> _privateIdNumProperty = new Property<string>();
	private readonly Property<string> _privateDescriptProperty = new Property<string>();
	private readonly Property<string> _privateLevelProperty = new Property<string>();

	public Property<bool> IsTipProperty { get { return _privateIsTipProperty; } }
	public bool IsTip {
		get { return IsTipProperty.GetValue(); }
		set { IsTipProperty.SetValue(value); }
	}

	public Property<int> StateProperty { get { return _privateStateProperty; } }
	public int State {
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

	public Property<string> IconProperty { get { return _privateIconProperty; } }
	public string Icon {
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}

	public Property<string> NameProperty { get { return _privateNameProperty; } }
	public string Name {
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}

	public Property<string> PeopleNumProperty { get { return _privatePeopleNumProperty; } }
	public string PeopleNum {
		get { return PeopleNumProperty.GetValue(); }
		set { PeopleNumProperty.SetValue(value); }
	}

	public Property<string> IdNumProperty { get { return _privateIdNumProperty; } }
	public string IdNum {
		get { return IdNumProperty.GetValue(); }
		set { IdNumProperty.SetValue(value); }
	}

	public Property<string> DescriptProperty { get { return _privateDescriptProperty; } }
	public string Descript {
		get { return DescriptProperty.GetValue(); }
		set { DescriptProperty.SetValue(value); }
	}

	public Property<string> LevelProperty { get { return _privateLevelProperty; } }
	public string Level {
		get { return LevelProperty.GetValue(); }
		set { LevelProperty.SetValue(value); }
	}

	/// <summary>
	/// The cast throws InvalidCastException if source is any other BaseUnitContext type. Every own
	/// value, including guildId, is assigned through its setter, and base.Copy then copies the base
	/// class state.
	/// </summary>
	public override void Copy(BaseUnitContext source){
		var a = (WorldFightLeagueItem)source;
		this.Descript = a.Descript;
		this.IdNum = a.IdNum;
		this.PeopleNum = a.PeopleNum;
		this.Name = a.Name;
		this.Icon = a.Icon;
		this.State = a.State;
		this.IsTip = a.IsTip;
		this.Level = a.Level;
		this.guildId = a.guildId;
		base.Copy (source);
	}

	/// <summary>
	/// Shows a localized two-button message box, and request "7302" is built only inside the
	/// confirm delegate, so cancelling sends nothing. The delegate reads guildId when confirm runs,
	/// not when the box opens, so a Copy made in between changes which id is sent.
	/// </summary>
	public void OnClickDismiss(){
		MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo (DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定将此战队请离盟友队伍？"), delegate {
			var dict = new Dictionary<string, object>();
			dict.Add("guildId", guildId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest ("7302", dict, true);
		}, DataSingleton<LocalizationMgr>.instance.GetValue("确认"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true);
	}

	/// <summary>
	/// Passes true to the page's OnClickInvite; PageWorldFightContext.OnClickReplace calls the same
	/// method with false.
	/// </summary>
	public void OnClickInvite(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickInvite (true);
	}

	/// <summary>
	/// Unlike dismiss and quit, this sends request "7300" at once with no confirmation box. It then
	/// passes the same guildId to the page, with the request call made before the page handler
	/// runs.
	/// </summary>
	public void OnClickInviteGuild(){
		var dict = new Dictionary<string, object>();
		dict.Add("guildId", guildId); 
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7300", dict, true);
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickInviteGuild (guildId);
	}

	/// <summary>
	/// Same confirm-then-send pattern as OnClickDismiss, with request "7304"; the id is again read
	/// when confirm runs.
	/// </summary>
	public void OnClickQuit(){
		MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo (DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("确定与领主解除联盟？"), delegate {
			var dict = new Dictionary<string, object>();
			dict.Add("guildId", guildId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest ("7304", dict, true);
		}, DataSingleton<LocalizationMgr>.instance.GetValue("确认"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true);
	}
}

/// <summary>
/// HaveLeague is a separate flag and is not derived from Leagues here, so whoever fills or clears
/// Leagues must set it as well.
/// </summary>
public class WorldFightLeague : Context {
	private readonly Collection<WorldFightLeagueItem> _privateLeagues = new Collection<WorldFightLeagueItem>(false);
	private readonly Property<bool> _privateHaveLeagueProperty = new Property<bool>();

	public Collection<WorldFightLeagueItem> Leagues { get { return _privateLeagues; } }

	public Property<bool> HaveLeagueProperty { get { return _privateHaveLeagueProperty; } }
	public bool HaveLeague {
		get { return HaveLeagueProperty.GetValue(); }
		set { HaveLeagueProperty.SetValue(value); }
	}
}

/// <summary>
/// Two-slot history view with paging buttons; HavePre and HaveNext are set from outside this class.
/// </summary>
public class WorldFightHistory : Context {
	private readonly Property<bool> _privateHavePreProperty = new Property<bool>();
	private readonly Property<bool> _privateHaveNextProperty = new Property<bool>();

	/// <summary>
	/// Creating both items here means Data1 and Data2 are never null, and because their setters are
	/// private, callers can only change their contents, never replace them.
	/// </summary>
	public WorldFightHistory(){
		Data1 = new WorldFightHistoryItem ();
		Data2 = new WorldFightHistoryItem ();
	}
	public WorldFightHistoryItem Data1 { get; private set; }
	public WorldFightHistoryItem Data2 { get; private set; }

	public Property<bool> HavePreProperty { get { return _privateHavePreProperty; } }
	public bool HavePre {
		get { return HavePreProperty.GetValue(); }
		set { HavePreProperty.SetValue(value); }
	}

	public Property<bool> HaveNextProperty { get { return _privateHaveNextProperty; } }
	public bool HaveNext {
		get { return HaveNextProperty.GetValue(); }
		set { HaveNextProperty.SetValue(value); }
	}

	/// <summary>
	/// Forwards without reading HavePre (or HaveNext below); any gating of paging lies with the
	/// bindings or the page handler.
	/// </summary>
	public void OnClickPre() {
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickFrontPage ();
	}

	public void OnClickNext() {
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickBackPage ();
	}
}

/// <summary>
/// One reward tier, shown as a list of item contexts.
/// </summary>
public class WorldFightRewardItem : Context {
	private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);

	public Collection<BaseItemContext> Rewards { get { return _privateRewards; } }
}

/// <summary>
/// Rewards holds the tiers and DailyRewards a separate flat item list; nothing here links the two.
/// </summary>
public class WorldFightReward : Context {
	private readonly Collection<WorldFightRewardItem> _privateRewards = new Collection<WorldFightRewardItem>(false);
	private readonly Collection<BaseItemContext> _privateDailyRewards = new Collection<BaseItemContext>(false);

	public Collection<WorldFightRewardItem> Rewards { get { return _privateRewards; } }

	public Collection<BaseItemContext> DailyRewards { get { return _privateDailyRewards; } }
}

/// <summary>
/// Root context of the page; the sub-contexts it builds are exposed for nested bindings.
/// </summary>
public class PageWorldFightContext : Context {
	private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
	private readonly Property<bool> _privateIsFightingProperty = new Property<bool>();
	private readonly Property<string> _privateGuildIconProperty = new Property<string>();
	private readonly Property<string> _privateGuildNameProperty = new Property<string>();
	private readonly Property<string> _privateGuildSloganProperty = new Property<string>();
	private readonly Property<string> _privateWinStrProperty = new Property<string>();
	private readonly Property<bool> _privateHaveGuildProperty = new Property<bool>();
	/// <summary>
	/// Holds the same row type as league.Leagues, so a row's dismiss, invite and quit buttons send
	/// the same requests from this list.
	/// </summary>
	private readonly Collection<WorldFightLeagueItem> _privateGuilds = new Collection<WorldFightLeagueItem>(false);
	private readonly Property<bool> _privateIsHavaRankDataProperty = new Property<bool>();

	/// <summary>
	/// Each sub-context is created exactly once, and the private setters keep those instances for
	/// the root's lifetime, so bindings taken on them stay valid.
	/// </summary>
	public PageWorldFightContext(){
		reward = new WorldFightReward ();
		league = new WorldFightLeague ();
		history = new WorldFightHistory ();
		assign  = new WorldFightAssign();
		rule = new WorldFightRule ();
	}
	public WorldFightReward reward { get; private set; }
	public WorldFightLeague league { get; private set; }
	public WorldFightHistory history { get; private set; }
	public WorldFightAssign assign { get; private set; }
	public WorldFightRule rule { get; private set; }

	public Property<string> RemainTimeProperty { get { return _privateRemainTimeProperty; } }
	public string RemainTime {
		get { return RemainTimeProperty.GetValue(); }
		set { RemainTimeProperty.SetValue(value); }
	}

	public Property<bool> IsFightingProperty { get { return _privateIsFightingProperty; } }
	public bool IsFighting {
		get { return IsFightingProperty.GetValue(); }
		set { IsFightingProperty.SetValue(value); }
	}

	public Property<string> GuildIconProperty { get { return _privateGuildIconProperty; } }
	public string GuildIcon {
		get { return GuildIconProperty.GetValue(); }
		set { GuildIconProperty.SetValue(value); }
	}

	public Property<string> GuildNameProperty { get { return _privateGuildNameProperty; } }
	public string GuildName {
		get { return GuildNameProperty.GetValue(); }
		set { GuildNameProperty.SetValue(value); }
	}

	public Property<string> GuildSloganProperty { get { return _privateGuildSloganProperty; } }
	public string GuildSlogan {
		get { return GuildSloganProperty.GetValue(); }
		set { GuildSloganProperty.SetValue(value); }
	}

	public Property<string> WinStrProperty { get { return _privateWinStrProperty; } }
	public string WinStr {
		get { return WinStrProperty.GetValue(); }
		set { WinStrProperty.SetValue(value); }
	}

	public Property<bool> HaveGuildProperty { get { return _privateHaveGuildProperty; } }
	public bool HaveGuild {
		get { return HaveGuildProperty.GetValue(); }
		set { HaveGuildProperty.SetValue(value); }
	}

	public Collection<WorldFightLeagueItem> Guilds { get { return _privateGuilds; } }

	public Property<bool> IsHavaRankDataProperty { get { return _privateIsHavaRankDataProperty; } }
	public bool IsHavaRankData {
		get { return IsHavaRankDataProperty.GetValue(); }
		set { IsHavaRankDataProperty.SetValue(value); }
	}

	/// <summary>
	/// Apart from OnClickLookRank, each handler in this class forwards to a page method and changes
	/// no property itself.
	/// </summary>
	public void OnClickInfo(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickInfo ();
	}

	public void OnClickLookAssign(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickLookAssign ();
	}

	/// <summary>
	/// Cancelling calls the page's LeagueInviteSuccess handler, not a method named for cancelling.
	/// </summary>
	public void OnClickCancelInvite(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.LeagueInviteSuccess ();
	}

	public void OnClickCancelGuilds(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickCancelGuilds ();
	}

	public void OnClickInvite(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickComfirmInvite ();
	}

	public void OnClickFight(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickFight ();
	}

	public void OnClickHideEnd(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickHideEnd ();
	}

	/// <summary>
	/// The only handler in this class that calls the server directly: it sends request "7306" with
	/// a null parameter dictionary. Nothing here sets IsHavaRankData or reads the reply.
	/// </summary>
	public void OnClickLookRank(){
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7306", null, true);
	}

	public void OnClickLookId(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickLookId ();
	}

	/// <summary>
	/// The false argument is what separates this entry point from
	/// WorldFightLeagueItem.OnClickInvite, which passes true to the same page method.
	/// </summary>
	public void OnClickReplace(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickInvite (false);
	}
}

/// <summary>
/// A team row in the assign panel whose add and reduce buttons repeat while held.
/// </summary>
public class WorldFightAssignItem : BaseUnitContext {
	/// <summary>
	/// A plain field, copied by Copy but not bound to the UI.
	/// </summary>
	public string id;

	private readonly Property<int> _privateStateProperty = new Property<int>();
	private readonly Property<string> _privateIconProperty = new Property<string>();
	private readonly Property<string> _privateNameProperty = new Property<string>();
	private readonly Property<string> _privateResIconProperty = new Property<string>();
	private readonly Property<string> _privateResNumProperty = new Property<string>();
	private readonly Property<string> _privateHuntValProperty = new Property<string>();

	public Property<int> StateProperty { get { return _privateStateProperty; } }
	public int State {
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

	public Property<string> IconProperty { get { return _privateIconProperty; } }
	public string Icon {
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}

	public Property<string> NameProperty { get { return _privateNameProperty; } }
	public string Name {
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}

	public Property<string> ResIconProperty { get { return _privateResIconProperty; } }
	public string ResIcon {
		get { return ResIconProperty.GetValue(); }
		set { ResIconProperty.SetValue(value); }
	}

	public Property<string> ResNumProperty { get { return _privateResNumProperty; } }
	public string ResNum {
		get { return ResNumProperty.GetValue(); }
		set { ResNumProperty.SetValue(value); }
	}

	public Property<string> HuntValProperty { get { return _privateHuntValProperty; } }
	public string HuntVal {
		get { return HuntValProperty.GetValue(); }
		set { HuntValProperty.SetValue(value); }
	}

	/// <summary>
	/// Hold state shared by the add and reduce buttons. isBeginPress marks an active hold,
	/// beginTime is the hold's start time and beginIndex is passed by ref to Tools.OnPressAdd, so
	/// that call can change it between presses. Copy does not transfer these fields.
	/// </summary>
	bool isBeginPress;
	float beginTime;
	int beginIndex;
	/// <summary>
	/// Mirrors WorldFightLeagueItem.Copy: the cast needs a WorldFightAssignItem source, every bound
	/// value and id is copied, and the hold fields stay as they are.
	/// </summary>
	public override void Copy(BaseUnitContext source){
		var a = (WorldFightAssignItem)source;
		this.State = a.State;
		this.ResNum = a.ResNum;
		this.ResIcon = a.ResIcon;
		this.Name = a.Name;
		this.Icon = a.Icon;
		this.HuntVal = a.HuntVal;
		this.id = a.id;
		base.Copy (source);
	}

	/// <summary>
	/// Resets only on the first call of a hold. Example: a press at real time 12.5 sets beginTime
	/// to 12.5 and beginIndex to 0, and later calls during the hold keep those values. After
	/// release, a press at 20.0 resets them to 20.0 and 0. realtimeSinceStartup is unaffected by
	/// Time.timeScale.
	/// </summary>
	void ResetPress(){
		if (!isBeginPress) {
			isBeginPress = true;
			beginTime = Time.realtimeSinceStartup;
			beginIndex = 0;
			// Registering this row with the page before any callback runs tells the page's
			// OnPressAdd or OnPressReduce which team to change.
			MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.SetAssignItem (this);
		}
	}

	/// <summary>
	/// Each call runs ResetPress first, then passes beginIndex by ref, the hold start time, 0.1f
	/// and the page's add callback to Tools.OnPressAdd.
	/// </summary>
	public void OnPressAdd(){
		ResetPress ();
		Tools.OnPressAdd (ref beginIndex, beginTime, 0.1f, MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnPressAdd);
	}

	/// <summary>
	/// Clearing the flag makes the next press start fresh timing. Add and reduce share this flag,
	/// so releasing either one ends the hold for both.
	/// </summary>
	public void OnPressUpAdd(){
		isBeginPress = false;
	}

	/// <summary>
	/// Same path as OnPressAdd with the page's reduce callback, sharing the same beginIndex and
	/// beginTime.
	/// </summary>
	public void OnPressReduce(){
		ResetPress ();
		Tools.OnPressAdd (ref beginIndex, beginTime, 0.1f, MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnPressReduce);
	}

	public void OnPressUpReduce(){
		isBeginPress = false;
	}
}

/// <summary>
/// Rule text panel; closing is handled by the page.
/// </summary>
public class WorldFightRule : Context {
	private readonly Property<string> _privateContentProperty = new Property<string>();

	public Property<string> ContentProperty { get { return _privateContentProperty; } }
	public string Content {
		get { return ContentProperty.GetValue(); }
		set { ContentProperty.SetValue(value); }
	}

	public void OnClickCloseInfo(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickCloseInfo ();
	}
}

/// <summary>
/// TotalResNum and RemainTotalResNum are strings, so any arithmetic on them happens outside this
/// class; nothing here keeps them consistent with AssignTeams.
/// </summary>
public class WorldFightAssign : Context {
	private readonly Property<int> _privateStateProperty = new Property<int>();
	private readonly Property<string> _privateTotalResNumProperty = new Property<string>();
	private readonly Property<string> _privateRemainTotalResNumProperty = new Property<string>();
	private readonly Property<string> _privateResIconProperty = new Property<string>();
	private readonly Collection<WorldFightAssignItem> _privateAssignTeams = new Collection<WorldFightAssignItem>(false);

	public Property<int> StateProperty { get { return _privateStateProperty; } }
	public int State {
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}

	public Property<string> TotalResNumProperty { get { return _privateTotalResNumProperty; } }
	public string TotalResNum {
		get { return TotalResNumProperty.GetValue(); }
		set { TotalResNumProperty.SetValue(value); }
	}

	public Property<string> RemainTotalResNumProperty { get { return _privateRemainTotalResNumProperty; } }
	public string RemainTotalResNum {
		get { return RemainTotalResNumProperty.GetValue(); }
		set { RemainTotalResNumProperty.SetValue(value); }
	}

	public Property<string> ResIconProperty { get { return _privateResIconProperty; } }
	public string ResIcon {
		get { return ResIconProperty.GetValue(); }
		set { ResIconProperty.SetValue(value); }
	}

	public Collection<WorldFightAssignItem> AssignTeams { get { return _privateAssignTeams; } }

	/// <summary>
	/// Confirm and hide only forward to the page; the assign values are read there, not sent from
	/// here.
	/// </summary>
	public void OnClickConfirmAssign(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickConfirmAssign ();
	}

	public void OnClickHideAssign(){
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFight.OnClickHideAssign ();
	}
}
