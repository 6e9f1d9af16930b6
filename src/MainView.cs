/*
 * Gathers the program's UI pages and a state object for each of them in one subclass of the EZData
 * Context type, so other code can reach them all from a single place. This class only declares the
 * public page fields and never writes them, so their values come from outside code and each stays
 * null until it is set. Each context property has a public getter and a private setter. The
 * constructor gives every one of them a new object built with no arguments, so after construction
 * none is null, and outside code can use each instance but never replace it. There are no other
 * methods: construction is the only required step. The contexts are created with no link to each
 * other or to the page fields.
 */
using UnityEngine;
using EZData;

/// <summary>
/// Pages and contexts mostly pair by name, such as pageHero with pageHeroCtx or pageEmail with
/// emailContext. Nothing in the class links a field to its property, though: some contexts have no
/// page field of a matching name, and some pages, such as pageFetersAttri, have no context
/// property.
/// </summary>
public class MainView : Context
{
    /// <summary>
    /// Page references begin here. Because this class only declares these fields, code that reads
    /// one before something outside MainView has set it gets null.
    /// </summary>
    public PageLightBattle pageLightBattle;
    public PageCombineActivity pageCombineActivity;
    public PageHero pageHero;
    public PageOtherHero pageOtherHero;
    public PageEquip pageEquip;
    /// <summary>
    /// No context property in this class has a name like this field's, so the MainView constructor
    /// creates no state object for this page.
    /// </summary>
    public PageFetersAttri pageFetersAttri;
    public PageLobby pageLobby;
    public PageMission pageMission;
    public PageLevelShortage pageLevelShortage;
    public PageHeroChange pageHeroChange;
    public PageBag pageBage;
    public PageBottom pageBottom;
    public PageUpLevel pageUpLevel;
    public PagePvp pagePvp;
    public PageLuckyTurntable pageLuckyTurntable;
    public PageRedBagManage pageRedBagManage;
    public PageMeiZuReward pageMeiZuReward;
    public PageStarTrek pageStarTrek;
    public PageStarDetail pageStarDetail;
    public PageSelectHeroStone pageSelectHeroStone;
    public PageNodeBreakSuccess pageNodeBreakSuccess;
    public PageshowWishReward pageshowWishReward;
    public PageBuyEquip pageBuyEquip;
    public PageWishRecord pageWishRecord;
    public PageBaccaratRank pageBaccaratRank;
    public PageSummonerInformation pageSummonerInformation;
    public PageSummonerDetail pageSummonerDetail;
    public PageDiamondExchange pageDiamondExchange;
    public PageCorrectSummonerName pageCorrectSummonerName;
    public PageCorrectSummonerIcon pageCorrectSummonerIcon;
    public PageEmail pageEmail;
    public PageEmailContent pageEmailContent;
    public PageSettingSystem pageSettingSystem;
    public PagePvpTeam pagePvpTeam;
    public PagePvpFight pagePvpFight;
    public PageLeaderboard pageLeaderboard;
    public PageMissionInfo pageMissionInfo;
    public PageItemInfo pageItemInfo;
    public PageItemSell pageItemSell;
    public PageStarUpSuccess pageStarUpSuccess;
    public PageQualityUpSuccess pageQualityUpSuccess;
    public PageBlacksmith pageBlacksmith;
    public PageEquipAdvanceSuccess pageEquipAdvanceSuccess;
    public PageStore pageStore;
    public PageStoreItemInfo pageStoreItemInfo;
    public PageTalent pageTalent;
    public PageUpStarInfo pageUpStarInfo;
    public PageActivity pageActivity;
    public PageDailyTask pageDailyTask;
    public PagePicture pagePicture;
    public PageMopUp pageMopUp;
    public PageMidas pageMidas;
    public PageMidasRoom pageMidasRoom;
    public PageGetRedBag pageGetRedBag;
    public PageLucky pageLucky;
    public PageLuckyPreview pageLuckyPre;
    public PageGetHero pageGetHero;
    public PageBuyPower pageBuyPower;
    public PageHunt pageHunt;
    public PageFriends pageFriends;
    public PageCorrectSumIcon pageCorrectSumIcon;
    public PageSmashGoldEgg pageSmashGoldEgg;
    public PagePveTeam pagePveTeam;
    public PageHeroFeters pageHeroFeters;
    public PageGuildBossReWard pageGuildBossReWard;
    public PageCreateGuild pageCreateGuild;
    public PageHugemoneyFightState pageHugemoneyFightState;
    public PageHugemoneyTeamResult pageHugemoneyTeamResult;
    public PageHugemoneySendHero pageHugemoneySendHero;
    public PageHugemoneyShowHero pageHugemoneyShowHero;
    public PageCorrectGuildIcon pageCorrectGuildIcon;
    public PageGuildInformation pageGuildInformation;
    public PageFightBoss pageFightBoss;
    public PageGuildNHall pageGuildNHall;
    public PageManageMember pageManageMember;
    public PageGuildPray pageGuildPray;
    public PageGuildBossFightPanel pageGuildBossFightPanel;
    public PageGuildHall pageGuildHall;
    public PageGetInfo pageGetInfo;
    public PageStaffLevelUp pageStaffLevelUp;
    public PageEamilShowGood pageEamilShowGood;
    public PageAllStore pageAllStore;
    public PageGetReward pageGetReward;
    public PageRewardTitle pageRewardTitle;
    public PagePayActivity pagePayActivity;
    public PageGuildLog pageGuildLog;
    public PageLookInfo pageLookInfo;
    public PageChat pageChat;
    public PageQuickSell pageQuickSell;
    public Page30DaySignIn page30DaySignIn;
    public PageBaccarat pageBaccarat;
    public PageSendRedBag pageSendRedBag;
    public pageGuildFight pageGuildFights;
    public PageGuildRanking pageGuildRanking;
    public PageGuildProtoss pageGuildProtoss;
    public PageGuildProtossFightRecord pageGuildProtossFightRecord;
    public PageInduigeLogin pageInduigeLogin;
    public PagePurchaseGoldCoin pagePurchaseGoldCoin;
    public PageHugemoenyReward pageHugemoenyReward;
    /// <summary>
    /// The field has the same name as its type, which C# allows. Inside MainView the simple name
    /// PageHugemoneySelect resolves to this field, and static members of the type can still be
    /// reached through it because of the same-name rule for members and types.
    /// </summary>
    public PageHugemoneySelect PageHugemoneySelect;
    public PageHugemoneyOperationTeam pageHugemoneyOperationTeam;
    public PageShowEquipList pageShowEquipList;
    public PageBountyReward pageBountyReward;
    public PageShowBountyInfo pageShowBountyInfo;
    public PageRanking pageRanking;
    public Page30GetHero page30GetHero;
    public PageTuntableReward pageTuntableReward;
    public PageSevenGoodManners pageSevenGoodManners;
    public PageIAP pageIAP;
    public PageGodPvp pageGodPvp;
    public PageGodPvpFight pageGodPvpFight;
    public PageAllPvp pageAllPvp;
    public PageRob pageRob;
    public PageAllActivity pageAllActivity;
    public PageWorldFight pageWorldFight;
    public PageWorldFightEnd pageWorldFightEnd;
    public PageWorldFightRank pageWorldFightRank;
    public PageWorldFightPoint pageWorldFightPoint;
    public PageWorldFightField pageWorldFightField;
    public PageWorldBoss pageWorldBoss;
    public PageAuction pageAuction;
    public PageFriendInvite pageFriendInvite;
    public PageNewFirstPay pageNewFirstPay;
    public PageGetGoldEggReward pageGetGoldEggReward;
    public PageLuckDraw pageLuckDraw;
    public PageNewGetInfo pageNewGetInfo;
    public PageOnlineGift pageOnlineGift;
    public PageModuleOpenReward pageModuleOpenReward;
    public PageIntegralLucky pageIntegralLucky;
    public PageIntegralStore pageIntegralStore;
    public PageTimeLucky pageTimeLucky;
    public PageServerWelfare pageServerWelfare;
    public PageIntegralGift pageIntegralGift;
    public PageXuYuanChi pageXuYuanChi;
    public PageLHJ pageLHJ;
    public PageResFind pageResFind;
    public PageConvertStone pageConvertStone;
    public PageHeroReset pageHeroReset;
    public PageWorldFightLog pageWorldFightLog;
    public PageWash pageWash;
    public PageClimbTower pageClimbTower;
    public PageTitle pageTitle;
    public PageCombineExchange pageCombineExchange;
    public PageSerachTeam pageSerachTeam;
    /// <summary>
    /// The field has the same name as its type, like PageHugemoneySelect above. The matching
    /// context is the pageInvitedTeamContext property declared at the end of the class.
    /// </summary>
    public PageInvitedTeam PageInvitedTeam;

