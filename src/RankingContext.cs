/*
 * RankingContext holds the bindable state of a ranking page: show flags for several boards, the
 * player's own rank text, placeholder text for empty boards, collections of board entries, and
 * nested contexts that the constructor creates. OnClickRankingDetail switches the flags to the
 * fight-rank board and plays an animation on the ranking page. MaxPowerInfor is one entry of the
 * max-power board. Its Copy duplicates another entry, and GetPlayerInfo sends an HTTP request for
 * the entry's player unless the UID is the current user's own.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 排位的数据上下文
/// </summary>
public class RankingContext : EZData.Context {

    #region 排位的各种属性

    /// <summary>
    /// Every value in these classes pairs a readonly EZData.Property field, exposed for binding,
    /// with a plain accessor that reads and writes through GetValue and SetValue. Code that sets
    /// the plain accessor and a view bound to the property object therefore use the same storage.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowFightRankProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowFightRankProperty {
        get {
            return this._privateIsShowFightRankProperty;
        }
    }
    public bool IsShowFightRank {
        get {
            return this.IsShowFightRankProperty.GetValue();
        }
        set {
            this.IsShowFightRankProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowLightBattleProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowLightBattleProperty {
        get {
            return this._privateIsShowLightBattleProperty;
        }
    }
    public bool IsShowLightBattle {
        get {
            return this.IsShowLightBattleProperty.GetValue();
        }
        set {
            this.IsShowLightBattleProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowTXRankProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowTXRankProperty {
        get {
            return this._privateIsShowTXRankProperty;
        }
    }
    public bool IsShowTXRank {
        get {
            return this.IsShowTXRankProperty.GetValue();
        }
        set {
            this.IsShowTXRankProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowRoleRankProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowRoleRankProperty {
        get {
            return this._privateIsShowRoleRankProperty;
        }
    }
    public bool IsShowRoleRank {
        get {
            return this.IsShowRoleRankProperty.GetValue();
        }
        set {
            this.IsShowRoleRankProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowMaxPowerProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowMaxPowerProperty {
        get {
            return this._privateIsShowMaxPowerProperty;
        }
    }
    public bool IsShowMaxPower {
        get {
            return this.IsShowMaxPowerProperty.GetValue();
        }
        set {
            this.IsShowMaxPowerProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateIsShowGuildRankingProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowGuildRankingProperty {
        get {
            return this._privateIsShowGuildRankingProperty;
        }
    }
    public bool IsShowGuildRanking {
        get {
            return this.IsShowGuildRankingProperty.GetValue();
        }
        set {
            this.IsShowGuildRankingProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 排位的名次，给当前玩家自己显示的，我的排名
    /// </summary>
    private readonly EZData.Property<string> _privateMyRankingProperty = new EZData.Property<string>();
    /// <summary>
    /// The rank is kept as a string, so callers must format any number before assigning it, and the
    /// view shows whatever text is stored.
    /// </summary>
    public EZData.Property<string> MyRankingProperty {
        get {
            return this._privateMyRankingProperty;
        }
    }
    public string MyRanking {
        get {
            return this.MyRankingProperty.GetValue();
        }
        set {
            this.MyRankingProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 战力排行
    /// </summary>
    private readonly EZData.Collection<LeaderBoardItemContext> _privatePowerList = new EZData.Collection<LeaderBoardItemContext>(false);
    /// <summary>
    /// PowerList and LightBattleList are created once and have no setter, so callers fill or clear
    /// this same instance instead of replacing it, and bindings to it stay valid.
    /// </summary>
    public EZData.Collection<LeaderBoardItemContext> PowerList {
        get {
            return this._privatePowerList;
        }
    }

    /// <summary>
    /// 轻战排行
    /// </summary>
    private readonly EZData.Collection<LeaderBoardItemContext> _privateLightBattleList = new EZData.Collection<LeaderBoardItemContext>(false);
    public EZData.Collection<LeaderBoardItemContext> LightBattleList {
        get {
            return this._privateLightBattleList;
        }
    }

    /// <summary>
    /// 我的排行信息：战力数据
    /// </summary>
    public LeaderBoardItemContext MyPower { get; private set; }

    private readonly EZData.Property<string> _privatePowerRankNameProperty = new EZData.Property<string>();
    public EZData.Property<string> PowerRankNameProperty {
        get {
            return this._privatePowerRankNameProperty;
        }
    }
    /// <summary>
    /// 点击战力排行榜时候显示的名字
    /// </summary>
    public string PowerRankName {
        get {
            return this.PowerRankNameProperty.GetValue();
        }
        set {
            this.PowerRankNameProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGuildTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> GuildTitleProperty {
        get {
            return this._privateGuildTitleProperty;
        }
    }
    public string GuildTitle {
        get {
            return this.GuildTitleProperty.GetValue();
        }
        set {
            this.GuildTitleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 天梯排行
    /// </summary>
    public GodPvpRank TXrank { get; private set; }

    /// <summary>
    /// 是否上榜
    /// </summary>
    private readonly EZData.Property<bool> _privateIsMyRankProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsMyRankProperty {
        get {
            return this._privateIsMyRankProperty;
        }
    }
    public bool IsMyRank {
        get {
            return this.IsMyRankProperty.GetValue();
        }
        set {
            this.IsMyRankProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 是否在工会里，不在工会里不显示
    /// </summary>
    private readonly EZData.Property<bool> _privateIsGuildMyRankProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsGuildMyRankProperty {
        get {
            return this._privateIsGuildMyRankProperty;
        }
    }
    public bool IsGuildMyRank {
        get {
            return this.IsGuildMyRankProperty.GetValue();
        }
        set {
            this.IsGuildMyRankProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 无数据时候显示的文字
    /// </summary>
    private readonly EZData.Property<string> _privateNoRankingProperty = new EZData.Property<string>();
    public EZData.Property<string> NoRankingProperty {
        get {
            return this._privateNoRankingProperty;
        }
    }
    public string NoRanking {
        get {
            return this.NoRankingProperty.GetValue();
        }
        set {
            this.NoRankingProperty.SetValue(value);
        }
    }
    /// <summary>
    /// ChampionItem1 to ChampionItem3 and guildRanking have private setters and are assigned only
    /// in the constructor, so within this class they always refer to the objects made there.
    /// </summary>
    public PvpItem ChampionItem1 { get; private set; }
    public PvpItem ChampionItem2 { get; private set; }
    public PvpItem ChampionItem3 { get; private set; }
    public GuildRanking guildRanking { get; private set; }

    /// <summary>
    /// 最高战力榜单
    /// </summary>
    private readonly EZData.Collection<MaxPowerInfor> _privateMaxPowerRank = new EZData.Collection<MaxPowerInfor>(false);
    /// <summary>
    /// Holds MaxPowerInfor entries, whose GetPlayerInfo works per entry through its own UID and
    /// rank.
    /// </summary>
    public EZData.Collection<MaxPowerInfor> MaxPowerRank {
        get {
            return this._privateMaxPowerRank;
        }
    }

    /// <summary>
    /// 工会榜单
    /// </summary>
    private readonly EZData.Collection<GuildRanking> _privateGuildRankingList = new EZData.Collection<GuildRanking>(false);
    public EZData.Collection<GuildRanking> GuildRankingList {
        get {
            return this._privateGuildRankingList;
        }
    }
    #endregion

    /// <summary>
    /// The constructor creates the nested contexts up front, so code that reads ChampionItem1 to
    /// ChampionItem3, MyPower, TXrank or guildRanking gets an object rather than null before any
    /// data arrives.
    /// </summary>
    public RankingContext()
    {
        ChampionItem1 = new PvpItem();
        ChampionItem2 = new PvpItem();
        ChampionItem3 = new PvpItem();
        MyPower = new LeaderBoardItemContext();
        TXrank = new GodPvpRank();
        guildRanking = new GuildRanking();
    }

    /// <summary>
    /// Only four flags are set here: fight rank is turned on, and role, light battle and TX rank
    /// are turned off. IsShowMaxPower and IsShowGuildRanking keep their current values, so any view
    /// bound to them has to be reset elsewhere.
    /// </summary>
    public void OnClickRankingDetail()
    {
        IsShowFightRank = true;
        IsShowRoleRank = false;
        IsShowLightBattle = false;
        IsShowTXRank = false;
        // This reaches through MonoSingleton<MainPageMgr>.instance.Context.pageRanking, so it
        // throws if the main page manager or its context is not yet set up when the click arrives.
        MonoSingleton<MainPageMgr>.instance.Context.pageRanking.upt.Play(false);
    }

}

/// <summary>
/// 最高战力的信息，和英雄战力的数据基本一样，多了uid
/// </summary>
public class MaxPowerInfor : BaseUnitContext
{
    /// <summary>
    /// Starts at -1 until the board data sets it. Copy carries it over, and GetPlayerInfo uses it
    /// to choose the pos value it sends.
    /// </summary>
    public int rank = -1;
    #region 属性

    /// <summary>
    /// A Texture2D rather than a name string, so Copy shares the same texture object between both
    /// entries instead of duplicating it.
    /// </summary>
    private readonly EZData.Property<Texture2D> _privateRankBgProperty = new EZData.Property<Texture2D>();
    public EZData.Property<Texture2D> RankBgProperty {
        get {
            return this._privateRankBgProperty;
        }
    }
    public Texture2D RankBg {
        get {
            return this.RankBgProperty.GetValue();
        }
        set {
            this.RankBgProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroIconProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroIconProperty {
        get {
            return this._privateHeroIconProperty;
        }
    }
    public string HeroIcon {
        get {
            return this.HeroIconProperty.GetValue();
        }
        set {
            this.HeroIconProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBgProperty {
        get {
            return this._privateHeroBgProperty;
        }
    }
    public string HeroBg {
        get {
            return this.HeroBgProperty.GetValue();
        }
        set {
            this.HeroBgProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroBoxProperty {
        get {
            return this._privateHeroBoxProperty;
        }
    }
    public string HeroBox {
        get {
            return this.HeroBoxProperty.GetValue();
        }
        set {
            this.HeroBoxProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUserLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> UserLevelProperty {
        get {
            return this._privateUserLevelProperty;
        }
    }
    public string UserLevel {
        get {
            return this.UserLevelProperty.GetValue();
        }
        set {
            this.UserLevelProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateUserNameProperty = new EZData.Property<string>();
    public EZData.Property<string> UserNameProperty {
        get {
            return this._privateUserNameProperty;
        }
    }
    public string UserName {
        get {
            return this.UserNameProperty.GetValue();
        }
        set {
            this.UserNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The player id. GetPlayerInfo compares it with the current user's uid and sends it as
    /// targetUid.
    /// </summary>
    private readonly EZData.Property<string> _privateUIDProperty = new EZData.Property<string>();
    public EZData.Property<string> UIDProperty {
        get {
            return this._privateUIDProperty;
        }
    }
    public string UID {
        get {
            return this.UIDProperty.GetValue();
        }
        set {
            this.UIDProperty.SetValue(value);
        }
    }
    #endregion
    /// <summary>
    /// The source is cast to MaxPowerInfor, so passing any other BaseUnitContext subtype throws
    /// InvalidCastException before any field is copied. The fields declared here are copied first,
    /// then base.Copy copies the inherited ones. Reference values such as RankBg are assigned, so
    /// both entries point to the same object.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var model = (MaxPowerInfor)source;
        UID = model.UID;
        RankBg = model.RankBg;
        HeroIcon = model.HeroIcon;
        HeroBg = model.HeroBg;
        HeroBox = model.HeroBox;
        UserLevel = model.UserLevel;
        UserName = model.UserName;
        rank = model.rank;
        base.Copy(source);
    }

    /// <summary>
    /// 获取玩家信息
    /// </summary>
    public void GetPlayerInfo()
    {
        Debug.Log("rankbg:" + rank);
        // UID.Equals is called on the entry's own UID, so a null UID throws
        // NullReferenceException. The current user's uid is converted with ToString before the
        // comparison. On a match, a localized tip is shown and the method returns without sending
        // a request.
        if (UID.Equals(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid).ToString()))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此乃本人!"));
            return;
        }
        // pos defaults to 1. For example, rank 3 gives pos 2, while rank 1, rank 2, the default -1
        // or any other value keeps pos 1.
        int pos = 1;
        if (rank == 3)
        {
            pos = 2;
        }
        // The request payload has three keys: targetUid from this entry, a localized title, and
        // the pos chosen above. It is passed to SendRequest under the code "7108" with the flag
        // true, exactly as they stand.
        Dictionary<string, object> infor = new Dictionary<string, object>();
        infor.Add("targetUid", UID);
        infor.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("玩家信息"));
        infor.Add("pos", pos);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", infor, true);
        Debug.Log("获取玩家信息");
    }
}
