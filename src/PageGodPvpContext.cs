/*
 * Holds the data that the totem battle screens bind to, built on EZData. Each value sits in a
 * readonly Property<T>, and a plain C# property reads and writes it through GetValue and SetValue,
 * so views bound to the Property follow every change. PageGodPvpContext owns the fight, rank and
 * history parts, and the match and ban screens each own a left and a right side. Button handlers
 * hold no logic: they reach the page through
 * MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp. List items copy their own fields in Copy
 * before calling base.Copy.
 */
using UnityEngine;
using EZData;


/// <summary>
/// 图腾之战ContxText
/// </summary>
public class PageGodPvpContext : Context
{
    /// <summary>
    /// The three parts are created once here. Their setters are private, so code outside the class
    /// can change what they contain but cannot swap the objects that views were bound to.
    /// </summary>
    public PageGodPvpContext()
    {
        fight = new GodPvpFight();
        rank = new GodPvpRank();
        history = new GodPvpHistory();
    }

    /// <summary>
    /// 5V5界面状态
    /// </summary>
    readonly Property<int> _privateStateProperty = new Property<int>();

    /// <summary>
    /// Views bind to this Property object, while code uses State; both read the same stored int.
    /// </summary>
    public Property<int> StateProperty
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
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }
    public GodPvpFight fight { get; private set; }
    public GodPvpRank rank { get; private set; }
    public GodPvpHistory history { get; private set; }
}

/// <summary>
/// Data for the matching screen: one player per side, plus flags and timer texts that the view
/// binds to.
/// </summary>
public class GodPvpFightMatch : Context
{
    /// <summary>
    /// Both sides start as fresh GodPvpBanHero objects, so their fields can be set before any
    /// player data arrives. The right side holds the opponent, which may be an NPC.
    /// </summary>
    public GodPvpFightMatch()
    {
        left = new GodPvpBanHero();
        right = new GodPvpBanHero();
    }

    /// <summary>
    /// 匹配界面左边的玩家数据
    /// </summary>
    public GodPvpBanHero left { get; private set; }
    /// <summary>
    /// 匹配界面右边的玩家(NPC)数据
    /// </summary>
    public GodPvpBanHero right { get; private set; }

    /// <summary>
    /// 是否处于匹配阶段
    /// </summary>
    readonly Property<bool> _privateIsMatchProperty = new Property<bool>();

    public Property<bool> IsMatchProperty
    {
        get
        {
            return _privateIsMatchProperty;
        }
    }