    /// <summary>
    /// This property is declared first but created last in the constructor. Like every context
    /// below, it has a public getter and a private setter, so only MainView code can assign it, and
    /// the constructor is the only place that does.
    /// </summary>
    public PageLightBattleContext pageLightBattleCtx
    {
        get;
        private set;
    }

    public PageCombineActivityContext pageCombineActivityCtx
    {
        get;
        private set;
    }

    /// <summary>
    /// Outside code reads this object through the getter and cannot assign a new one. Whatever
    /// state is stored in it therefore lasts as long as this MainView, because no code here
    /// replaces the instance after construction.
    /// </summary>
    public PageHeroContext pageHeroCtx
    {
        get;
        private set;
    }

    public PageOtherHeroContext pageOtherHeroCtx
    {
        get;
        private set;
    }

    public PageEquipContext pageEquipCtx
    {
        get;
        private set;
    }

    public PageLobbyContext pageLobbyCtx
    {
        get;
        private set;
    }

    public PageMissionContext pageMissionCtx
    {
        get;
        private set;
    }

    public PageLevelShortageContext pageLevelShortageCtx
    {
        get;
        private set;
    }

    public PageHeroChangeContext pageHeroChangeCtx
    {
        get;
        private set;
    }

    public PageBagContext pageBagCtx
    {
        get;
        private set;
    }

