/*
 * Backs one player entry in a PVP list and holds every value that entry's view binds to. Click
 * handlers send only this entry's inherited uid to the PVP page or the guild protoss page, reached
 * through the MainPageMgr singleton. Head presses show or hide team info in two ways: through the
 * PVP page, or by setting this item's own IsShowTeamInfo flag. Reward presses open or close a tip
 * through CommonPageMgr, using a currency id string.
 */
using UnityEngine;
using EZData;

public class PvpItem : UserCtx
{
    /// <summary>
    /// Sends this entry's uid to the PVP page's OnClickFightFive. Unlike OnClickPlay, it does not
    /// check IsMe first.
    /// </summary>
    public void OnClickFightFive()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickFightFive(this.uid);
    }
    /// <summary>
    /// Returns early when IsMe is set, so no challenge request is sent for the local player's own
    /// row. Any other row sends its uid to the PVP page.
    /// </summary>
    public void OnClickPlay()
    {
        if (this.IsMe)
        {
            return;
        }
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickPlay(this.uid);
    }

    /// <summary>
    /// Works like the PVP handlers but sends the uid to the guild protoss page, so this item can
    /// also back that page's list.
    /// </summary>
    public void OnClickProtossFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildProtoss.OnClickProtossFight(this.uid);
    }

    /// <summary>
    /// The head-press handlers come in two pairs. OnPressHead and OnPressHeadUp pass this item to
    /// the PVP page's ShowTeamInfo with true or false. ROnPressHead and ROnPressHeadUp set this
    /// item's IsShowTeamInfo directly.
    /// </summary>
    public void OnPressHead()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.ShowTeamInfo(this, true);
    }

    /// <summary>
    /// Calls nothing on the PVP page, so only views bound to this item's IsShowTeamInfo respond.
    /// </summary>
    public void ROnPressHead()
    {
        this.IsShowTeamInfo = true;
    }

    public void ROnPressHeadUp()
    {
        this.IsShowTeamInfo = false;
    }
    
    /// <summary>
    /// The release counterpart of OnPressHead: it passes the same item with false.
    /// </summary>
    public void OnPressHeadUp()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.ShowTeamInfo(this, false);
    }

    /// <summary>
    /// Closes the tip by passing false and an empty id. The direction and show type match
    /// RewardOnPressDown, so the two calls differ only in the flag and the id.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// The three currency handlers differ only in the id passed on. The gold coin handler passes
    /// "1", the diamond handler "2" and the WZB handler "10".
    /// </summary>
    public void RewardOnPressDownGoldCoin()
    {
        this.RewardOnPressDown("1");
    }

    public void RewardOnPressDownDiamous()
    {
        this.RewardOnPressDown("2");
    }

    public void RewardOnPressDownWZB()
    {
        this.RewardOnPressDown("10");
    }

    /// <summary>
    /// Opens a tip for the given id with PressDirection.Top and PressShowType.Custom. The last
    /// argument is always an empty string here.
    /// </summary>
    public void RewardOnPressDown(string cid)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    // 是否显示
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    /// <summary>
    /// Each field below follows one pattern. A readonly EZData Property holds the value, a getter
    /// exposes it for binding, and a plain accessor reads and writes through GetValue and SetValue.
    /// </summary>
    public Property<bool> IsShowProperty => _privateIsShowProperty;
    public bool IsShow { get => IsShowProperty.GetValue(); set => IsShowProperty.SetValue(value); }

    // 头像
    private readonly Property<string> _privateHeadProperty = new Property<string>();
    public Property<string> HeadProperty => _privateHeadProperty;
    public string Head { get => HeadProperty.GetValue(); set => HeadProperty.SetValue(value); }

    // 排名
    private readonly Property<int> _privateRankProperty = new Property<int>();
    public Property<int> RankProperty => _privateRankProperty;
    /// <summary>
    /// Rank is stored as an int, while HighestRank below is a string, so comparing the two needs
    /// parsing.
    /// </summary>
    public int Rank { get => RankProperty.GetValue(); set => RankProperty.SetValue(value); }

    // 历史最高排名
    private readonly Property<string> _privateHighestRankProperty = new Property<string>();
    public Property<string> HighestRankProperty => _privateHighestRankProperty;
    public string HighestRank { get => HighestRankProperty.GetValue(); set => HighestRankProperty.SetValue(value); }

    // 挑战奖励文字金币
    private readonly Property<string> _privateCGoldCoinProperty = new Property<string>();
    public Property<string> CGoldCoinProperty => _privateCGoldCoinProperty;
    /// <summary>
    /// The fields starting with C hold challenge reward texts, and the fields starting with T
    /// further down hold occupation reward texts. Each set covers gold coin, diamond and WZB, the
    /// same three currencies as the press-down handlers.
    /// </summary>
    public string CGoldCoin { get => CGoldCoinProperty.GetValue(); set => CGoldCoinProperty.SetValue(value); }
    // 挑战奖励文字魂钻
    private readonly Property<string> _privateCDiamousProperty = new Property<string>();
    public Property<string> CDiamousProperty => _privateCDiamousProperty;
    public string CDiamous { get => CDiamousProperty.GetValue(); set => CDiamousProperty.SetValue(value); }
    // 挑战奖励文字武之碑
    private readonly Property<string> _privateCWZBProperty = new Property<string>();
    public Property<string> CWZBProperty => _privateCWZBProperty;
    public string CWZB { get => CWZBProperty.GetValue(); set => CWZBProperty.SetValue(value); }

    // 占领奖励文字金币
    private readonly Property<string> _privateTGoldCoinProperty = new Property<string>();
    public Property<string> TGoldCoinProperty => _privateTGoldCoinProperty;
    public string TGoldCoin { get => TGoldCoinProperty.GetValue(); set => TGoldCoinProperty.SetValue(value); }
    // 占领奖励文字魂钻
    private readonly Property<string> _privateTDiamousProperty = new Property<string>();
    public Property<string> TDiamousProperty => _privateTDiamousProperty;
    public string TDiamous { get => TDiamousProperty.GetValue(); set => TDiamousProperty.SetValue(value); }
    // 占领奖励文字武之碑
    private readonly Property<string> _privateTWZBProperty = new Property<string>();
    public Property<string> TWZBProperty => _privateTWZBProperty;
    public string TWZB { get => TWZBProperty.GetValue(); set => TWZBProperty.SetValue(value); }
    
    // 占领目标文字
    private readonly Property<string> _privateTargetTipProperty = new Property<string>();
    public Property<string> TargetTipProperty => _privateTargetTipProperty;
    public string TargetTip { get => TargetTipProperty.GetValue(); set => TargetTipProperty.SetValue(value); }

    // 是否要显示目标奖励
    private readonly Property<bool> _privateHaveTargetRewardProperty = new Property<bool>();
    public Property<bool> HaveTargetRewardProperty => _privateHaveTargetRewardProperty;
    /// <summary>
    /// A bool that sits beside the T reward texts and TargetTip. It is set separately from them and
    /// is not derived from them.
    /// </summary>
    public bool HaveTargetReward { get => HaveTargetRewardProperty.GetValue(); set => HaveTargetRewardProperty.SetValue(value); }

    // 是否显示挑战按钮
    private readonly Property<bool> _privateShowFightBtnProperty = new Property<bool>();
    public Property<bool> ShowFightBtnProperty => _privateShowFightBtnProperty;
    public bool ShowFightBtn { get => ShowFightBtnProperty.GetValue(); set => ShowFightBtnProperty.SetValue(value); }

    // 英雄背景
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty => _privateHeroBgProperty;
    public string HeroBg { get => HeroBgProperty.GetValue(); set => HeroBgProperty.SetValue(value); }

    // 英雄外框
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty => _privateHeroBoxProperty;
    public string HeroBox { get => HeroBoxProperty.GetValue(); set => HeroBoxProperty.SetValue(value); }

    // 头像模型
    private readonly Property<string> _privateHeroModelProperty = new Property<string>();
    public Property<string> HeroModelProperty => _privateHeroModelProperty;
    public string HeroModel { get => HeroModelProperty.GetValue(); set => HeroModelProperty.SetValue(value); }

    // 排名
    private readonly Property<string> _privateRankSpriteProperty = new Property<string>();
    public Property<string> RankSpriteProperty => _privateRankSpriteProperty;
    /// <summary>
    /// A string shown for the rank. It is kept apart from the numeric Rank, and nothing here links
    /// the two, so both must be set.
    /// </summary>
    public string RankSprite { get => RankSpriteProperty.GetValue(); set => RankSpriteProperty.SetValue(value); }

    // 上阵角色数据  
    private readonly Collection<HeroBottomCtx> _privateHeroItemCollection = new Collection<HeroBottomCtx>(false);
    /// <summary>
    /// Holds HeroBottomCtx entries for the lineup. It is built the same way as the reward
    /// collection in the rules context, with false.
    /// </summary>
    public Collection<HeroBottomCtx> HeroItemCollection => _privateHeroItemCollection;

    // 是否显示阵容信息界面
    private readonly Property<bool> _privateIsShowTeamInfoProperty = new Property<bool>();
    public Property<bool> IsShowTeamInfoProperty => _privateIsShowTeamInfoProperty;
    /// <summary>
    /// Written only by ROnPressHead (true) and ROnPressHeadUp (false) within this class.
    /// </summary>
    public bool IsShowTeamInfo { get => IsShowTeamInfoProperty.GetValue(); set => IsShowTeamInfoProperty.SetValue(value); }
    
    // 等级
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty => _privateLevelProperty;
    public string Level { get => LevelProperty.GetValue(); set => LevelProperty.SetValue(value); }

    // 昵称
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty => _privateNameProperty;
    public string Name { get => NameProperty.GetValue(); set => NameProperty.SetValue(value); }

    // 军团名称
    private readonly Property<string> _privateBelongGuildProperty = new Property<string>();
    public Property<string> BelongGuildProperty => _privateBelongGuildProperty;
    public string BelongGuild { get => BelongGuildProperty.GetValue(); set => BelongGuildProperty.SetValue(value); }
    
    // 可攻占数量
    private readonly Property<string> _privateCanRobProtossProperty = new Property<string>();
    public Property<string> CanRobProtossProperty => _privateCanRobProtossProperty;
    public string CanRobProtoss { get => CanRobProtossProperty.GetValue(); set => CanRobProtossProperty.SetValue(value); }

    // 是不是自己
    private readonly Property<bool> _privateIsMeProperty = new Property<bool>();
    public Property<bool> IsMeProperty => _privateIsMeProperty;
    /// <summary>
    /// OnClickPlay reads this flag to skip sending a challenge for the local player's own row.
    /// </summary>
    public bool IsMe { get => IsMeProperty.GetValue(); set => IsMeProperty.SetValue(value); }

    // 是否显示一键击败五个
    private readonly Property<bool> _privateShowFiveProperty = new Property<bool>();
    public Property<bool> ShowFiveProperty => _privateShowFiveProperty;
    public bool ShowFive { get => ShowFiveProperty.GetValue(); set => ShowFiveProperty.SetValue(value); }

    // 快速战斗次数
    private readonly Property<string> _privateFastFightNumProperty = new Property<string>();
    public Property<string> FastFightNumProperty => _privateFastFightNumProperty;
    /// <summary>
    /// Stored as text, like Level and CanRobProtoss, so any count must be formatted before it is
    /// assigned.
    /// </summary>
    public string FastFightNum { get => FastFightNumProperty.GetValue(); set => FastFightNumProperty.SetValue(value); }
}