    /// <summary>
    /// IsMatch and IsDone are separate flags. Nothing here keeps them exclusive, so code that moves
    /// the screen from matching to done must set both.
    /// </summary>
    public bool IsMatch
    {
        get
        {
            return IsMatchProperty.GetValue();
        }
        set
        {
            IsMatchProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 是否匹配完毕
    /// </summary>
    readonly Property<bool> _privateIsDoneProperty = new Property<bool>();

    public Property<bool> IsDoneProperty
    {
        get
        {
            return _privateIsDoneProperty;
        }
    }

    public bool IsDone
    {
        get
        {
            return IsDoneProperty.GetValue();
        }
        set
        {
            IsDoneProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 匹配耗时
    /// </summary>
    readonly Property<string> _privateCostTimeProperty = new Property<string>();

    public Property<string> CostTimeProperty
    {
        get
        {
            return _privateCostTimeProperty;
        }
    }

    /// <summary>
    /// CostTime and TimeDown are strings, so seconds are formatted into display text before they
    /// are assigned. Neither flag above updates them.
    /// </summary>
    public string CostTime
    {
        get
        {
            return CostTimeProperty.GetValue();
        }
        set
        {
            CostTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 倒计时阶段
    /// </summary>
    readonly Property<string> _privateTimeDownProperty = new Property<string>();

    public Property<string> TimeDownProperty
    {
        get
        {
            return _privateTimeDownProperty;
        }
    }

    public string TimeDown
    {
        get
        {
            return TimeDownProperty.GetValue();
        }
        set
        {
            TimeDownProperty.SetValue(value);
        }
    }

	/// <summary>
	/// Forwards to the page registered on MainPageMgr, so it assumes that page has already been
	/// created.
	/// </summary>
	public void OnClickCancel(){
		// This handler changes none of this object's own flags or texts; any state change is left
		// to OnClickCancelMatch on the page.
		MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnClickCancelMatch();
	}
}

/// <summary>
/// 玩家信息
/// </summary>
public class GodPvpInfo : UserCtx
{
    /// <summary>
    /// 我目前的排名
    /// </summary>
    readonly Property<string> _privateRankLogoProperty = new Property<string>();

    /// <summary>
    /// The C-prefixed values (CGoldCoin, CDiamous, CWZB) describe what the player holds now. The
    /// T-prefixed ones (TRankLogo, TGoldCoin, TDiamous, TWZB) describe the next target rank. All of
    /// them are strings, so numbers are formatted before they are set.
    /// </summary>
    public Property<string> RankLogoProperty
    {
        get
        {
            return _privateRankLogoProperty;
        }
    }

    public string RankLogo
    {
        get
        {
            return RankLogoProperty.GetValue();
        }
        set
        {
            RankLogoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我下一个目标排名
    /// </summary>
    readonly Property<string> _privateTRankLogoProperty = new Property<string>();

    public Property<string> TRankLogoProperty
    {
        get
        {
            return _privateTRankLogoProperty;
        }
    }

    public string TRankLogo
    {
        get
        {
            return TRankLogoProperty.GetValue();
        }
        set
        {
            TRankLogoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我当前拥有的金币数
    /// </summary>
    readonly Property<string> _privateCGoldCoinProperty = new Property<string>();

    public Property<string> CGoldCoinProperty
    {
        get
        {
            return _privateCGoldCoinProperty;
        }
    }

    public string CGoldCoin
    {
        get
        {
            return CGoldCoinProperty.GetValue();
        }
        set
        {
            CGoldCoinProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我当前拥有的钻石数
    /// </summary>
    readonly Property<string> _privateCDiamousProperty = new Property<string>();

    public Property<string> CDiamousProperty
    {
        get
        {
            return _privateCDiamousProperty;
        }
    }

    public string CDiamous
    {
        get
        {
            return CDiamousProperty.GetValue();
        }
        set
        {
            CDiamousProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我当前拥有的图腾之子积分
    /// </summary>
    readonly Property<string> _privateCWZBProperty = new Property<string>();

    public Property<string> CWZBProperty
    {
        get
        {
            return _privateCWZBProperty;
        }
    }

    public string CWZB
    {
        get
        {
            return CWZBProperty.GetValue();
        }
        set
        {
            CWZBProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我下一个排名可以拿到的金币数
    /// </summary>
    readonly Property<string> _privateTGoldCoinProperty = new Property<string>();

    public Property<string> TGoldCoinProperty
    {
        get
        {
            return _privateTGoldCoinProperty;
        }
    }

    public string TGoldCoin
    {
        get
        {
            return TGoldCoinProperty.GetValue();
        }
        set
        {
            TGoldCoinProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我下一个排名可以拿到的钻石数
    /// </summary>
    readonly Property<string> _privateTDiamousProperty = new Property<string>();

    public Property<string> TDiamousProperty
    {
        get
        {
            return _privateTDiamousProperty;
        }
    }

    public string TDiamous
    {
        get
        {
            return TDiamousProperty.GetValue();
        }
        set
        {
            TDiamousProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我下一个排名可以拿到的图腾之子积分
    /// </summary>
    readonly Property<string> _privateTWZBProperty = new Property<string>();

    public Property<string> TWZBProperty
    {
        get
        {
            return _privateTWZBProperty;
        }
    }

    public string TWZB
    {
        get
        {
            return TWZBProperty.GetValue();
        }
        set
        {
            TWZBProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我还未领取的排名
    /// </summary>
    readonly Property<string> _privateTargetTipProperty = new Property<string>();

    public Property<string> TargetTipProperty
    {
        get
        {
            return _privateTargetTipProperty;
        }
    }

    public string TargetTip
    {
        get
        {
            return TargetTipProperty.GetValue();
        }
        set
        {
            TargetTipProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 我当前的排名是否有可领取的奖励
    /// </summary>
    readonly Property<bool> _privateHaveTargetRewardProperty = new Property<bool>();

    public Property<bool> HaveTargetRewardProperty
    {
        get
        {
            return _privateHaveTargetRewardProperty;
        }
    }

    /// <summary>
    /// HaveTargetReward is the only bool in this class. TargetTip carries the text, and nothing
    /// here ties the two together, so both must be updated together.
    /// </summary>
    public bool HaveTargetReward
    {
        get
        {
            return HaveTargetRewardProperty.GetValue();
        }
        set
        {
            HaveTargetRewardProperty.SetValue(value);
        }
    }

}

/// <summary>
/// BAN英雄
/// </summary>
public class GodPvpBanHero : BaseUnitContext, IHeroSetSkin
{
    /// <summary>
    /// 英雄是否是空的
    /// </summary>
    readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

    public Property<bool> IsEmptyProperty
    {
        get
        {
            return _privateIsEmptyProperty;
        }
    }

    /// <summary>
    /// Setting IsEmpty clears none of the other fields. An empty slot keeps its old name, icon and
    /// numbers until they are overwritten or Copy replaces them.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return IsEmptyProperty.GetValue();
        }
        set
        {
            IsEmptyProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Icon 头像
    /// </summary>
    readonly Property<string> _privateIconProperty = new Property<string>();

    public Property<string> IconProperty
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
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Name 名称
    /// </summary>
    readonly Property<string> _privateNameProperty = new Property<string>();

    public Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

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

    /// <summary>
    /// FightValue 战斗力值
    /// </summary>
    readonly Property<string> _privateFightValProperty = new Property<string>();

    public Property<string> FightValProperty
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
            return FightValProperty.GetValue();
        }
        set
        {
            FightValProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 排名
    /// </summary>
    readonly Property<string> _privateRankProperty = new Property<string>();

    public Property<string> RankProperty
    {
        get
        {
            return _privateRankProperty;
        }
    }

    public string Rank
    {
        get
        {
            return RankProperty.GetValue();
        }
        set
        {
            RankProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 是否是红方？
    /// </summary>
    readonly Property<bool> _privateIsRedProperty = new Property<bool>();

    public Property<bool> IsRedProperty
    {
        get
        {
            return _privateIsRedProperty;
        }
    }

    /// <summary>
    /// IsRed and IsBlue are two independent flags rather than one side value. Copy carries both,
    /// and nothing stops them from being true or false at the same time.
    /// </summary>
    public bool IsRed
    {
        get
        {
            return IsRedProperty.GetValue();
        }
        set
        {
            IsRedProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 是否是蓝方？
    /// </summary>
    readonly Property<bool> _privateIsBlueProperty = new Property<bool>();

    public Property<bool> IsBlueProperty
    {
        get
        {
            return _privateIsBlueProperty;
        }
    }

    public bool IsBlue
    {
        get
        {
            return IsBlueProperty.GetValue();
        }
        set
        {
            IsBlueProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 头像环
    /// </summary>
    readonly Property<string> _privateStepBorderProperty = new Property<string>();

    public Property<string> StepBorderProperty
    {
        get
        {
            return _privateStepBorderProperty;
        }
    }

    public string StepBorder
    {
        get
        {
            return StepBorderProperty.GetValue();
        }
        set
        {
            StepBorderProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 头像背景
    /// </summary>
    readonly Property<string> _privateStepBgProperty = new Property<string>();

    public Property<string> StepBgProperty
    {
        get
        {
            return _privateStepBgProperty;
        }
    }

    public string StepBg
    {
        get
        {
            return StepBgProperty.GetValue();
        }
        set
        {
            StepBgProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 头像背部颜色
    /// </summary>
    readonly Property<string> _privateHeroBgProperty = new Property<string>();

    public Property<string> HeroBgProperty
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
            return HeroBgProperty.GetValue();
        }
        set
        {
            HeroBgProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 英雄星级底
    /// </summary>
    readonly Property<string> _privateHeroBoxProperty = new Property<string>();

    public Property<string> HeroBoxProperty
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
            return HeroBoxProperty.GetValue();
        }
        set
        {
            HeroBoxProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 英雄等级
    /// </summary>
    readonly Property<string> _privateLevelProperty = new Property<string>();

    public Property<string> LevelProperty 
    {
        get
        {
            return _privateLevelProperty;
        }
    }

    /// <summary>
    /// Level is a string like the other displayed numbers on this type.
    /// </summary>
    public string Level
    {
        get
        {
            return LevelProperty.GetValue();
        }
        set
        {
            LevelProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The cast throws if source is not a GodPvpBanHero; base.Copy runs last, after the fields of
    /// this type.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var item = (GodPvpBanHero)source;
        // Each value is assigned through its setter, so the copy goes through this object's own
        // Property objects and views bound to this object refresh. The source keeps its Property
        // objects.
        this.Rank = item.Rank;
        this.FightVal = item.FightVal;
        this.Name = item.Name;
        this.Icon = item.Icon;
        this.IsEmpty = item.IsEmpty;
        this.IsRed = item.IsRed;
        this.IsBlue = item.IsBlue;
        this.StepBg = item.StepBg;
        this.StepBorder = item.StepBorder;
        this.HeroBox = item.HeroBox;
        this.HeroBg = item.HeroBg;
        this.Level = item.Level;
        base.Copy(source);
    }

    /// <summary>
    /// OnClick and OnClickLeft have empty bodies, so a bound click on either does nothing.
    /// </summary>
    public void OnClick()
    {
    }

    public void OnClickLeft()
    {
    }

    /// <summary>
    /// Unlike the two empty handlers above, this one passes the hero's inherited ID on to the
    /// page's OnClickBottom.
    /// </summary>
    public void OnClickSelect()
    {
        // The ID is turned into a string before it is passed on.
        MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnClickBottom(this.ID + string.Empty);
    }


    /// <summary>
    /// Fills the three display fields from a single HeroSkinMgr lookup. The id, isHid and isPvp
    /// arguments pass straight through, with isPvp defaulting to false. Name, Level and the other
    /// fields are left as they were.
    /// </summary>
    public void SetSkinIcon(string id, bool isHid, bool isPvp = false)
    {
        SkinHeroData data = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(id, isHid, isPvp);
        this.Icon = data.icon;
        this.StepBg = data.stepBg;
        this.StepBorder = data.stepBorder;
    }

    /// <summary>
    /// 设置对手或NPC皮肤
    /// </summary>
    /// <param name="cid">英雄卡片id</param>
    /// <param name="skinId">皮肤解锁id</param>
    /// <param name="hid">英雄id</param>
    public void SetSkinIconByCid(string cid, string skinId, string hid)
    {

        // Uses only the last character of cid, e.g. a cid ending in 3 gives "head_box03b"; an
        // empty cid throws.
        string s = cid.Substring(cid.Length - 1);
        this.StepBg = string.Format("head_box0{0}b", s);          
        // int.Parse throws if the looked-up value is not a number; unlockLv and borderLv are
        // looked up but never used below.
        int unlockLv = int.Parse(DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.unlockLv + string.Empty));      
        string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(cid,HeroSkinKey.borderLv + string.Empty);
        // Unlike SetSkinIcon, this always asks HeroSkinMgr with isHid and isPvp both true.
        SkinHeroData data = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hid,true,true);

        // stepBorder is the only value taken from data; the StepBg above comes from cid and the
        // Icon below from the skin table.
        this.StepBorder = data.stepBorder;      
        // The icon is read from the row for skinId rather than hid, so a skinned opponent shows
        // the skin's picture while the border still follows hid.
        this.Icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId,HeroSkinKey.icon + string.Empty);

        Debug.Log("bb:" + this.StepBorder);

    }

}

/// <summary>
/// 英雄数据集合
/// </summary>
public class GodPvpBanHeroInfo : Context
{
    /// <summary>
    /// The constructor is empty because the hero list and the flag are created by their field
    /// initialisers.
    /// </summary>
    public GodPvpBanHeroInfo()
    {
    }

    /// <summary>
    /// Passed false at construction, like every Collection in these files.
    /// </summary>
    readonly Collection<GodPvpBanHero> _privateHeros = new Collection<GodPvpBanHero>(false);

    /// <summary>
    /// 英雄列表
    /// </summary>
    public Collection<GodPvpBanHero> Heros
    {
        // The Collection object never changes, so views bind to it once and code changes its
        // contents in place.
        get { return _privateHeros; }
    }

    /// <summary>
    /// 确认是否完成？
    /// </summary>
    readonly Property<bool> _privateIsDoneProperty = new Property<bool>();

    public Property<bool> IsDoneProperty
    {
        get
        {
            return _privateIsDoneProperty;
        }
    }

    /// <summary>
    /// This flag is separate from GodPvpFightMatch.IsDone, and each side of the ban screen keeps
    /// its own.
    /// </summary>
    public bool IsDone
    {
        get
        {
            return IsDoneProperty.GetValue();
        }
        set
        {
            IsDoneProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 确认按钮回调
    /// </summary>
    public void OnClickConfirm()
    {
    }

}

/// <summary>
/// PvP BAN界面
/// </summary>
public class GodPvpFightBan : Context
{
    /// <summary>
    /// Each side gets its own GodPvpBanHeroInfo, so left and right have separate hero lists and
    /// separate IsDone flags.
    /// </summary>
    public GodPvpFightBan()
    {
        left = new GodPvpBanHeroInfo();
        right = new GodPvpBanHeroInfo();
    }

    /// <summary>
    /// left and right have private setters, so the objects are fixed once the constructor runs.
    /// </summary>
    public GodPvpBanHeroInfo left { get; private set; }

    public GodPvpBanHeroInfo right { get; private set; }

    /// <summary>
    /// 倒计时时间
    /// </summary>
    readonly Property<string> _privateTimeDownProperty = new Property<string>();

    public Property<string> TimeDownProperty
    {
        get
        {
            return _privateTimeDownProperty;
        }
    }

    /// <summary>
    /// A string set by whoever runs the countdown; this class does not count anything itself.
    /// </summary>
    public string TimeDown
    {
        get
        {
            return TimeDownProperty.GetValue();
        }
        set
        {
            TimeDownProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 英雄BAN提示文字
    /// </summary>
    readonly Property<string> _privateBanTipsProperty = new Property<string>();

    public Property<string> BanTipsProperty
    {
        get
        {
            return _privateBanTipsProperty;
        }
    }

    public string BanTips
    {
        get
        {
            return BanTipsProperty.GetValue();
        }
        set
        {
            BanTipsProperty.SetValue(value);
        }
    }
}

/// <summary>
/// Rule popup: rule text and the daily and weekly reward tiers.
/// </summary>
public class GodPvpFightRule : Context
{
    /// <summary>
    /// 规则文字
    /// </summary>
    readonly Property<string> _privateContentProperty = new Property<string>();

    public Property<string> ContentProperty
    {
        get
        {
            return _privateContentProperty;
        }
    }

    public string Content
    {
        get
        {
            return ContentProperty.GetValue();
        }
        set
        {
            ContentProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 日奖励内容
    /// </summary>
    readonly Collection<GodPvpRuleItem> _privateDayRewardCollection = new Collection<GodPvpRuleItem>(false);

    /// <summary>
    /// Day and week tiers are kept in two separate lists, and each GodPvpRuleItem carries its own
    /// title and items.
    /// </summary>
    public Collection<GodPvpRuleItem> DayRewardCollection
    {
        get { return _privateDayRewardCollection; }
    }

    /// <summary>
    /// 周奖励内容
    /// </summary>
    readonly Collection<GodPvpRuleItem> _privateWeekRewardCollection = new Collection<GodPvpRuleItem>(false);

    public Collection<GodPvpRuleItem> WeekRewardCollection
    {
        get { return _privateWeekRewardCollection; }
    }

	/// <summary>
	/// Closing is left to the page's OnClickCloseRule; this method itself leaves Content and both
	/// lists untouched.
	/// </summary>
	public void OnClickCloseInfo(){
		MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnClickCloseRule();
	}
}

/// <summary>
/// One reward tier: a title and its items.
/// </summary>
public class GodPvpRuleItem : BaseUnitContext
{
    /// <summary>
    /// The constructor is empty because Items is created by its field initialiser, so a new tier
    /// starts with an empty list.
    /// </summary>
    public GodPvpRuleItem()
    {
    }

    /// <summary>
    /// 标题
    /// </summary>
    readonly Property<string> _privateRankTitleProperty = new Property<string>();

    public Property<string> RankTitleProperty
    {
        get
        {
            return _privateRankTitleProperty;
        }
    }

    public string RankTitle
    {
        get
        {
            return RankTitleProperty.GetValue();
        }
        set
        {
            RankTitleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 奖励
    /// </summary>
    readonly Collection<BaseItemContext> _privateItems = new Collection<BaseItemContext>(false);

    /// <summary>
    /// Items is never replaced; Copy changes its contents in place.
    /// </summary>
    public Collection<BaseItemContext> Items
    {
        get { return _privateItems; }
    }

    /// <summary>
    /// The item list goes through Tools.CopyContextList, while the title is copied directly.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        var item = (GodPvpRuleItem)source;
        this.RankTitle = item.RankTitle;
        // Passes the source first and the destination second, so the source tier's Items go into
        // this tier's Items, which stays the same Collection object.
        Tools.CopyContextList(item.Items, this.Items);
        // base.Copy runs after this type's own fields, the same order as the other Copy overrides
        // here.
        base.Copy(source);
    }
}

/// <summary>
/// One line of the battle log.
/// </summary>
public class GodPvpFightLogItem : BaseUnitContext
{
    readonly Property<string> _privateLContentProperty = new Property<string>();

    public Property<string> LContentProperty
    {
        get
        {
            return _privateLContentProperty;
        }
    }

    public string LContent
    {
        get
        {
            return LContentProperty.GetValue();
        }
        set
        {
            LContentProperty.SetValue(value);
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException when source is a different BaseUnitContext type, as
        // in the other Copy overrides.
        var item = (GodPvpFightLogItem)source;
        this.LContent = item.LContent;
        base.Copy(source);
    }
}

/// <summary>
/// The battle log list; closing goes through the registered page.
/// </summary>
public class GodPvpFightLog : Context
{
    public GodPvpFightLog()
    {
    }
    /// <summary>
    /// 战报数据
    /// </summary>
    readonly Collection<GodPvpFightLogItem> _privateLogList = new Collection<GodPvpFightLogItem>(false);

    /// <summary>
    /// The list object is fixed, so callers fill or clear it in place. This class only exposes the
    /// list and the close button.
    /// </summary>
    public Collection<GodPvpFightLogItem> LogList
    {
        get { return _privateLogList; }
    }

    public void OnClickCloseLog()
    {
        // Closes through the page, the same way the rule popup does; the log list is not cleared
        // here.
        MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.OnClickCloseLog();
    }
}