    public PageBottomContext pageBottomCtx
    {
        get;
        private set;
    }

    public PageUpLevelContext pageUpLevelCtx
    {
        get;
        private set;
    }

    public PagePvpContext pagePvpCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// From here on, many properties use an xContext name instead of pageXCtx, and their types drop
    /// the Page prefix. Searching for a page's state may therefore need both name forms.
    /// </summary>
    public SummonerInforContext summonerInforContext
    {
        get;
        private set;
    }
    public SummonerDetailContext summonerDetailContext
    {
        get;
        private set;
    }
    public DiamondExchangeContext diamondExchangeContext
    {
        get;
        private set;
    }
    public CorrectSummonerNameContext correctSummonerNameContext
    {
        get;
        private set;
    }
    /// <summary>
    /// No page field in this class has a matching name, yet the constructor still builds this
    /// object, so it is available even though MainView holds no page for it.
    /// </summary>
    public ExchangeCodeContext exchangeCodeContext
    {
        get;
        private set;
    }
    public CorrectSummonerIconContext correctSummonerIconContext
    {
        get;
        private set;
    }
    public EmailContext emailContext
    {
        get;
        private set;
    }
    public SimEmailContext simEmailContext
    {
        get;
        private set;
    }
    public PurchaseGoldCoinContext purchaseGoldCoinContext
    {
        get;
        private set;
    }
    public SettingSystemContext settingSystemContext
    {
        get;
        private set;
    }
    public PagePvpTeamContext pagePvpTeamCtx
    {
        get;
        private set;
    }
    public PagePvpFightContext pagePvpFightCtx
    {
        get;
        private set;
    }
    public PageLeaderboardContext pageLeaderboardCtx
    {
        get;
        private set;
    }
    public PageMissionInfoContext pageMissionInfoCtx
    {
        get;
        private set;
    }
    public SelectHeroStoneContext selectHeroStoneContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The property name starts with a capital letter while its type, showWishRewardContext, starts
    /// lowercase. This is the reverse of the surrounding members, and the constructor assigns it
    /// under the capitalised name.
    /// </summary>
    public showWishRewardContext ShowWishRewardContext
    {
        get;
        private set;
    }
    public WishRecordContext wishRecordContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The name and type differ here: PveTeamContext holds a HuntFightPageContext, and the
    /// constructor builds that type. Look for HuntFightPageContext when tracing what this property
    /// does.
    /// </summary>
    public HuntFightPageContext PveTeamContext
    {
        get;
        private set;
    }
    public GuildFightContext guildFightContext
    {
        get;
        private set;
    }
    public StarDetailContext starDetailContext
    {
        get;
        private set;
    }
    public StarTrekContext starTrekContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The type and the property end in Content, not Context, so a search for the Context suffix
    /// misses this member. The constructor still assigns it with the others.
    /// </summary>
    public MeiZuRewardContent meiZuRewardContent
    {
        get;
        private set;
    }
    public PageItemInfoContext pageItemInfoCtx
    {
        get;
        private set;
    }

