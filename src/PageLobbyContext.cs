/*
 * Holds the lobby page's bindable state and answers its button clicks. Each value lives in a
 * private readonly EZData Property<T> (or a Collection for the combine list). A public XxxProperty
 * accessor exposes that Property object, and a plain property reads and writes through GetValue
 * and SetValue. Click handlers take one of three routes: send a coded request through
 * HttpRequestControl, often with an "isGet" parameter; forward to the same-named handler on
 * MainPageMgr's pageLobby context; or open a page directly. Guild-gated handlers check UserMgr's
 * guildName first, and OnClickCombineActivity rebuilds the combine list with countdown strings.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// No constructor is declared, so every Property and the Collection come from field initializers.
/// Each bindable value therefore exists, holding its type's default, before anything reads or binds
/// to it.
/// </summary>
public class PageLobbyContext : Context
{
    /// <summary>
    /// Holds a nested PageChatContext as a single bindable value. Nothing in this class assigns it,
    /// so it stays at its default until outside code sets chatCtx.
    /// </summary>
    private readonly Property<PageChatContext> _privatechatCtxProperty = new Property<PageChatContext>();

    private readonly Property<string> _privateUserIdProperty = new Property<string>();

    /// <summary>
    /// Of all the *Lock flags declared here, OnClickLightBattle reads only LightBattleLock, and no
    /// method in this class writes any of them. The rest are plain storage for whatever sets and
    /// binds them.
    /// </summary>
    private readonly Property<bool> _privateTalentLockProperty = new Property<bool>();

    private readonly Property<bool> _privateDailyTaskLockProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowDetailProperty = new Property<bool>();

    private readonly Property<string> _privatePageFriendInviteNameProperty = new Property<string>();

    /// <summary>
    /// Like EmailRedPoint and ShowCombineRedpoint below, this flag is only stored here. No method
    /// in this class reads or writes it.
    /// </summary>
    private readonly Property<bool> _privateShowRedPointProperty = new Property<bool>();

    private readonly Property<bool> _privateIAPIsDoubleProperty = new Property<bool>();

    private readonly Property<string> _privateChatIconProperty = new Property<string>();

    private readonly Property<bool> _privateEmailRedPointProperty = new Property<bool>();

    private readonly Property<bool> _privateActivity2LockProperty = new Property<bool>();

    private readonly Property<bool> _privateActivity1LockProperty = new Property<bool>();

    private readonly Property<bool> _privatePVPLockProperty = new Property<bool>();

    private readonly Property<bool> _privateBlacksmithLockProperty = new Property<bool>();

    private readonly Property<bool> _privateHuntLockProperty = new Property<bool>();

    private readonly Property<bool> _privateMidasLockProperty = new Property<bool>();

    private readonly Property<bool> _privateLuckyLockProperty = new Property<bool>();

    private readonly Property<bool> _privateLightBattleLockProperty = new Property<bool>();

    private readonly Property<bool> _privateSocietyLockProperty = new Property<bool>();

    private readonly Property<bool> _privateFriendLockProperty = new Property<bool>();


    /// <summary>
    /// The IsShow* flags and the *Tip strings that follow are not touched by any handler in this
    /// class. They change only through their property setters.
    /// </summary>
    private readonly Property<bool> _privateIsShowNavigationProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShow30GetHeroProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowTaskTipProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowDoubleWarProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowDoublePvpProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowWorldFightProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowWorldFightLogProperty = new Property<bool>();

    private readonly Property<string> _privateWorldFightTipProperty = new Property<string>();

    private readonly Property<string> _privateWorldBossTipProperty = new Property<string>();

    private readonly Property<string> _privateLightBattleTipProperty = new Property<string>();

    private readonly Property<bool> _privateIsShowWorldBossProperty = new Property<bool>();

    private readonly Property<bool> _privateIsShowLightBattleProperty = new Property<bool>();

    private readonly Property<string> _privateActivityTimeProperty = new Property<string>();

    /// <summary>
    /// OnClickCombineActivity reads and flips this flag when there are two or more combine
    /// activities. It also pushes the new value into pageLobby.showCombine.SetActive, so the flag
    /// and that object's active state stay in step only when changed through that method.
    /// </summary>
    private readonly Property<bool> _privateShowCombineProperty = new Property<bool>();
    private readonly Property<string> _privateCombineIconProperty = new Property<string>();
    private readonly Property<string> _privateCombineNameProperty = new Property<string>();
    /// <summary>
    /// Rebuilt by OnClickCombineActivity each time the combine panel opens. A fresh list is copied
    /// into it with Tools.CopyContextList, and closing the panel leaves its contents as they were.
    /// </summary>
    private readonly Collection<CombineActivityItem> _privateCombineActivitys = new Collection<CombineActivityItem>(false);
    private readonly Property<bool> _privateShowCombineRedpointProperty = new Property<bool>();
    /// <summary>
    /// This class never writes this value. The per-activity countdowns go into each
    /// CombineActivityItem.TimeDown instead.
    /// </summary>
    private readonly Property<string> _privateCActivityTimeDownProperty = new Property<string>();

    private readonly Property<bool> _privateIsShowArrowProperty = new Property<bool>();
    /// <summary>
    /// This flag and the titlelabel, content and icon strings below are stored for binding only. No
    /// method in this class reads or writes them.
    /// </summary>
    private readonly Property<bool> _privatehavepictureProperty = new Property<bool>();

    private readonly Property<string> _privatetitlelabelaProperty = new Property<string>();

    private readonly Property<string> _privatecontentaProperty = new Property<string>();

    private readonly Property<string> _privatetitlelabelbProperty = new Property<string>();

    private readonly Property<string> _privatecontentBProperty = new Property<string>();

    private readonly Property<string> _privateiconTypeProperty = new Property<string>();

    private readonly Property<string> _privateiconNameProperty = new Property<string>();

    private readonly Property<bool> _privateIsEquipProperty = new Property<bool>();

    private readonly Property<bool> _privateIsCommonProperty = new Property<bool>();

    private readonly Property<bool> _privateIsUImainProperty = new Property<bool>();

    /// <summary>
    /// The Page*Name strings and AuctionName are held here for binding. None of the click handlers
    /// consult them; the handlers use fixed request codes or page names instead.
    /// </summary>
    private readonly Property<string> _privatePagePayActNameProperty = new Property<string>();

    private readonly Property<string> _privatePage30DaySingInNameProperty = new Property<string>();

    private readonly Property<string> _privatePageIAPNameProperty = new Property<string>();

    private readonly Property<string> _privateAuctionNameProperty = new Property<string>();

    private readonly Property<string> _privatePage30GetHeroNameProperty = new Property<string>();

    private readonly Property<string> _privatePageSevenGoodMannersNameProperty = new Property<string>();

    private readonly Property<string> _privatePageModuleOpenRewardNameProperty = new Property<string>();

    private readonly Property<string> _privatePageNewFirstPayNameProperty = new Property<string>();

    private readonly Property<string> _privatePageOnlineGiftNameProperty = new Property<string>();

    private readonly Property<string> _privatePageLuckyTurntableNameProperty = new Property<string>();

    private readonly Property<string> _privatePageSmashGoldEggNameProperty = new Property<string>();

    private readonly Property<string> _privatePageStaffLevelUpNameProperty = new Property<string>();

    private readonly Property<string> _privatePageIntegralLuckyNameProperty = new Property<string>();

    private readonly Property<string> _privatePageIntegralStoreNameProperty = new Property<string>();

    private readonly Property<string> _privatePageGetRedBagNameProperty = new Property<string>();

    private readonly Property<string> _privatePageTimeLuckyNameProperty = new Property<string>();

    private readonly Property<string> _privatePageResFindNameProperty = new Property<string>();

    private readonly Property<string> _privatePageXuYuanChiNameProperty = new Property<string>();

    private readonly Property<string> _privatePageBaccaratNameProperty = new Property<string>();

    private readonly Property<string> _privatePageServerWelfareNameProperty = new Property<string>();

    private readonly Property<string> _privatePageIntegralGiftNameProperty = new Property<string>();

    private readonly Property<string> _privatePageLHJNameProperty = new Property<string>();

    private readonly Property<string> _privatePageRedBagManageNameProperty = new Property<string>();

    private readonly Property<string> _privatePageCombineExchangeNameProperty = new Property<string>();

    #region chatCtx

    /// <summary>
    /// This accessor returns the Property object rather than its value. Code that needs to observe
    /// the value can take the object, while chatCtx below reads and writes through it. The same
    /// pattern repeats for every value in this class.
    /// </summary>
    public Property<PageChatContext> chatCtxProperty => _privatechatCtxProperty;

    /// <summary>
    /// Setting this swaps the whole nested context held by the Property. It does not change fields
    /// inside the previous PageChatContext.
    /// </summary>
    public PageChatContext chatCtx
    {
        get { return chatCtxProperty.GetValue(); }
        set { chatCtxProperty.SetValue(value); }
    }

    #endregion

    #region UserId

    public Property<string> UserIdProperty => _privateUserIdProperty;

    public string UserId
    {
        get { return UserIdProperty.GetValue(); }
        set { UserIdProperty.SetValue(value); }
    }

    #endregion

    #region TalentLock

    /// <summary>
    /// Like the other lock properties, this one holds no logic of its own. Writing it only calls
    /// SetValue on the backing Property.
    /// </summary>
    public Property<bool> TalentLockProperty => _privateTalentLockProperty;

    public bool TalentLock
    {
        get { return TalentLockProperty.GetValue(); }
        set { TalentLockProperty.SetValue(value); }
    }

    #endregion

    #region DailyTaskLock

    public Property<bool> DailyTaskLockProperty => _privateDailyTaskLockProperty;

    public bool DailyTaskLock
    {
        get { return DailyTaskLockProperty.GetValue(); }
        set { DailyTaskLockProperty.SetValue(value); }
    }

    #endregion

    #region IsShowDetail

    public Property<bool> IsShowDetailProperty => _privateIsShowDetailProperty;

    public bool IsShowDetail
    {
        get { return IsShowDetailProperty.GetValue(); }
        set { IsShowDetailProperty.SetValue(value); }
    }

    #endregion

    #region PageFriendInviteName

    public Property<string> PageFriendInviteNameProperty => _privatePageFriendInviteNameProperty;

    public string PageFriendInviteName
    {
        get { return PageFriendInviteNameProperty.GetValue(); }
        set { PageFriendInviteNameProperty.SetValue(value); }
    }

    #endregion

    #region ShowRedPoint

    public Property<bool> ShowRedPointProperty => _privateShowRedPointProperty;

    public bool ShowRedPoint
    {
        get { return ShowRedPointProperty.GetValue(); }
        set { ShowRedPointProperty.SetValue(value); }
    }

    #endregion

    #region IAPIsDouble

    public Property<bool> IAPIsDoubleProperty => _privateIAPIsDoubleProperty;

    public bool IAPIsDouble
    {
        get { return IAPIsDoubleProperty.GetValue(); }
        set { IAPIsDoubleProperty.SetValue(value); }
    }

    #endregion

    #region ChatIcon

    public Property<string> ChatIconProperty => _privateChatIconProperty;

    public string ChatIcon
    {
        get { return ChatIconProperty.GetValue(); }
        set { ChatIconProperty.SetValue(value); }
    }

    #endregion

    #region EmailRedPoint

    public Property<bool> EmailRedPointProperty => _privateEmailRedPointProperty;

    public bool EmailRedPoint
    {
        get { return EmailRedPointProperty.GetValue(); }
        set { EmailRedPointProperty.SetValue(value); }
    }

    #endregion

    #region Activity2Lock

    public Property<bool> Activity2LockProperty => _privateActivity2LockProperty;

    public bool Activity2Lock
    {
        get { return Activity2LockProperty.GetValue(); }
        set { Activity2LockProperty.SetValue(value); }
    }

    #endregion

    #region Activity1Lock

    public Property<bool> Activity1LockProperty => _privateActivity1LockProperty;

    public bool Activity1Lock
    {
        get { return Activity1LockProperty.GetValue(); }
        set { Activity1LockProperty.SetValue(value); }
    }

    #endregion

    #region PVPLock

    public Property<bool> PVPLockProperty => _privatePVPLockProperty;

    public bool PVPLock
    {
        get { return PVPLockProperty.GetValue(); }
        set { PVPLockProperty.SetValue(value); }
    }

    #endregion

    #region BlacksmithLock

    public Property<bool> BlacksmithLockProperty => _privateBlacksmithLockProperty;

    public bool BlacksmithLock
    {
        get { return BlacksmithLockProperty.GetValue(); }
        set { BlacksmithLockProperty.SetValue(value); }
    }

    #endregion

    #region HuntLock

    public Property<bool> HuntLockProperty => _privateHuntLockProperty;

    public bool HuntLock
    {
        get { return HuntLockProperty.GetValue(); }
        set { HuntLockProperty.SetValue(value); }
    }

    #endregion

    #region MidasLock

    public Property<bool> MidasLockProperty => _privateMidasLockProperty;

    public bool MidasLock
    {
        get { return MidasLockProperty.GetValue(); }
        set { MidasLockProperty.SetValue(value); }
    }

    #endregion

    #region LuckyLock

    public Property<bool> LuckyLockProperty => _privateLuckyLockProperty;

    public bool LuckyLock
    {
        get { return LuckyLockProperty.GetValue(); }
        set { LuckyLockProperty.SetValue(value); }
    }

    #endregion

    #region LightBattleLock

    /// <summary>
    /// OnClickLightBattle reads this property. While it is true, that handler shows a tip and
    /// returns without sending its request.
    /// </summary>
    public Property<bool> LightBattleLockProperty => _privateLightBattleLockProperty;

    public bool LightBattleLock
    {
        get { return LightBattleLockProperty.GetValue(); }
        set { LightBattleLockProperty.SetValue(value); }
    }

    #endregion

    #region SocietyLock

    public Property<bool> SocietyLockProperty => _privateSocietyLockProperty;

    public bool SocietyLock
    {
        get { return SocietyLockProperty.GetValue(); }
        set { SocietyLockProperty.SetValue(value); }
    }

    #endregion

    #region FriendLock

    public Property<bool> FriendLockProperty => _privateFriendLockProperty;

    public bool FriendLock
    {
        get { return FriendLockProperty.GetValue(); }
        set { FriendLockProperty.SetValue(value); }
    }

    #endregion


    #region IsShowNavigation

    public Property<bool> IsShowNavigationProperty => _privateIsShowNavigationProperty;

    public bool IsShowNavigation
    {
        get { return IsShowNavigationProperty.GetValue(); }
        set { IsShowNavigationProperty.SetValue(value); }
    }

    #endregion

    #region IsShow30GetHero

    public Property<bool> IsShow30GetHeroProperty => _privateIsShow30GetHeroProperty;

    public bool IsShow30GetHero
    {
        get { return IsShow30GetHeroProperty.GetValue(); }
        set { IsShow30GetHeroProperty.SetValue(value); }
    }

    #endregion

    #region IsShowTaskTip

    public Property<bool> IsShowTaskTipProperty => _privateIsShowTaskTipProperty;

    public bool IsShowTaskTip
    {
        get { return IsShowTaskTipProperty.GetValue(); }
        set { IsShowTaskTipProperty.SetValue(value); }
    }

    #endregion

    #region IsShowDoubleWar

    public Property<bool> IsShowDoubleWarProperty => _privateIsShowDoubleWarProperty;

    public bool IsShowDoubleWar
    {
        get { return IsShowDoubleWarProperty.GetValue(); }
        set { IsShowDoubleWarProperty.SetValue(value); }
    }

    #endregion

    #region IsShowDoublePvp

    public Property<bool> IsShowDoublePvpProperty => _privateIsShowDoublePvpProperty;

    public bool IsShowDoublePvp
    {
        get { return IsShowDoublePvpProperty.GetValue(); }
        set { IsShowDoublePvpProperty.SetValue(value); }
    }

    #endregion

    #region IsShowWorldFight

    public Property<bool> IsShowWorldFightProperty => _privateIsShowWorldFightProperty;

    public bool IsShowWorldFight
    {
        get { return IsShowWorldFightProperty.GetValue(); }
        set { IsShowWorldFightProperty.SetValue(value); }
    }

    #endregion

    #region IsShowWorldFightLog

    public Property<bool> IsShowWorldFightLogProperty => _privateIsShowWorldFightLogProperty;

    public bool IsShowWorldFightLog
    {
        get { return IsShowWorldFightLogProperty.GetValue(); }
        set { IsShowWorldFightLogProperty.SetValue(value); }
    }

    #endregion

    #region WorldFightTip

    public Property<string> WorldFightTipProperty => _privateWorldFightTipProperty;

    public string WorldFightTip
    {
        get { return WorldFightTipProperty.GetValue(); }
        set { WorldFightTipProperty.SetValue(value); }
    }

    #endregion

    #region WorldBossTip

    public Property<string> WorldBossTipProperty => _privateWorldBossTipProperty;

    public string WorldBossTip
    {
        get { return WorldBossTipProperty.GetValue(); }
        set { WorldBossTipProperty.SetValue(value); }
    }

    #endregion

    #region LightBattleTip

    public Property<string> LightBattleTipProperty => _privateLightBattleTipProperty;

    public string LightBattleTip
    {
        get { return LightBattleTipProperty.GetValue(); }
        set { LightBattleTipProperty.SetValue(value); }
    }

    #endregion

    #region IsShowWorldBoss

    public Property<bool> IsShowWorldBossProperty => _privateIsShowWorldBossProperty;

    public bool IsShowWorldBoss
    {
        get { return IsShowWorldBossProperty.GetValue(); }
        set { IsShowWorldBossProperty.SetValue(value); }
    }

    #endregion

    #region IsShowLightBattle

    public Property<bool> IsShowLightBattleProperty => _privateIsShowLightBattleProperty;

    public bool IsShowLightBattle
    {
        get { return IsShowLightBattleProperty.GetValue(); }
        set { IsShowLightBattleProperty.SetValue(value); }
    }

    #endregion

    #region ActivityTime

    public Property<string> ActivityTimeProperty => _privateActivityTimeProperty;

    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }

    #endregion

    #region ShowCombine

    public Property<bool> ShowCombineProperty => _privateShowCombineProperty;

    /// <summary>
    /// OnClickCombineActivity toggles this value with ShowCombine = !ShowCombine. An outside write
    /// here does not update pageLobby.showCombine, so the flag and that object's active state can
    /// drift apart.
    /// </summary>
    public bool ShowCombine
    {
        get { return ShowCombineProperty.GetValue(); }
        set { ShowCombineProperty.SetValue(value); }
    }

    #endregion

    #region CombineIcon
    public Property<string> CombineIconProperty => _privateCombineIconProperty;

    public string CombineIcon
    {
        get { return CombineIconProperty.GetValue(); }
        set { CombineIconProperty.SetValue(value); }
    }
    #endregion

    #region CombineName
    public Property<string> CombineNameProperty => _privateCombineNameProperty;
    
    public string CombineName
    {
        get { return CombineNameProperty.GetValue(); }
        set { CombineNameProperty.SetValue(value); }
    }
    #endregion

    /// <summary>
    /// Only a getter is exposed, so callers can change the items but cannot replace the Collection
    /// instance itself.
    /// </summary>
    public Collection<CombineActivityItem> CombineActivitys => _privateCombineActivitys;

    #region ShowCombineRedpoint
    public Property<bool> ShowCombineRedpointProperty => _privateShowCombineRedpointProperty;

    public bool ShowCombineRedpoint
    {
        get { return ShowCombineRedpointProperty.GetValue(); }
        set { ShowCombineRedpointProperty.SetValue(value); }
    }
    #endregion

    #region CActivityTimeDown
    public Property<string> CActivityTimeDownProperty => _privateCActivityTimeDownProperty;

    public string CActivityTimeDown
    {
        get { return CActivityTimeDownProperty.GetValue(); }
        set { CActivityTimeDownProperty.SetValue(value); }
    }
    #endregion

    #region IsShowArrow
    public Property<bool> IsShowArrowProperty => _privateIsShowArrowProperty;

    public bool IsShowArrow
    {
        get { return IsShowArrowProperty.GetValue(); }
        set { IsShowArrowProperty.SetValue(value); }
    }
    #endregion

    #region havepicture
    public Property<bool> havepictureProperty => _privatehavepictureProperty;

    public bool havepicture
    {
        get { return havepictureProperty.GetValue(); }
        set { havepictureProperty.SetValue(value); }
    }
    #endregion

    #region titlelabela
    public Property<string> titlelabelaProperty => _privatetitlelabelaProperty;

    public string titlelabela
    {
        get { return titlelabelaProperty.GetValue(); }
        set { titlelabelaProperty.SetValue(value); }
    }
    #endregion

    #region contenta
    public Property<string> contentaProperty => _privatecontentaProperty;

    public string contenta
    {
        get { return contentaProperty.GetValue(); }
        set { contentaProperty.SetValue(value); }
    }
    #endregion

    #region titlelabelb
    public Property<string> titlelabelbProperty => _privatetitlelabelbProperty;

    public string titlelabelb
    {
        get { return titlelabelbProperty.GetValue(); }
        set { titlelabelbProperty.SetValue(value); }
    }
    #endregion

    #region contentB
    public Property<string> contentBProperty => _privatecontentBProperty;

    public string contentB
    {
        get { return contentBProperty.GetValue(); }
        set { contentBProperty.SetValue(value); }
    }
    #endregion

    #region iconType
    public Property<string> iconTypeProperty => _privateiconTypeProperty;

    public string iconType
    {
        get { return iconTypeProperty.GetValue(); }
        set { iconTypeProperty.SetValue(value); }
    }
    #endregion

    #region iconName
    public Property<string> iconNameProperty => _privateiconNameProperty;

    public string iconName
    {
        get { return iconNameProperty.GetValue(); }
        set { iconNameProperty.SetValue(value); }
    }
    #endregion

    #region IsEquip
    public Property<bool> IsEquipProperty => _privateIsEquipProperty;

    public bool IsEquip
    {
        get { return IsEquipProperty.GetValue(); }
        set { IsEquipProperty.SetValue(value); }
    }
    #endregion

    #region IsCommon
    public Property<bool> IsCommonProperty => _privateIsCommonProperty;

    public bool IsCommon
    {
        get { return IsCommonProperty.GetValue(); }
        set { IsCommonProperty.SetValue(value); }
    }
    #endregion

    #region IsUImain
    public Property<bool> IsUImainProperty => _privateIsUImainProperty;

    public bool IsUImain
    {
        get { return IsUImainProperty.GetValue(); }
        set { IsUImainProperty.SetValue(value); }
    }
    #endregion

    #region PagePayActName

    public Property<string> PagePayActNameProperty => _privatePagePayActNameProperty;

    public string PagePayActName
    {
        get { return PagePayActNameProperty.GetValue(); }
        set { PagePayActNameProperty.SetValue(value); }
    }

    #endregion

    #region Page30DaySingInName

    public Property<string> Page30DaySingInNameProperty => _privatePage30DaySingInNameProperty;

    public string Page30DaySingInName
    {
        get { return Page30DaySingInNameProperty.GetValue(); }
        set { Page30DaySingInNameProperty.SetValue(value); }
    }

    #endregion

    #region PageIAPName

    public Property<string> PageIAPNameProperty => _privatePageIAPNameProperty;

    public string PageIAPName
    {
        get { return PageIAPNameProperty.GetValue(); }
        set { PageIAPNameProperty.SetValue(value); }
    }

    #endregion

    #region AuctionName

    public Property<string> AuctionNameProperty => _privateAuctionNameProperty;

    public string AuctionName
    {
        get { return AuctionNameProperty.GetValue(); }
        set { AuctionNameProperty.SetValue(value); }
    }

    #endregion

    #region Page30GetHeroName

    public Property<string> Page30GetHeroNameProperty => _privatePage30GetHeroNameProperty;

    public string Page30GetHeroName
    {
        get { return Page30GetHeroNameProperty.GetValue(); }
        set { Page30GetHeroNameProperty.SetValue(value); }
    }

    #endregion

    #region PageSevenGoodMannersName

    public Property<string> PageSevenGoodMannersNameProperty => _privatePageSevenGoodMannersNameProperty;

    public string PageSevenGoodMannersName
    {
        get { return PageSevenGoodMannersNameProperty.GetValue(); }
        set { PageSevenGoodMannersNameProperty.SetValue(value); }
    }

    #endregion

    #region PageModuleOpenRewardName

    public Property<string> PageModuleOpenRewardNameProperty => _privatePageModuleOpenRewardNameProperty;

    public string PageModuleOpenRewardName
    {
        get { return PageModuleOpenRewardNameProperty.GetValue(); }
        set { PageModuleOpenRewardNameProperty.SetValue(value); }
    }

    #endregion

    #region PageNewFirstPayName

    public Property<string> PageNewFirstPayNameProperty => _privatePageNewFirstPayNameProperty;

    public string PageNewFirstPayName
    {
        get { return PageNewFirstPayNameProperty.GetValue(); }
        set { PageNewFirstPayNameProperty.SetValue(value); }
    }

    #endregion

    #region PageOnlineGiftNameProperty

    public Property<string> PageOnlineGiftNameProperty => _privatePageOnlineGiftNameProperty;

    public string PageOnlineGiftName
    {
        get { return PageOnlineGiftNameProperty.GetValue(); }
        set { PageOnlineGiftNameProperty.SetValue(value); }
    }

    #endregion

    #region PageLuckyTurntableNameProperty

    public Property<string> PageLuckyTurntableNameProperty => _privatePageLuckyTurntableNameProperty;

    public string PageLuckyTurntableName
    {
        get { return PageLuckyTurntableNameProperty.GetValue(); }
        set { PageLuckyTurntableNameProperty.SetValue(value); }
    }

    #endregion

    #region PageSmashGoldEggNameProperty

    public Property<string> PageSmashGoldEggNameProperty => _privatePageSmashGoldEggNameProperty;

    public string PageSmashGoldEggName
    {
        get { return PageSmashGoldEggNameProperty.GetValue(); }
        set { PageSmashGoldEggNameProperty.SetValue(value); }
    }

    #endregion

    #region PageStaffLevelUpNameProperty

    public Property<string> PageStaffLevelUpNameProperty => _privatePageStaffLevelUpNameProperty;

    public string PageStaffLevelUpName
    {
        get { return PageStaffLevelUpNameProperty.GetValue(); }
        set { PageStaffLevelUpNameProperty.SetValue(value); }
    }

    #endregion

    #region PageIntegralLuckyNameProperty

    public Property<string> PageIntegralLuckyNameProperty => _privatePageIntegralLuckyNameProperty;

    public string PageIntegralLuckyName
    {
        get { return PageIntegralLuckyNameProperty.GetValue(); }
        set { PageIntegralLuckyNameProperty.SetValue(value); }
    }

    #endregion
    #region PageIntegralStoreNameProperty

    public Property<string> PageIntegralStoreNameProperty => _privatePageIntegralStoreNameProperty;

    public string PageIntegralStoreName
    {
        get { return PageIntegralStoreNameProperty.GetValue(); }
        set { PageIntegralStoreNameProperty.SetValue(value); }
    }

    #endregion

    #region PageGetRedBagNameProperty

    public Property<string> PageGetRedBagNameProperty => _privatePageGetRedBagNameProperty;

    public string PageGetRedBagName
    {
        get { return PageGetRedBagNameProperty.GetValue(); }
        set { PageGetRedBagNameProperty.SetValue(value); }
    }

    #endregion

    #region PageTimeLuckyNameProperty

    public Property<string> PageTimeLuckyNameProperty => _privatePageTimeLuckyNameProperty;

    public string PageTimeLuckyName
    {
        get { return PageTimeLuckyNameProperty.GetValue(); }
        set { PageTimeLuckyNameProperty.SetValue(value); }
    }

    #endregion

    #region PageResFindNameProperty

    public Property<string> PageResFindNameProperty => _privatePageResFindNameProperty;

    public string PageResFindName
    {
        get { return PageResFindNameProperty.GetValue(); }
        set { PageResFindNameProperty.SetValue(value); }
    }

    #endregion

    #region PageXuYuanChiNameProperty

    public Property<string> PageXuYuanChiNameProperty => _privatePageXuYuanChiNameProperty;

    public string PageXuYuanChiName
    {
        get { return PageXuYuanChiNameProperty.GetValue(); }
        set { PageXuYuanChiNameProperty.SetValue(value); }
    }

    #endregion

    #region PageBaccaratNameProperty

    public Property<string> PageBaccaratNameProperty => _privatePageBaccaratNameProperty;

    public string PageBaccaratName
    {
        get { return PageBaccaratNameProperty.GetValue(); }
        set { PageBaccaratNameProperty.SetValue(value); }
    }

    #endregion

    #region PageServerWelfareNameProperty

    public Property<string> PageServerWelfareNameProperty => _privatePageServerWelfareNameProperty;

    public string PageServerWelfareName
    {
        get { return PageServerWelfareNameProperty.GetValue(); }
        set { PageServerWelfareNameProperty.SetValue(value); }
    }

    #endregion

    #region PageIntegralGiftNameProperty

    public Property<string> PageIntegralGiftNameProperty => _privatePageIntegralGiftNameProperty;

    public string PageIntegralGiftName
    {
        get { return PageIntegralGiftNameProperty.GetValue(); }
        set { PageIntegralGiftNameProperty.SetValue(value); }
    }

    #endregion

    #region PageLHJNameProperty

    public Property<string> PageLHJNameProperty => _privatePageLHJNameProperty;

    public string PageLHJName
    {
        get { return PageLHJNameProperty.GetValue(); }
        set { PageLHJNameProperty.SetValue(value); }
    }

    #endregion

    #region PageRedBagManageNameProperty

    public Property<string> PageRedBagManageNameProperty => _privatePageRedBagManageNameProperty;

    public string PageRedBagManageName
    {
        get { return PageRedBagManageNameProperty.GetValue(); }
        set { PageRedBagManageNameProperty.SetValue(value); }
    }

    #endregion

    #region PageCombineExchangeNameProperty
    public Property<string> PageCombineExchangeNameProperty => _privatePageCombineExchangeNameProperty;

    public string PageCombineExchangeName
    {
        get { return PageCombineExchangeNameProperty.GetValue(); }
        set { PageCombineExchangeNameProperty.SetValue(value); }
    }
    #endregion

    #region
    /// <summary>
    /// Branches on the teaching-step flag first. During a teaching step it sends request 2035 and
    /// never looks at the guild. Outside one, a player with no guild gets a tip, and request 7305
    /// goes out only if a guild name is set.
    /// </summary>
    public void OnClickWorldFight()
    {
        if (MonoSingleton<TeachManager>.instance.isTeachStep)
        {
            // This checks existence instead of going through instance. When no MainPageMgr exists,
            // a teaching-step click does nothing at all.
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2035", null);
            }
        }
        else
        {
            // The guild name is looked up with UserKey.guildName converted to a string key. Both
            // null and "" count as having no guild.
            if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
            {
                // The tip text goes through LocalizationMgr before display. The early return then
                // keeps request 7305 from being sent.
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请加入战队！"));
                return;
            }
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7305", null);
        }
        
    }

    /// <summary>
    /// Applies the same guild check as OnClickWorldFight but has no teaching-step branch. With a
    /// guild set it sends request 7323, and without one it shows the localized tip.
    /// </summary>
    public void OnClickWorldFightLog()
    {
        
        if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请加入战队！"));
        }
        else
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest ("7323", null);
        }
        
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 11001 on every click with no parameters, with no lock or guild check.
    /// </summary>
    public void OnClickWorldBoss()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("11001", null);
    }
    #endregion

    #region
    /// <summary>
    /// While LightBattleLock is set, MainPageMgr.ModuleIsOpen is asked about "PageLightBattle". The
    /// tip it writes back through the ref argument is shown, and request 12301 is not sent. When
    /// the lock is clear the request goes out directly.
    /// </summary>
    public void OnClickLightBattle()
    {
        if (LightBattleLock)
        {
            // Starts as string.Empty and is passed by ref, so ModuleIsOpen can replace it with the
            // text to show.
            var tip = string.Empty;
            var result = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageLightBattle", ref tip);
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(tip);
            return;
        }

        MonoSingleton<HttpRequestControl>.instance.SendRequest ("12301", null);
    }
    #endregion

    #region
    public void OnClickAuction()
    {
        // Opens the auction page directly through MainPageMgr with the arguments true and 2. No
        // request is sent from here.
        MonoSingleton<MainPageMgr>.instance.BringPageAuction (true, 2);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8013 with isGet set to the int 0. OnClick30GetHero and the 8903, 8904 and 8909
    /// handlers pass isGet as the string "0" instead.
    /// </summary>
    public void OnClickModuleOpen()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8013", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Same shape as OnClickModuleOpen, with request 8012 and isGet as the int 0.
    /// </summary>
    public void OnClickOnlineReward()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add ("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8012", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// This is a pure forwarder: it calls the same-named handler on MainPageMgr's context pageLobby
    /// and holds no logic itself. The other forwarders below follow the same pattern.
    /// </summary>
    public void OnClickHero()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickHero();
    }
    #endregion

    #region
    public void OnClickMission()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickMission();
    }
    #endregion

    #region
    public void OnClickBag()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickBag();
    }
    #endregion

    #region
    public void OnClickPicture()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickPicture();
    }
    #endregion

    #region
    public void OnClickQuality()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickQuality();
    }
    #endregion

    #region
    public void OnClickPvp()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickPvp();
    }
    #endregion
    #region
    /// <summary>
    /// Sends request 8011 only when fetchDays is non-empty and parses to less than 30. For example,
    /// "12" sends, while "30" or "" does nothing. The IsNullOrEmpty test short-circuits, so
    /// int.Parse never sees an empty value. A non-empty value must parse as an int.
    /// </summary>
    public void OnClick30GetHero()
    {
        if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
        {
            var parames = new Dictionary<string, object>();
            // isGet is stored as the string "0" through the indexer. The ModuleOpen and
            // OnlineReward handlers add it as the int 0.
            parames["isGet"] = "0";
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8011", parames);   
        }
    }
    #endregion
    #region
    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTeam();
    }
    #endregion

    #region
    public void OnClickBlacksmith()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickBlacksmith();
    }
    #endregion

    #region
    public void OnClickStore()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickStore();
    }
    #endregion

    #region
    public void OnClickChat()
    {
        // Opens the chat page directly with false, "2" and four empty strings. It does not use
        // chatCtx and sends no request.
        MonoSingleton<MainPageMgr>.instance.BringPageChat(false, "2", string.Empty, string.Empty, string.Empty, string.Empty);
    }
    #endregion

    #region
    public void OnClickPayActivity()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickPayActivity();
    }
    #endregion

    #region
    public void OnClickRanking()
    {
        // Sends request 1017 with no parameters on every click.
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("1017", null);
    }
    #endregion

    #region
    public void OnClickDailyTask()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickDailyTask();
    }
    #endregion

    #region
    public void OnClickLucky()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickLucky();
    }
    #endregion

    #region OnCLickBuyEquipMement
    public void OnCLickBuyEquipMement()
    {
        // Opens the buy-equipment page directly with the argument true.
        MonoSingleton<MainPageMgr>.instance.BringPageBuyEquip(true);
    }
    #endregion

    #region 
    public void OnClikEmail()
    {
        // Sends request 5000 with no parameters.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("5000", null);
    }
    #endregion

    #region
    public void OnClickTalent()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickTalent();
    }
    #endregion

    #region
    public void OnClickFightActivity()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickFightActivity();
    }
    #endregion

    #region
    public void OnClick30DaySignIn()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClick30DaySignIn();
    }
    #endregion

    #region OnClickOpenIap
    public void OnClickOpenIap()
    {
        // Goes through ModuleGuide.GotoPage with the page name "PageIAP" instead of sending a
        // coded request.
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
    #endregion

    #region OnClickOpenXYJP
    /// <summary>
    /// This and the next two handlers differ only in their request codes (8903, 8904, 8909). Each
    /// passes isGet as the string "0".
    /// </summary>
    public void OnClickOpenXYJP()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8903", dataValue);
    }
    #endregion
    #region OnClickOpenSmashGoldEgg
    public void OnClickOpenSmashGoldEgg()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8904", dataValue);
    }
    #endregion  
    #region OnClickStaffLevelUp
    public void OnClickStaffLevelUp()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", "0");
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8909", dataValue);
    }
    #endregion

    #region
    public void OnClickRob()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickRob();
    }
    #endregion

    #region
    public void OnClickGuild()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickGuild();
    }
    #endregion

    #region
    public void OnClickNoFunc()
    {
        // Shows an alert page with an empty title, a localized message, a null callback and a
        // button label. It sends no request.
        MonoSingleton<CommonPageMgr>.instance.BringAlertPage(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("功能暂未开放"), null, "确定", true, string.Empty);
    }
    #endregion

#region IsOpen

    /// <summary>
    /// The backing field is declared just below this accessor. Member order does not matter here,
    /// and the field initializer still runs when the object is built. No method in this class uses
    /// IsOpen.
    /// </summary>
    public Property<bool> IsOpenProperty => _privateIsOpenProperty;

    private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();

    public bool IsOpen
    {
        get { return IsOpenProperty.GetValue(); }
        set { IsOpenProperty.SetValue(value); }
    }

#endregion

#region IsOpenBg

    /// <summary>
    /// OnClickOpenOrHide sets this flag to true. No code in this class sets it back to false.
    /// </summary>
    public Property<bool> IsOpenBgProperty => _privateIsOpenBgProperty;

    private readonly Property<bool> _privateIsOpenBgProperty = new Property<bool>();

    public bool IsOpenBg
    {
        get { return IsOpenBgProperty.GetValue(); }
        set { IsOpenBgProperty.SetValue(value); }
    }

#endregion

    /// <summary>
    /// IsOpenBg is set before the call is forwarded to pageSummonerInformation, so the flag already
    /// reads true while that handler runs.
    /// </summary>
    public void OnClickOpenOrHide()
    {
        IsOpenBg = true;
        MonoSingleton<MainPageMgr>.instance.Context.pageSummonerInformation.OnClickOpenOrHide();
    }

    #region
    public void OnClickFriend()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OnClickFriend();
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8889 with isGet as the int 0.
    /// </summary>
    public void OnClickFirstPay()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8889", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8905 with isGet as the int 0.
    /// </summary>
    public void OnClickIntegralLucky()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8905", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8910 with isGet as the int 0.
    /// </summary>
    public void OnClickGetRedBag()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8910", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Passes an empty dictionary rather than null and adds no isGet entry.
    /// </summary>
    public void OnClickIntegralStore()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8907", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8911 with isGet as the int 0.
    /// </summary>
    public void OnClickTimeLucky()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8911", dataValue);
    }
    #endregion

    #region
    /// <summary>
    /// Sets MainPageMgr.OpenSeven before the request goes out. Request 8913 then carries isGet as
    /// the int 0, needRemind as "1" and day as "-1", the last two as strings.
    /// </summary>
    public void OnClickSevenMall()
    {
        MonoSingleton<MainPageMgr>.instance.OpenSeven = true;
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        dataValue.Add("needRemind", "1");
        dataValue.Add ("day", "-1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8913", dataValue);
    }
    #endregion

    #region
    public void OnClickResFind()
    {
        // Sends request 8920 with a null parameter dictionary.
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8920", null);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 8923 with isGet as the int 0. The next handler uses the same pattern with code
    /// 8922.
    /// </summary>
    public void OnClickBaccarat()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8923", dataValue);
    }
    #endregion

    #region
    public void OnClickXuYuanChi()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("8922", dataValue);
    }
    #endregion

    #region
    public void OnClickServerWelfare()
    {
        // Sends request 8926 with isGet as the int 0.
        Dictionary<string, object> dataValue = new Dictionary<string, object>();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8926", dataValue);
    }
    #endregion

    #region
    public void OnClickIntegralGift()
    {
        // Sends request 8925 with null parameters and no isGet entry.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8925", null);
    }
    #endregion

    #region
    /// <summary>
    /// Uses the same guild gate as the world-fight handlers, but passes its tip string to
    /// BringTextTip directly, without going through LocalizationMgr. Request 8927 is sent only when
    /// a guild name is set.
    /// </summary>
    public void OnClickRedShare()
    {
        if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("您加入战队，才可以进入红包分享！");
        }
        else
        {
            var dataValue = new Dictionary<string, object>();
            dataValue.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8927", dataValue);
        }
    }
    #endregion

    #region
    public void OnClickLHJ()
    {
        // Sends request 8932 with isGet as the int 0 and no gating.
        var dataValue = new Dictionary<string, object>();
        dataValue.Add("isGet", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8932", dataValue);
    }
    #endregion

    #region OnClickCombineActivity

    /// <summary>
    /// Chooses among three cases by the number of combine activities. With none, the click does
    /// nothing and ShowCombine is left unchanged. With exactly one, request 8936 goes out for it
    /// and the panel is not touched. With two or more, the panel is toggled, and on opening the
    /// list is rebuilt.
    /// </summary>
    public void OnClickCombineActivity()
    {
        // Each entry in this list supplies an id and a name. The id is also used as the lookup key
        // in PayActivityMgr and UserPayActivityMgr below.
        var combineActivities = DataSingleton<UserPayActivityMgr>.instance.GetCombineActivitys();
        if (combineActivities.Count == 0)
        {
            return;
        }
        else if (combineActivities.Count == 1)
        {
            var dataValue = new Dictionary<string, object>();
            // Only the first entry's id is sent, as activityId, alongside isGet as the int 0.
            dataValue.Add("activityId", combineActivities[0].id);
            dataValue.Add("isGet", 0);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8936", dataValue);
        }
        else
        {
            // The toggle comes first, so a second click with two or more activities closes the
            // panel. Closing leaves CombineActivitys as it was and sends no request.
            ShowCombine = !ShowCombine;
            // Keeps pageLobby's showCombine object active exactly when ShowCombine is true.
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.showCombine.SetActive(ShowCombine);
            if (ShowCombine)
            {
                // Clears Effect on every item already in the bound collection before the new list
                // is copied over it.
                for (int i = 0; i < CombineActivitys.Count; i++)
                {
                    CombineActivitys.GetItem(i).Effect = string.Empty;
                }
                var activityItems = new List<CombineActivityItem>();
                for (int i = 0; i < combineActivities.Count; i++)
                {
                    // Every new item starts with IsShow true and Effect "1". Its icon comes from
                    // PayActivityMgr's tabIcon value for the id, and its name from the activity
                    // entry.
                    var item = new CombineActivityItem();
                    item.CID = combineActivities[i].id;
                    item.IsShow = true;
                    item.Effect = "1";
                    item.Icon = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName (combineActivities[i].id, PayActivityKey.tabIcon);
                    item.Name = combineActivities[i].name;
                    // The entry is looked up again by id for its timing fields. The code reads
                    // activityData.time without a null check, so the id must resolve.
                    var activityData = DataSingleton<UserPayActivityMgr>.instance.GetByID(combineActivities[i].id);
                    // The countdown is built only when time is non-zero. When time is 0, TimeDown
                    // keeps its default and no ended label is set.
                    if (activityData.time != 0)
                    {
                        // Both endtime and ServerTime are treated as milliseconds since this
                        // epoch. Both are offset from the same local-time base, so the zone shift
                        // cancels out in the subtraction.
                        var dateStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
                        var dateTimeEnd = dateStart.AddMilliseconds(activityData.endtime);
                        var dateTimeNow = dateStart.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
                        // The comparison is strict, so an end time equal to the server time counts
                        // as ended and gets the fixed label.
                        if (dateTimeEnd > dateTimeNow)
                        {
                            var delta = dateTimeEnd - dateTimeNow;
                            // Days are folded into the hour field, so the hours can exceed 24. For
                            // example, 90061 seconds left is 1 day, 1 hour, 1 minute and 1 second,
                            // which formats as "25:01:01". D2 pads each part to two digits.
                            item.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}", delta.Days * 24+delta.Hours, delta.Minutes, delta.Seconds);
                        }
                        else
                        {
                            // Once the end has passed, a fixed literal label replaces the
                            // countdown.
                            item.TimeDown = "已结束";
                        }
                    }
                    activityItems.Add(item);
                }
                // The fresh list is copied into the bound CombineActivitys, so the new items take
                // effect only after the loop has built every one.
                Tools.CopyContextList(activityItems, CombineActivitys);
            }
        }
    }
    #endregion

    #region OnClickCExchange
    public void OnClickCExchange()
    {
        // Sends request 7329 with no parameters.
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("7329", null);
    }
    #endregion

    #region
    /// <summary>
    /// Sends request 12201 with functionId set to the int 1. No isGet entry is sent.
    /// </summary>
    public void OnClickFriendInvite()
    {
        Dictionary<string, object> dataValue = new Dictionary<string, object> ();
        dataValue.Add ("functionId", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest ("12201", dataValue);
    }
    #endregion
}
