/*
 * Holds the bindable state of a guild boss page and its list rows, and turns their clicks and
 * presses into level checks, server requests or tips. GuildBossReWardContext owns the page's
 * scalar values, three row collections and two child contexts. Its handlers read player and guild
 * figures from data singletons and compare them with config values keyed by SceneID, so SceneID
 * has to be set before any handler runs. The row contexts and tab handlers do not act on their
 * own: they call back into MainPageMgr's pageGuildBossReWard, whose OnclickState the three tab
 * handlers share. PassRewardInfor rows also send their own reward request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page-level binding context: scalar Property values for labels and flags, three row collections,
/// and click handlers that gate entering, opening and tab switching on player and guild data.
/// </summary>
public class GuildBossReWardContext : EZData.Context
{
    /// <summary>
    /// Each backing Property is readonly, so it is created once and never replaced. Bindings made
    /// against the Property getters below therefore stay attached for the context's whole life; the
    /// getters hand out these same instances.
    /// </summary>
    private readonly EZData.Property<string> _privateChallengeNumberProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateGuildMaterialProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMaterialInforProperty = new EZData.Property<string>();
    /// <summary>
    /// The row lists are exposed by reference through the getters, not copied, so whoever fills
    /// them adds and clears items on these exact collections.
    /// </summary>
    private readonly global::EZData.Collection<GuildBossRewardInfor> _privateMemberRewardList = new global::EZData.Collection<GuildBossRewardInfor>(false);
    private readonly global::EZData.Collection<GuildBossHurtInfor> _privateMemberHurtList = new global::EZData.Collection<GuildBossHurtInfor>(false);
    private readonly global::EZData.Collection<PassRewardInfor> _privatePassRewardList = new global::EZData.Collection<PassRewardInfor>(false);
    private readonly EZData.Property<int> _privateIsRewardProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool> _privateIsShowRewardInfoProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateMonsterModelProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateBossNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFightBossTimeProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTotalHurtProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsCanChallengeProperty = new EZData.Property<bool>();
    private readonly EZData.Property<bool> _privateNoOpenProperty = new EZData.Property<bool>();
    private readonly EZData.Property<UnityEngine.Color> _privateTextColorProperty = new EZData.Property<UnityEngine.Color>();
    private readonly EZData.Property<string> _privatePassRewardNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateIsNoFightBossProperty = new EZData.Property<bool>();
    /// <summary>
    /// Config key for the guild boss scene. Every level, cost and request lookup in the handlers
    /// uses it. While it is still the empty default, those lookups run against an empty key.
    /// </summary>
    public string SceneID = string.Empty;


    /// <summary>
    /// Both child contexts are built here and their setters are private, so each instance keeps the
    /// same HuntFightPageContext and MultipleHpContext for its whole life.
    /// </summary>
    public GuildBossReWardContext()
    {
        this.huntFightPageCtx = new HuntFightPageContext();
        this.bossHpContext = new MultipleHpContext();
    }

    public HuntFightPageContext huntFightPageCtx { get;private set; }
    
    /// <summary>
    /// Every bindable value follows the same pair: the Property getter is used for binding, and the
    /// plain accessor beside it reads and writes through GetValue and SetValue on that same
    /// Property. A value set through the plain accessor therefore goes through the bound object.
    /// </summary>
    public EZData.Property<string> ChallengeNumberProperty
    {
        get { return this._privateChallengeNumberProperty; }
    }

    public string ChallengeNumber
    {
        get { return this.ChallengeNumberProperty.GetValue(); }
        set { this.ChallengeNumberProperty.SetValue(value); }
    }

    public EZData.Property<string> GuildMaterialProperty
    {
        get { return this._privateGuildMaterialProperty; }
    }

    public string GuildMaterial
    {
        get { return this.GuildMaterialProperty.GetValue(); }
        set { this.GuildMaterialProperty.SetValue(value); }
    }

    public EZData.Property<string> MaterialInforProperty
    {
        get { return this._privateMaterialInforProperty; }
    }

    public string MaterialInfor
    {
        get { return this.MaterialInforProperty.GetValue(); }
        set { this.MaterialInforProperty.SetValue(value); }
    }

    public EZData.Collection<GuildBossRewardInfor> MemberRewardList
    {
        get { return this._privateMemberRewardList; }
    }

    public EZData.Collection<GuildBossHurtInfor> MemberHurtList
    {
        get { return this._privateMemberHurtList; }
    }

    public EZData.Collection<PassRewardInfor> PassRewardList
    {
        get { return this._privatePassRewardList; }
    }


    public EZData.Property<int> IsRewardProperty
    {
        get { return this._privateIsRewardProperty; }
    }

    public int IsReward
    {
        get { return this.IsRewardProperty.GetValue(); }
        set { this.IsRewardProperty.SetValue(value); }
    }

    public EZData.Property<bool> IsShowRewardInfoProperty
    {
        get { return this._privateIsShowRewardInfoProperty; }
    }

    public bool IsShowRewardInfo
    {
        get { return this.IsShowRewardInfoProperty.GetValue(); }
        set { this.IsShowRewardInfoProperty.SetValue(value); }
    }

    public EZData.Property<string> MonsterModelProperty
    {
        get { return this._privateMonsterModelProperty; }
    }

    public string MonsterModel
    {
        get { return this.MonsterModelProperty.GetValue(); }
        set { this.MonsterModelProperty.SetValue(value); }
    }

    public EZData.Property<string> BossNameProperty
    {
        get { return this._privateBossNameProperty; }
    }

    public string BossName
    {
        get { return this.BossNameProperty.GetValue(); }
        set { this.BossNameProperty.SetValue(value); }
    }

    public EZData.Property<string> FightBossTimeProperty
    {
        get { return this._privateFightBossTimeProperty; }
    }

    public string FightBossTime
    {
        get { return this.FightBossTimeProperty.GetValue(); }
        set { this.FightBossTimeProperty.SetValue(value); }
    }

    public EZData.Property<string> TotalHurtProperty
    {
        get { return this._privateTotalHurtProperty; }
    }

    public string TotalHurt
    {
        get { return this.TotalHurtProperty.GetValue(); }
        set { this.TotalHurtProperty.SetValue(value); }
    }

    public EZData.Property<bool> IsCanChallengeProperty
    {
        get { return this._privateIsCanChallengeProperty; }
    }

    public bool IsCanChallenge
    {
        get { return this.IsCanChallengeProperty.GetValue(); }
        set { this.IsCanChallengeProperty.SetValue(value); }
    }

    public EZData.Property<bool> NoOpenProperty
    {
        get { return this._privateNoOpenProperty; }
    }

    public bool NoOpen
    {
        get { return this.NoOpenProperty.GetValue(); }
        set { this.NoOpenProperty.SetValue(value); }
    }

    public EZData.Property<UnityEngine.Color> TextColorProperty
    {
        get { return this._privateTextColorProperty; }
    }

    public UnityEngine.Color TextColor
    {
        get { return this.TextColorProperty.GetValue(); }
        set { this.TextColorProperty.SetValue(value); }
    }

    public EZData.Property<string> PassRewardNameProperty
    {
        get { return this._privatePassRewardNameProperty; }
    }

    public string PassRewardName
    {
        get { return this.PassRewardNameProperty.GetValue(); }
        set { this.PassRewardNameProperty.SetValue(value); }
    }

    public EZData.Property<bool> IsNoFightBossProperty
    {
        get { return this._privateIsNoFightBossProperty; }
    }

    public bool IsNoFightBoss
    {
        get { return this.IsNoFightBossProperty.GetValue(); }
        set { this.IsNoFightBossProperty.SetValue(value); }
    }

    /// <summary>
    /// Child context created in the constructor; only this class can replace it.
    /// </summary>
    public MultipleHpContext bossHpContext { get; private set; }

    private readonly EZData.Property<string> _privateTipNameProperty = new EZData.Property<string>();

    public EZData.Property<string> TipNameProperty
    {
        get { return this._privateTipNameProperty; }
    }

    public string TipName
    {
        get { return this.TipNameProperty.GetValue(); }
        set { this.TipNameProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateTipDescriptProperty = new EZData.Property<string>();

    public EZData.Property<string> TipDescriptProperty
    {
        get { return this._privateTipDescriptProperty; }
    }

    public string TipDescript
    {
        get { return this.TipDescriptProperty.GetValue(); }
        set { this.TipDescriptProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsShowTipProperty = new EZData.Property<bool>();

    public EZData.Property<bool> IsShowTipProperty
    {
        get { return this._privateIsShowTipProperty; }
    }

    public bool IsShowTip
    {
        get { return this.IsShowTipProperty.GetValue(); }
        set { this.IsShowTipProperty.SetValue(value); }
    }


    private readonly EZData.Property<bool> _privateStartOpenProperty = new EZData.Property<bool>();

    public EZData.Property<bool> StartOpenProperty
    {
        get { return this._privateStartOpenProperty; }
    }

    public bool StartOpen
    {
        get { return this.StartOpenProperty.GetValue(); }
        set { this.StartOpenProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsHaveGuildBossRewardProperty = new EZData.Property<bool>();

    public EZData.Property<bool> IsHaveGuildBossRewardProperty
    {
        get { return this._privateIsHaveGuildBossRewardProperty; }
    }

    public bool IsHaveGuildBossReward
    {
        get { return this.IsHaveGuildBossRewardProperty.GetValue(); }
        set { this.IsHaveGuildBossRewardProperty.SetValue(value); }
    }


    /// <summary>
    /// Lets the player into the fight page only if their level, derived from experience, reaches
    /// the scene's required level. Otherwise a text tip shows the required level.
    /// </summary>
    public void OnClickChallenge()
    {
        // The stored experience string must parse as an int; if it doesn't, int.Parse throws
        // before any check is made.
        int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        int Level = DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
        // The required level comes from the reqlv column for SceneID and must be numeric, because
        // it is parsed with no empty check.
        int ReqLevel = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.reqlv));
        // Example: exp maps to level 30 and reqlv is 35, so 30 >= 35 fails and the tip ends with
        // 35. At level 35 or above, BringFightPage(true) opens the fight page.
        if (Level >= ReqLevel)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.BringFightPage(true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("召唤师等级不足，进入战队Boss战需要最低等级" + ReqLevel);
        }
    }

    /// <summary>
    /// Asks the server to open the boss for SceneID, but only when the guild's level, derived from
    /// its contribution, is at least the scene's guildlv requirement. If not, a localized text tip
    /// is shown instead.
    /// </summary>
    public void OnClickStartOpen()
    {
        // An empty or missing guildlv leaves the requirement at 0, so the check then passes for
        // any guild level of 0 or more.
        int guildlv = 0;
        if (!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.guildlv.ToString())))
        {
            guildlv = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.guildlv.ToString()));
        }
        // Guild level is not stored directly. It is computed from the guild's contribution total,
        // which must be a numeric string.
        int GuildContribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        int GuildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(GuildContribution);
        // Example: guildlv 3 with contribution that maps to level 2 gives 3 <= 2 false, so the tip
        // is shown. At guild level 3 or higher, the request is sent.
        if (guildlv <= GuildLevel)
        {
            Dictionary<string, object> dicBody = new Dictionary<string, object>();
            // The request body has the single key "fb", holding the scene id.
            dicBody.Add("fb", SceneID);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7221", dicBody, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("战队等级太低，无法召唤Boss"));
        }

    }

    /// <summary>
    /// Runs the same guild-level check as OnClickStartOpen, but reports a failure with an alert
    /// page rather than a text tip. It then checks the guild's material against the scene's
    /// resetCost. Each failure shows its message and returns early.
    /// </summary>
    public void NoStartOpen()
    {
        int guildlv = 0;
        if (!string.IsNullOrEmpty(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.guildlv.ToString())))
        {
            guildlv = int.Parse(DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.guildlv.ToString()));
        }
        int GuildContribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        int GuildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(GuildContribution);
        if (guildlv > GuildLevel)
        {
            MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("战队提示"), DataSingleton<LocalizationMgr>.instance.GetValue("战队等级太低，无法召唤Boss"), null, "确定", true, string.Empty);
            return;
        }
        // resetCost is read as a string. It is parsed as an int for the comparison and passed as
        // text into the localized message.
        var resetCost = DataSingleton<TypeGuildfbMgr>.instance._GetValueByPropertyName(SceneID.ToString(), TypeGuildfbKey.resetCost.ToString());
        int Guildwz = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material));
        // Example: material 80 and resetCost "100" gives 80 < 100, so the tip is filled with 100.
        // Material equal to the cost passes.
        if (Guildwz < int.Parse(resetCost))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("开启战队Boss需要物资{0}!", resetCost.ToString()));
            return;
        }
    }

    /// <summary>
    /// Pairs with OnPressDownM: the reward info stays visible only while the press is held, and
    /// releasing hides it.
    /// </summary>
    public void OnPressUpM()
    {
        IsShowRewardInfo = false;
    }


    public void OnPressDownM()
    {
        IsShowRewardInfo = true;
    }

    //战队章程
    public void OpenGuildRule()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageGuildRule(true);
    }

    //当前奖励
    public void OnClickCurrent()
    {
        // OnclickState 1, 2 and 3 select this tab and the two below. Rebinding is skipped when the
        // tab is already selected, so repeat clicks do not rebuild the pass reward list.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState != 1)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState = 1;
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.BindPassRewardData();
        }
    }
    //完成奖励
    public void OnClickBefore()
    {
        // Same guard as OnClickCurrent, with state 2.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState != 2)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState = 2;
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.BindPassRewardData();
        }
    }
    //奖励预览
    public void OnClickPreview()
    {
        // Same guard, with state 3.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState != 3)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.OnclickState = 3;
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.BindPassRewardData();
        }
    }
}


/// <summary>
/// One row of the member reward list: a total-hurt label and up to three reward slots. Each slot
/// has an icon, a count and a plain id used for press tips.
/// </summary>
public class GuildBossRewardInfor : EZData.Context
{

    private readonly EZData.Property<string> _privateTotalHurtProperty = new EZData.Property<string>();

    public EZData.Property<string> TotalHurtProperty
    {
        get { return this._privateTotalHurtProperty; }
    }
    public string TotalHurt
    {
        get { return this.TotalHurtProperty.GetValue(); }
        set { this.TotalHurtProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateRewardIcon1Property = new EZData.Property<string>();
    public EZData.Property<string> RewardIcon1Property
    {
        get { return this._privateRewardIcon1Property; }
    }
    public string RewardIcon1
    {
        get { return this.RewardIcon1Property.GetValue(); }
        set { this.RewardIcon1Property.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateRewardNumber1Property = new EZData.Property<string>();

    public EZData.Property<string> RewardNumber1Property
    {
        get { return this._privateRewardNumber1Property; }
    }

    public string RewardNumber1
    {
        get { return this.RewardNumber1Property.GetValue(); }
        set { this.RewardNumber1Property.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateRewardIcon2Property = new EZData.Property<string>();

    public EZData.Property<string> RewardIcon2Property
    {
        get { return this._privateRewardIcon2Property; }
    }

    public string RewardIcon2
    {
        get { return this.RewardIcon2Property.GetValue(); }
        set { this.RewardIcon2Property.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateRewardNumber2Property = new EZData.Property<string>();

    public EZData.Property<string> RewardNumber2Property
    {
        get { return this._privateRewardNumber2Property; }
    }

    public string RewardNumber2
    {
        get { return this.RewardNumber2Property.GetValue(); }
        set { this.RewardNumber2Property.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateRewardIcon3Property = new EZData.Property<string>();

    public EZData.Property<string> RewardIcon3Property
    {
        get { return this._privateRewardIcon3Property; }
    }

    public string RewardIcon3
    {
        get { return this.RewardIcon3Property.GetValue(); }
        set { this.RewardIcon3Property.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateRewardNumber3Property = new EZData.Property<string>();

    public EZData.Property<string> RewardNumber3Property
    {
        get { return this._privateRewardNumber3Property; }
    }

    public string RewardNumber3
    {
        get { return this.RewardNumber3Property.GetValue(); }
        set { this.RewardNumber3Property.SetValue(value); }
    }

    /// <summary>
    /// The ids are plain fields, not bound Properties, so changing them updates nothing on screen.
    /// They are read only when a slot is pressed or released.
    /// </summary>
    public string RewardID1 = string.Empty;
    public string RewardID2 = string.Empty;
    public string RewardID3 = string.Empty;

    /// <summary>
    /// Release handlers pass false to ShowTipInfor and press handlers pass true, so a slot's tip
    /// stays up only while that slot is held.
    /// </summary>
    public void OnPressUp1()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID1, false);
    }
    public void OnPressUp2()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID2, false);
    }
    public void OnPressUp3()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID3, false);
    }

    /// <summary>
    /// Each press handler sends its own slot's id, so slot 2 shows the tip for RewardID2.
    /// </summary>
    public void OnPressDown1()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID1, true);
    }
    public void OnPressDown2()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID2, true);
    }
    public void OnPressDown3()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildBossReWard.ShowTipInfor(this.RewardID3, true);
    }

    /// <summary>
    /// Bindable finished flag for the row; these classes only store it.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsFinishProperty = new EZData.Property<bool>();

    public EZData.Property<bool> IsFinishProperty
    {
        get { return this._privateIsFinishProperty; }
    }

    public bool IsFinish
    {
        get { return this.IsFinishProperty.GetValue(); }
        set { this.IsFinishProperty.SetValue(value); }
    }
}

/// <summary>
/// One row of the member damage list. All eight values are strings, so numbers such as level, rank
/// and hurt arrive already formatted.
/// </summary>
public class GuildBossHurtInfor : EZData.Context
{
    private readonly EZData.Property<string> _privateNumberIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateNumberValueProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMemberIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMemberLevelProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMemberNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMemberHurtProperty = new EZData.Property<string>();

    public EZData.Property<string> NumberIconProperty 
	{
		get { return this._privateNumberIconProperty; }
	}

	public string NumberIcon 
	{
		get { return this.NumberIconProperty.GetValue(); }
		set { this.NumberIconProperty.SetValue(value); }
	}
	
	public EZData.Property<string> NumberValueProperty 
	{
		get { return this._privateNumberValueProperty; }
	}

	public string NumberValue 
	{
		get { return this.NumberValueProperty.GetValue(); }
		set { this.NumberValueProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> MemberIconProperty 
	{
		get { return this._privateMemberIconProperty; }
	}

	public string MemberIcon 
	{
		get { return this.MemberIconProperty.GetValue(); }
		set { this.MemberIconProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> HeroBgProperty 
	{
		get { return this._privateHeroBgProperty; }
	}

	public string HeroBg 
	{
		get { return this.HeroBgProperty.GetValue(); }
		set { this.HeroBgProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> HeroBoxProperty 
	{
		get { return this._privateHeroBoxProperty; }
	}

	public string HeroBox 
	{
		get { return this.HeroBoxProperty.GetValue(); }
		set { this.HeroBoxProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> MemberLevelProperty 
	{
		get { return this._privateMemberLevelProperty; }
	}

	public string MemberLevel 
	{
		get { return this.MemberLevelProperty.GetValue(); }
		set { this.MemberLevelProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> MemberNameProperty 
	{
		get { return this._privateMemberNameProperty; }
	}

	public string MemberName 
	{
		get { return this.MemberNameProperty.GetValue(); }
		set { this.MemberNameProperty.SetValue(value); }
	}
	  
	public EZData.Property<string> MemberHurtProperty 
	{
		get { return this._privateMemberHurtProperty; }
	}

	public string MemberHurt 
	{
		get { return this.MemberHurtProperty.GetValue(); }
		set { this.MemberHurtProperty.SetValue(value); }
	}
	  
}

/// <summary>
/// One pass reward chest entry, built on BaseItemContext. It adds a chest state, a chest icon and
/// the index and scene id that the claim request needs.
/// </summary>
public class PassRewardInfor : BaseItemContext
{
    private readonly EZData.Property<int> _privateChestStateProperty = new EZData.Property<int>();

    public EZData.Property<int> ChestStateProperty
    {
        get { return this._privateChestStateProperty; }
    }

    public int ChestState
    {
        get { return this.ChestStateProperty.GetValue(); }
        set { this.ChestStateProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateChestIconProperty = new EZData.Property<string>();

    public EZData.Property<string> ChestIconProperty
    {
        get { return this._privateChestIconProperty; }
    }

    public string ChestIcon
    {
        get { return this.ChestIconProperty.GetValue(); }
        set { this.ChestIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Plain fields, not bound. Copy carries them over and OnclickGotReward sends them as the
    /// request body.
    /// </summary>
    public string index = string.Empty;
    public string fb = string.Empty;

    /// <summary>
    /// Copies this class's four values from source, then lets the base class copy its own state.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException if source is any BaseUnitContext other than a
        // PassRewardInfor.
        PassRewardInfor src = (PassRewardInfor)source;
        ChestState = src.ChestState;
        ChestIcon = src.ChestIcon;
        index = src.index;
        fb = src.fb;
        base.Copy(source);
    }

    public void OnclickGotReward()
    {
        // Only chest state 1 sends the claim request; a click in any other state does nothing.
        if (ChestState == 1)
        {
            
            Dictionary<string, object> dicBody = new Dictionary<string, object>();
            // The body keys are "index" and "fb", taken from this row's fields. Both are empty
            // strings if they were never assigned or copied.
            dicBody.Add("index", index);
            dicBody.Add("fb", fb);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7250", dicBody, true);
        }
    }
}