    public PageItemSellContext pageItemSellCtx
    {
        get;
        private set;
    }
    public PageStarUpSuccessContext pageStarUpSuccessCtx
    {
        get;
        private set;
    }
    public PageQualityUpSuccessContext pageQualityUpSuccessCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// The type is spelled PageBlackSmithContext with a capital S, while the property and the
    /// pageBlacksmith field use a lowercase s. C# is case-sensitive, so each name must keep its own
    /// casing.
    /// </summary>
    public PageBlackSmithContext pageBlacksmithCtx
    {
        get;
        private set;
    }
    public PageEquipAdvanceSuccessContext pageEquipAdvanceSuccessCtx
    {
        get;
        private set;
    }
    public PageStoreContext pageStoreCtx
    {
        get;
        private set;
    }
    public PageStoreItemInfoContext pageStoreItemInfoCtx
    {
        get;
        private set;
    }
    public PageTalentContext pageTalentCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// This property spells out the Context suffix while its neighbours use Ctx. The naming varies
    /// across the class and has no effect on behaviour.
    /// </summary>
    public PageUpStarInfoContext pageUpStarInfoContext
    {
        get;
        private set;
    }
    public PageActivityContext pageActivityCtx
    {
        get;
        private set;
    }
    public PageDailyTaskContext pageDailyTaskCtx
    {
        get;
        private set;
    }
    public PagePictureContext pagePictureContext
    {
        get;
        private set;
    }
    public PageMopUpContext pageMopUpContext
    {
        get;
        private set;
    }
    public PageMidasContext pageMidasContext
    {
        get;
        private set;
    }
    public PageMidasRoomContext pageMidasRoomContext
    {
        get;
        private set;
    }
    public PageLuckyContext pageLuckyCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// The property name uses Pre, matching the pageLuckyPre field, while its type is
    /// PageLuckyPreviewContext.
    /// </summary>
    public PageLuckyPreviewContext pageLuckyPreCtx
    {
        get;
        private set;
    }
    public PageGetHeroContext pageGetHeroCtx
    {
        get;
        private set;
    }
    public PageBuyPowerContext pageBuyPowerCtx
    {
        get;
        private set;
    }
    public PageHuntContext pageHuntCtx
    {
        get;
        private set;
    }
    public PageFriendsContext pageFriendsCtx
    {
        get;
        private set;
    }
    public RedBagManageContext redBagManageContext
    {
        get;
        private set;
    }
    public BaccaratRankContext baccaratRankContext
    {
        get;
        private set;
    }
    /// <summary>
    /// No page field here shares this name. The constructor builds the object anyway, so readers
    /// always get a non-null instance.
    /// </summary>
    public PageTeamBuyContext pageTeamBuyContext
    {
        get;
        private set;
    }
    public BuyEquipContext buyEquipContext
    {
        get;
        private set;
    }
    public BaccaratRuleContext baccaratRuleContext
    {
        get;
        private set;
    }
    public SendRedBagContext sendRedBagContext
    {
        get;
        private set;
    }
    public PageFriendInviteContext pageFriendInviteContext
    {
        get;
        private set;
    }
    public BaccaratBigRewardContext baccaratBigRewardContext
    {
        get;
        private set;
    }
    /// <summary>
    /// This is the second member that ends in Content rather than Context. It is created in the
    /// constructor next to the other contexts.
    /// </summary>
    public BaccaratContent baccaratContent
    {
        get;
        private set;
    }
    public TuntableRewardContext tuntableRewardContext
    {
        get;
        private set;
    }

	public SevenGoodMannersContext sevenGoodMannersContext
	{
		get;
		private set;
	}

    public GuildBasicInforContext guildBasicInforContext
    {
        get;
        private set;
    }
    public CorrectGuildIconContext correctGuildIconContext
    {
        get;
        private set;
    }

