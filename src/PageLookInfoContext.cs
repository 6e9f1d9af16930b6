/*
 * Bindable data for the player profile page: text, images, state and title colour for one player,
 * plus two collections of hero slots, Heros and SuperHeros, that PageLookInfo refills. Each value
 * sits in a readonly EZData.Property, exposed both as the Property and through a plain get/set
 * accessor. The button handlers here do no work of their own except the State check in private
 * chat. They forward to the PageLookInfo instance that registered itself as pageLookInfo on
 * MainPageMgr's context, so they depend on that page having run Awake.
 */
using UnityEngine;

public class PageLookInfoContext : EZData.Context
{
    /// <summary>
    /// Filled with the friend's rank as text.
    /// </summary>
    private readonly EZData.Property<string> _privatePvpRankProperty = new EZData.Property<string>();
    /// <summary>
    /// Title holds the raw title field from the friend data. The lower-case title further down
    /// holds the name looked up from TitleMgr, and the two are separate bindings.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    /// <summary>
    /// Both collections are created with false and never reassigned. PageLookInfo reuses and
    /// appends slots in place, so bindings to these collections stay attached.
    /// </summary>
    private readonly EZData.Collection<PageLookInfoHeroBottomCtx> _privateHeros = new EZData.Collection<PageLookInfoHeroBottomCtx>(false);
    private readonly EZData.Collection<PageLookInfoHeroBottomCtx> _privateSuperHeros = new EZData.Collection<PageLookInfoHeroBottomCtx>(false);
    private readonly EZData.Property<string> _privateIDProperty = new EZData.Property<string>();
    /// <summary>
    /// Filled from UserFriendMgr.GetFriendState for ID. OnClickPrivateChat treats 2 as a
    /// blacklisted player, as its tip text says.
    /// </summary>
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    /// <summary>
    /// Decides how PageLookInfo splits roles between Heros and SuperHeros; it must be set before
    /// that loop runs, and PageLookInfo sets it first.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsOpenFightProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateUserNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds already formatted text such as LV35, not a bare number.
    /// </summary>
    private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds a sprite name such as VIPNo, vip07 or vip12 rather than a number.
    /// </summary>
    private readonly EZData.Property<string> _privateVipProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    /// <summary>
    /// Filled from the friend's guildName.
    /// </summary>
    private readonly EZData.Property<string> _privateSocaityProperty = new EZData.Property<string>();
    /// <summary>
    /// Lower-case title: the TitleMgr name for the friend's userTitle, or empty when userTitle is
    /// "0".
    /// </summary>
    private readonly EZData.Property<string> _privatetitleProperty = new EZData.Property<string>();
    /// <summary>
    /// Comes from Tools.GetTitleColorListByTitleId, and PageLookInfo sets it only when a title id
    /// other than "0" is present.
    /// </summary>
    private readonly EZData.Property<ColorList> _privateTitleColorProperty = new EZData.Property<ColorList>();
    public PageLookInfoContext()
    {

    }
    public EZData.Property<string> PvpRankProperty
    {
        get
        {
            return _privatePvpRankProperty;
        }
    }
    public string PvpRank
    {
        get
        {
            return this.PvpRankProperty.GetValue();
        }
        set
        {
            this.PvpRankProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }
    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }
    public EZData.Collection<PageLookInfoHeroBottomCtx> Heros
    {
        get
        {
            return _privateHeros;
        }
    }
    public EZData.Collection<PageLookInfoHeroBottomCtx> SuperHeros
    {
        get
        {
            return _privateSuperHeros;
        }
    }
    public EZData.Property<string> IDProperty
    {
        get
        {
            return _privateIDProperty;
        }
    }
    public string ID
    {
        get
        {
            return this.IDProperty.GetValue();
        }
        set
        {
            this.IDProperty.SetValue(value);
        }
    }
    public EZData.Property<int> StateProperty
    {
        get
        {
            return _privateStateProperty;
        }
    }
    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }
        set
        {
            this.StateProperty.SetValue(value);
        }
    }
    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }
        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> HeroBgProperty
    {
        get
        {
            return _privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }
    public EZData.Property<string> HeroBoxProperty
    {
        get
        {
            return _privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsOpenFightProperty
    {
        get
        {
            return _privateIsOpenFightProperty;
        }
    }
    public bool IsOpenFight
    {
        get
        {
            return this.IsOpenFightProperty.GetValue();
        }
        set
        {
            this.IsOpenFightProperty.SetValue(value);
        }
    }
    public EZData.Property<string> UserNameProperty
    {
        get
        {
            return _privateUserNameProperty;
        }
    }
    public string UserName
    {
        get
        {
            return this.UserNameProperty.GetValue();
        }
        set
        {
            this.UserNameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> LevelProperty
    {
        get
        {
            return _privateLevelProperty;
        }
    }
    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    public EZData.Property<string> VipProperty
    {
        get
        {
            return _privateVipProperty;
        }
    }
    public string Vip
    {
        get
        {
            return this.VipProperty.GetValue();
        }
        set
        {
            this.VipProperty.SetValue(value);
        }
    }
    public EZData.Property<string> FightValProperty
    {
        get
        {
            return _privateFightValProperty;
        }
    }
    public string FightVal
    {
        get
        {
            return this.FightValProperty.GetValue();
        }
        set
        {
            this.FightValProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SocaityProperty
    {
        get
        {
            return _privateSocaityProperty;
        }
    }
    public string Socaity
    {
        get
        {
            return this.SocaityProperty.GetValue();
        }
        set
        {
            this.SocaityProperty.SetValue(value);
        }
    }

    public EZData.Property<string> titleProperty
    {
        get
        {
            return _privatetitleProperty;
        }
    }
    public string title
    {
        get
        {
            return this.titleProperty.GetValue();
        }
        set
        {
            this.titleProperty.SetValue(value);
        }
    }

    public EZData.Property<ColorList> TitleColorProperty
    {
        get
        {
            return _privateTitleColorProperty;
        }
    }
    public ColorList TitleColor
    {
        get
        {
            return this.TitleColorProperty.GetValue();
        }
        set
        {
            this.TitleColorProperty.SetValue(value);
        }
    }

    #region method

    //黑名单
    public void OnClickRemoveBlackList()
    {
        // Forwards to the registered page, which sends request 7105 with type 2 for ID.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickRemoveBlackList();
    }

    public void OnClickPrivateChat()
    {
        // State 2 blocks chat: the tip is shown and the page is not called, so the chat page does
        // not open for that player.
        if (State == 2)
        {
            // The tip text is fetched from LocalizationMgr using the Chinese sentence itself as
            // the key.
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("不能与黑名单玩家私聊"));

            return;
        }
        // Otherwise the page opens chat and closes itself if the chat page came in.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickPrivateChat();
    }

    //删除好友
    public void OnClickDeleteFriend()
    {
        // Forwards to the page, which sends request 7109 with targetUid; no State check is made
        // here.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickDeleteFriend();
    }

    //黑名单
    public void OnClickToBlackList()
    {
        // Forwards to the page, which sends the same request as the removal but with type 1.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickToBlackList();
    }

    //添加好友
    public void OnClickAddFriend()
    {
        // Forwards to the page, which sends ID as searchText.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickAddFriend();
    }

    //约战
    public void OnClickFight()
    {
        // Forwards to the page, which opens the friend fight page against ID.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo.OnClickFight();
    }
    #endregion
}