    public FindGuildContext findGuildContext
    {
        get;
        private set;
    }
    public GuildHallContext guildHallContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The type and the property both end in Contex, without a final t. That exact spelling is
    /// needed wherever either is named.
    /// </summary>
    public GuildInformationContex guildInformationContex
    {
        get;
        private set;
    }
    public CorrectBuildNameContext correctBuildNameContext
    {
        get;
        private set;
    }
    public ManageMemberContext manageMemberContext
    {
        get;
        private set;
    }
    public PageGetInfoContext pageGetInfoContext
    {
        get;
        private set;
    }
    public GuildPrayContext guildPrayContext
    {
        get;
        private set;
    }
    /// <summary>
    /// No page field in this class carries this name, although the guild protoss pages have their
    /// own contexts. This object is built alongside them in the constructor.
    /// </summary>
    public ProtossRuleContext protossRuleContext
    {
        get;
        private set;
    }
    public SmashGoldEggContext smashGoldEggContext
    {
        get;
        private set;
    }
    public GetGoldEggRewardContext getGoldEggRewardContext
    {
        get;
        private set;
    }
    public CorrectSumIconContext correctSumIconContext
    {
        get;
        private set;
    }
    public GuildProtossContext guildProtossContext
    {
        get;
        private set;
    }
    public GuildProtossFightRecordContext guildProtossFightRecordContext
    {
        get;
        private set;
    }
    public HeroFetersContext heroFetersContext
    {
        get;
        private set;
    }
    public RankingContext rankingContext
    {
        get;
        private set;
    }
    public RewardGetHeroContext rewardGetHeroContext
    {
        get;
        private set;
    }
    public HugemoneyFightStateContext hugemoneyFightStateContext
    {
        get;
        private set;
    }
    public HugemoenyRewardContext hugemoenyRewardContext
    {
        get;
        private set;
    }
    public HugemoneyTeamResultContext hugemoneyTeamResultContext
    {
        get;
        private set;
    }
    public HugemoneySelectContext hugemoneySelectContext
    {
        get;
        private set;
    }
    public HugemoneyOperationTeamContext hugemoneyOperationTeamContext
    {
        get;
        private set;
    }
    public HugemoneySendHeroContext hugemoneySendHeroContext
    {
        get;
        private set;
    }
    public HugemoneyShowHeroContext hugemoneyShowHeroContext
    {
        get;
        private set;
    }
    /// <summary>
    /// No page field has a matching name. The object exists only as a property and is created with
    /// the other guild and hugemoney contexts.
    /// </summary>
    public PageGuildForcastRewardContext pageGuildForcastRewardContext
    {
        get;
        private set;
    }
    public LuckyTurntableContext luckyTurntableContext
    {
        get;
        private set;
    }
    public FightBossContext fightBossContext
    {
        get;
        private set;
    }
    public GuildBossReWardContext guildBossReWardContext
    {
        get;
        private set;
    }
    public GuildBossFightPanelContext guildBossFightPanelContext
    {
        get;
        private set;
    }
    public GuildLogContext guildLogContext
    {
        get;
        private set;
    }
    public GuildNHallContext guildNHallContext
    {
        get;
        private set;
    }
    public GuildRankingContext guildRankingContext
    {
        get;
        private set;
    }
    public EmailShowGoodContext emailShowGoodContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The property name drops the Page prefix that its type PageAllStoreContext keeps. The page
    /// itself is held in the pageAllStore field.
    /// </summary>
    public PageAllStoreContext allStoreContext
    {
        get;
        private set;
    }
    public PageAllActivityContext pageAllActivityContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The property name drops the Page prefix that its type PageGetRewardContext keeps. The
    /// matching page field is pageGetReward.
    /// </summary>
    public PageGetRewardContext getRewardCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// RewardTitleCtx is itself the type name, ending in Ctx instead of Context. The property uses
    /// the same spelling in lower camel case.
    /// </summary>
    public RewardTitleCtx rewardTitleCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// This property and the next two drop the page prefix in the property name while their types
    /// keep it.
    /// </summary>
    public PagePayActivityContext payActivityCtx
    {
        get;
        private set;
    }
    public PageLookInfoContext lookInfoCtx
    {
        get;
        private set;
    }
    public PageChatContext chatCtx
    {
        get;
        private set;
    }
    public PageQuickSellContext pageQuickSellContext
    {
        get;
        private set;
    }
    /// <summary>
    /// The property holds a Page30DaySignInContext; the type name contains Day but the property
    /// name does not. The page field is page30DaySignIn.
    /// </summary>
    public Page30DaySignInContext page30SignInCtx
    {
        get;
        private set;
    }
    public GetRedBagContext getRedBagContext
    {
        get;
        private set;
    }
    public NodeBreakSuccessContext nodeBreakSuccessContext
    {
        get;
        private set;
    }
    public PageShowEquipListContext pageShowEquipListCtx
    {
        get;
        private set;
    }
    public PageBountyRewardContext pageBountyRewardCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// The property name ends in Inf while its type, PageShowBountyInfoContext, and the
    /// pageShowBountyInfo field spell Info.
    /// </summary>
    public PageShowBountyInfoContext pageShowBountyInfCtx
    {
        get;
        private set;
    }
    public PageIAPContext pageIAPCtx
    {
        get;
        private set;

    }
    public PageGodPvpContext pageGodPvpCtx
    {
        get;
        private set;
    }
    public PageGodPvpFightContext pageGodPvpFightCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// Like the store and reward properties, this name drops the page prefix of its type
    /// PageAllPvpContext.
    /// </summary>
    public PageAllPvpContext allPvpCtx
    {
        get;
        private set;
    }

    public InduigeLoginContext induigeLoginContext 
    {
        get;
        private set;
    }
    public StaffLevelUpContext staffLevelUpContext 
    {
        get;
        private set;
    }
    /// <summary>
    /// No page field has a matching name. The constructor creates the object among the pvp and rob
    /// contexts.
    /// </summary>
    public PageRuleContext pageRuleCtx
    {
        get;
        private set;
    }

	/// <summary>
	/// The brace placement and tab indentation here and in the world fight block below are
	/// formatting only. These properties behave like the others.
	/// </summary>
	public PageRobContext pageRobCtx{
		get;
		private set;
	}
	public PageWorldFightContext pageWorldFightCtx
	{
		get;
		private set;
	}
	/// <summary>
	/// The property name pageWorldFighRankCtx lacks the t in Fight that its type
	/// PageWorldFightRankContext has. Call sites must use the property's own spelling.
	/// </summary>
	public PageWorldFightRankContext pageWorldFighRankCtx
	{
		get;
		private set;
	}
	public PageWorldFightPointContext pageWorldFightPointCtx
	{
		get;
		private set;
	}
	public PageWorldFightFieldContext pageWorldFightFieldCtx
	{
		get;
		private set;
	}
	public PageWorldFightEndContext pageWorldFightEndCtx
	{
		get;
		private set;
	}
	public PageWorldBossContext pageWorldBossCtx
	{
		get;
		private set;
	}
    public PageAuctionContext pageAuctionCtx
    {
        get;
        private set;
    }
    public PageNewFirstPayContext pageNewFirstPayCtx
    {
        get;
        private set;
    }
    public PageNewGetInfoContext pageNewGetInfoCtx
    {
        get;
        private set;
    }
    public PageOnlineGiftContext pageOnlineGiftCtx
    {
        get;
        private set;
    }
    public PageModuleOpenRewardContext pageModuleOpenRewardCtx
    {
        get;
        private set;
    }
    public PageIntegralLuckyContext pageIntegralLuckyCtx
    {
        get;
        private set;
    }
    public PageIntegralStoreContext pageIntegralStoreCtx
    {
        get;
        private set;
    }
    public PageTimeLuckyContext pageTimeLuckyCtx
    {
        get;
        private set;
    }
    public PageServerWelfareContext pageServerWelfareCtx
    {
        get;
        private set;
    }
    public PageXuYuanChiContext pageXuYuanChiCtx
    {
        get;
        private set;
    }
    public PageIntegralGiftContext pageIntegralGiftCtx
    {
        get;
        private set;
    }
    public PageLHJContext pageLHJCtx
    {
        get;
        private set;
    }
    public PageResFindContext pageResFindCtx
    {
        get;
        private set;
    }
    public PageConvertStoneContext pageConvertStoneCtx
    {
        get;
        private set;
    }
    public PageHeroResetContext pageHeroResetCtx
    {
        get;
        private set;
    }
    /// <summary>
    /// This property holds a WorldFightFieldLog. Unlike the others, its type name has no Context
    /// suffix, and it pairs by name with the pageWorldFightLog field rather than with
    /// pageWorldFightField.
    /// </summary>
    public WorldFightFieldLog pageWorldFightLogCtx
    {
        get;
        private set;
    }
    public PageWashContext pageWashCtx
    {
        get;
        private set;
    }
    public PageClimbTowerContext pageClimbTowerCtx
    {
        get;
        private set;
    }
    public PageTitleContext pageTitleCtx
    {
        get;
        private set;
    }
    public PageCombineExchangeContext pageCombineExchangeCtx
    {
        get;
        private set;
    }

    /// <summary>
    /// Creates every context property with its parameterless constructor and leaves the page fields
    /// untouched. No object receives a reference to MainView or to another context here, so any
    /// link between a page and its state must be made by code that reads these properties. If any
    /// context constructor throws, the MainView constructor fails and no MainView is produced.
    /// </summary>
    public MainView()
    {
        // This property is declared at the bottom of the class yet created first. In C#, where a
        // property is declared does not affect when the constructor assigns it.
        baseHeroFetersContext = new BaseHeroFetersContext();
        pageHeroCtx = new PageHeroContext();
        pageOtherHeroCtx = new PageOtherHeroContext();
        pageEquipCtx = new PageEquipContext();
        pageLobbyCtx = new PageLobbyContext();
        pageMissionCtx = new PageMissionContext();
        pageLevelShortageCtx = new PageLevelShortageContext();
        pageHeroChangeCtx = new PageHeroChangeContext();
        pageBagCtx = new PageBagContext();
        pageBottomCtx = new PageBottomContext();
        pageUpLevelCtx = new PageUpLevelContext();
        pagePvpCtx = new PagePvpContext();
        summonerInforContext = new SummonerInforContext();
        summonerDetailContext = new SummonerDetailContext();
        diamondExchangeContext = new DiamondExchangeContext();
        correctSummonerNameContext = new CorrectSummonerNameContext();
        exchangeCodeContext = new ExchangeCodeContext();
        correctSummonerIconContext = new CorrectSummonerIconContext();
        emailContext = new EmailContext();
        simEmailContext = new SimEmailContext();
        purchaseGoldCoinContext = new PurchaseGoldCoinContext();
        settingSystemContext = new SettingSystemContext();
        pagePvpTeamCtx = new PagePvpTeamContext();
        pagePvpFightCtx = new PagePvpFightContext();
        pageLeaderboardCtx = new PageLeaderboardContext();
        pageMissionInfoCtx = new PageMissionInfoContext();
        pageItemInfoCtx = new PageItemInfoContext();
        pageItemSellCtx = new PageItemSellContext();
        pageStarUpSuccessCtx = new PageStarUpSuccessContext();
        pageQualityUpSuccessCtx = new PageQualityUpSuccessContext();
        pageBlacksmithCtx = new PageBlackSmithContext();
        pageEquipAdvanceSuccessCtx = new PageEquipAdvanceSuccessContext();
        pageStoreCtx = new PageStoreContext();
        pageStoreItemInfoCtx = new PageStoreItemInfoContext();
        pageTalentCtx = new PageTalentContext();
        pageUpStarInfoContext = new PageUpStarInfoContext();
        pageActivityCtx = new PageActivityContext();
        pageDailyTaskCtx = new PageDailyTaskContext();
        pagePictureContext = new PagePictureContext();
        pageMopUpContext = new PageMopUpContext();
        pageMidasContext = new PageMidasContext();
        pageMidasRoomContext = new PageMidasRoomContext();
        pageLuckyCtx = new PageLuckyContext();
        pageLuckyPreCtx = new PageLuckyPreviewContext();
        pageGetHeroCtx = new PageGetHeroContext();
        pageBuyPowerCtx = new PageBuyPowerContext();
        pageHuntCtx = new PageHuntContext();
        pageFriendsCtx = new PageFriendsContext();
        // The guild contexts are created as a block. None is passed another as an argument, so
        // moving these lines changes only the order in which their constructors run.
        guildBasicInforContext = new GuildBasicInforContext();
        correctGuildIconContext = new CorrectGuildIconContext();
        findGuildContext = new FindGuildContext();
        guildHallContext = new GuildHallContext();
        guildInformationContex = new GuildInformationContex();
        correctBuildNameContext = new CorrectBuildNameContext();
        guildPrayContext = new GuildPrayContext();
        manageMemberContext = new ManageMemberContext();
        pageGetInfoContext = new PageGetInfoContext();
        fightBossContext = new FightBossContext();
        emailShowGoodContext = new EmailShowGoodContext();
        guildBossFightPanelContext = new GuildBossFightPanelContext();
        allStoreContext = new PageAllStoreContext();
        getRewardCtx = new PageGetRewardContext();
        rewardTitleCtx = new RewardTitleCtx();
        pageAllActivityContext = new PageAllActivityContext();
        guildBossReWardContext = new GuildBossReWardContext();
        guildLogContext = new GuildLogContext();
        guildNHallContext = new GuildNHallContext();
        guildRankingContext = new GuildRankingContext();
        payActivityCtx = new PagePayActivityContext();
        lookInfoCtx = new PageLookInfoContext();
        chatCtx = new PageChatContext();
        pageQuickSellContext = new PageQuickSellContext();
        page30SignInCtx = new Page30DaySignInContext();
        pageShowEquipListCtx = new PageShowEquipListContext();
        guildProtossContext = new GuildProtossContext();
        guildProtossFightRecordContext = new GuildProtossFightRecordContext();
        nodeBreakSuccessContext = new NodeBreakSuccessContext();
        pageTeamBuyContext = new PageTeamBuyContext();
        // Seven hugemoney contexts are created side by side. The reward one is spelled hugemoeny
        // in both its property and its type, so that spelling must be kept when referring to it.
        hugemoneyFightStateContext = new HugemoneyFightStateContext();
        hugemoenyRewardContext = new HugemoenyRewardContext();
        hugemoneyTeamResultContext = new HugemoneyTeamResultContext();
        hugemoneySelectContext = new HugemoneySelectContext();
        hugemoneyOperationTeamContext = new HugemoneyOperationTeamContext();
        hugemoneySendHeroContext = new HugemoneySendHeroContext();
        hugemoneyShowHeroContext = new HugemoneyShowHeroContext();
        pageGuildForcastRewardContext = new PageGuildForcastRewardContext();
        heroFetersContext = new HeroFetersContext();
        rankingContext = new RankingContext();
        selectHeroStoneContext = new SelectHeroStoneContext();
        protossRuleContext = new ProtossRuleContext();
        pageShowEquipListCtx = new PageShowEquipListContext();
        pageBountyRewardCtx = new PageBountyRewardContext();
        pageShowBountyInfCtx = new PageShowBountyInfoContext();
        staffLevelUpContext = new StaffLevelUpContext();
        PveTeamContext = new HuntFightPageContext();
        induigeLoginContext = new InduigeLoginContext();
        rewardGetHeroContext = new RewardGetHeroContext();
        redBagManageContext = new RedBagManageContext();
        baccaratRuleContext = new BaccaratRuleContext();
        sendRedBagContext = new SendRedBagContext();
        buyEquipContext = new BuyEquipContext();
        meiZuRewardContent = new MeiZuRewardContent();
        starDetailContext = new StarDetailContext();
        wishRecordContext = new WishRecordContext();
        guildFightContext = new GuildFightContext();
        ShowWishRewardContext = new showWishRewardContext();
        pageFriendInviteContext = new PageFriendInviteContext();
        correctSumIconContext = new CorrectSumIconContext();

        // Contexts for later features follow from here. They are added the same way as the earlier
        // ones: a new object assigned through the property's private setter.
        luckyTurntableContext = new LuckyTurntableContext();
        smashGoldEggContext = new SmashGoldEggContext();
        pageIAPCtx = new PageIAPContext();
        pagePvpFightCtx = new PagePvpFightContext();
        baccaratContent = new BaccaratContent();
        allPvpCtx = new PageAllPvpContext();
        pageGodPvpCtx = new PageGodPvpContext();
        getRedBagContext = new GetRedBagContext();
        pageGodPvpFightCtx = new PageGodPvpFightContext();
        sevenGoodMannersContext = new SevenGoodMannersContext();
        pageRuleCtx = new PageRuleContext();
        pageRobCtx = new PageRobContext();
		// The world fight contexts, tab indented like their declarations, are created together.
		// The related log property pageWorldFightLogCtx is built further down.
		pageWorldFightCtx = new PageWorldFightContext();
		pageWorldFighRankCtx = new PageWorldFightRankContext();
		pageWorldFightPointCtx = new PageWorldFightPointContext();
		pageWorldFightFieldCtx = new PageWorldFightFieldContext();
		pageWorldFightEndCtx = new PageWorldFightEndContext();
		pageWorldBossCtx = new PageWorldBossContext();
        pageAuctionCtx = new PageAuctionContext();
        pageNewFirstPayCtx = new PageNewFirstPayContext();
        pageNewGetInfoCtx = new PageNewGetInfoContext();
        pageOnlineGiftCtx = new PageOnlineGiftContext();
        pageModuleOpenRewardCtx = new PageModuleOpenRewardContext();
        pageIntegralLuckyCtx = new PageIntegralLuckyContext();
        pageIntegralStoreCtx = new PageIntegralStoreContext();
        tuntableRewardContext = new TuntableRewardContext();
        getGoldEggRewardContext = new GetGoldEggRewardContext();
        pageTimeLuckyCtx = new PageTimeLuckyContext();
        pageServerWelfareCtx = new PageServerWelfareContext();
        pageIntegralGiftCtx = new PageIntegralGiftContext();
        pageXuYuanChiCtx = new PageXuYuanChiContext();
        starTrekContext = new StarTrekContext();
        pageLHJCtx = new PageLHJContext();
        pageResFindCtx = new PageResFindContext();
        baccaratRankContext = new BaccaratRankContext();
        baccaratBigRewardContext = new BaccaratBigRewardContext();
        pageConvertStoneCtx = new PageConvertStoneContext();
        pageHeroCtx = new PageHeroContext();
        pageHeroResetCtx = new PageHeroResetContext();
        pageWorldFightLogCtx = new WorldFightFieldLog();
        pageWashCtx = new PageWashContext();
        pageClimbTowerCtx = new PageClimbTowerContext();
        pageCombineActivityCtx = new PageCombineActivityContext();
        pageTitleCtx = new PageTitleContext();
        pageCombineExchangeCtx = new PageCombineExchangeContext();
        // These two properties are declared after the constructor but set here. By name, they are
        // the context counterparts of the pageSerachTeam and PageInvitedTeam fields.
        pageSerachTeamContext = new PageSerachTeamContext();
        pageInvitedTeamContext = new PageInvitedTeamContext();
        // This property is created last though declared first among the properties. Nothing in
        // MainView reads it, so its position in this sequence has no effect within this class.
        pageLightBattleCtx = new PageLightBattleContext();
	}
    /// <summary>
    /// This property is declared after the constructor and assigned in it. Its name has no matching
    /// page field, while heroFetersContext and the pageHeroFeters field exist separately.
    /// </summary>
    public BaseHeroFetersContext baseHeroFetersContext
    { get; private set; }
    /// <summary>
    /// As with the next property, only the getter is public, so the instance made in the
    /// constructor is the one every caller sees.
    /// </summary>
    public PageSerachTeamContext pageSerachTeamContext
    { get; private set; }
    public PageInvitedTeamContext pageInvitedTeamContext
    { get; private set; }
}
