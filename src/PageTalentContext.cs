/*
 * Defines the EZData contexts behind the talent page: one for the page, one per talent leaf, one
 * per attribute or skill row, and one per prerequisite entry. Each value is a private readonly
 * Property<T> exposed twice, once as the Property object for binding and once as a plain accessor
 * that calls GetValue or SetValue. Setting CampState also rewrites MainInfoTitle. The click
 * handlers hold no logic of their own: they forward to the pageTalent page stored in MainPageMgr's
 * context, and the leaf handlers pass the leaf itself, so that page must be registered before any
 * click arrives. The resource buttons turn a UserKey into a resource id and open the place where
 * that resource is obtained.
 */
using EZData;
using UnityEngine;
/// <summary>
/// 页面 潜能页面 上下文
/// </summary>
public class PageTalentContext : Context
{
    /// <summary>
    /// A plain field rather than a Property; the only code here that reads it is OnClickGetInfo.
    /// </summary>
    public UserKey needResourceKey;

    //召唤师或者英雄 的潜能数据
    /// <summary>
    /// 觉醒第二个英雄的 模型
    /// </summary>
    private readonly Property<string> _privateAwakeSecondHeroModelProperty = new Property<string>();
    /// <summary>
    /// Bindings use this Property object; AwakeSecondHeroModel just reads or writes its value.
    /// </summary>
    public Property<string> AwakeSecondHeroModelProperty
    {
        get { return _privateAwakeSecondHeroModelProperty; }
    }

    public string AwakeSecondHeroModel
    {
        get { return AwakeSecondHeroModelProperty.GetValue(); }
        set { AwakeSecondHeroModelProperty.SetValue(value); }
    }

    /// <summary>
    /// 当前所处的界格，对应阵营编号  0是队伍 12456阵营
    /// </summary>
    private readonly Property<int> _privateCampStateProperty = new Property<int>();
    public Property<int> CampStateProperty
    {
        get { return _privateCampStateProperty; }
    }
    /// <summary>
    /// Besides storing the camp number, the setter replaces the main title, so anything written to
    /// MainInfoTitle earlier is overwritten each time CampState is set.
    /// </summary>
    public int CampState
    {
        get { return CampStateProperty.GetValue(); }
        set
        {
            // The value is stored before the title is built, so a listener on CampStateProperty
            // runs while the old title is still in place.
            CampStateProperty.SetValue(value);
            // For 0 the title is the localized "队伍潜能" entry; for any other value, such as 3, the
            // "{0}潜能" entry is formatted with the name Tools.GetCampName returns for "3". No range
            // is checked, so unlisted numbers still go through GetCampName.
            if (value == 0)
            {
                MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("队伍潜能");
            }
            else
            {
                MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("{0}潜能", Tools.GetCampName(value.ToString()));
            }
        }
    }

    /// <summary>
    /// 是否显示 详细的潜能树情况
    /// </summary>
    private readonly Property<bool> _privateIsShowTalentDetailProperty = new Property<bool>();
    public Property<bool> IsShowTalentDetailProperty
    {
        get { return _privateIsShowTalentDetailProperty; }
    }
    /// <summary>
    /// Exposed as a bool Property so the detail tree view can bind to it directly.
    /// </summary>
    public bool IsShowTalentDetail
    {
        get { return IsShowTalentDetailProperty.GetValue(); }
        set { IsShowTalentDetailProperty.SetValue(value); }
    }

    /// <summary>
    /// 主面板 标题内容
    /// </summary>
    private readonly Property<string> _privateMainInfoTitleProperty = new Property<string>();
    public Property<string> MainInfoTitleProperty
    {
        get { return _privateMainInfoTitleProperty; }
    }
    /// <summary>
    /// Apart from direct assignment, the CampState setter writes this.
    /// </summary>
    public string MainInfoTitle
    {
        get { return MainInfoTitleProperty.GetValue(); }
        set { MainInfoTitleProperty.SetValue(value); }
    }
    /// <summary>
    /// 潜能树 集合
    /// </summary>
    private readonly Collection<TalentLeafContext> _privateTalentTreeCollection = new Collection<TalentLeafContext>(false);
    public Collection<TalentLeafContext> TalentTreeCollection
    {
        get { return _privateTalentTreeCollection; }
    }

    /// <summary>
    /// 觉醒属性 集合
    /// </summary>
    private readonly Collection<TalentAttrContext> _privateTalentPropCollection = new Collection<TalentAttrContext>(false);
    /// <summary>
    /// Awakening attributes and skills use the same TalentAttrContext type, so both lists share one
    /// row layout.
    /// </summary>
    public Collection<TalentAttrContext> TalentPropCollection
    {
        get { return _privateTalentPropCollection; }
    }

    /// <summary>
    /// 觉醒技能集合
    /// </summary>
    private readonly Collection<TalentAttrContext> _privateTalentSkillCollection = new Collection<TalentAttrContext>(false);
    /// <summary>
    /// Same element type as TalentPropCollection but a separate list, so skills and attributes are
    /// filled and cleared on their own.
    /// </summary>
    public Collection<TalentAttrContext> TalentSkillCollection
    {
        get { return _privateTalentSkillCollection; }
    }

    //底端的显示数据

    /// <summary>
    /// 剩余星星数据
    /// </summary>
    private readonly Property<string> _privateRemainStarProperty = new Property<string>();
    public Property<string> RemainStarProperty
    {
        get { return _privateRemainStarProperty; }
    }
    /// <summary>
    /// Held as text ready for display, not as a number, so nothing here can compare or count stars.
    /// </summary>
    public string RemainStar
    {
        get { return RemainStarProperty.GetValue(); }
        set { RemainStarProperty.SetValue(value); }
    }

    /// <summary>
    /// 剩余时间数据
    /// </summary>
    private readonly Property<string> _privateResetTimeProperty = new Property<string>();
    public Property<string> ResetTimeProperty
    {
        get { return _privateResetTimeProperty; }
    }
    /// <summary>
    /// Also display text; this class does no counting down.
    /// </summary>
    public string ResetTime
    {
        get { return ResetTimeProperty.GetValue(); }
        set { ResetTimeProperty.SetValue(value); }
    }

    /// <summary>
    /// 资源图标
    /// </summary>
    private readonly Property<string> _privateResourceIconProperty = new Property<string>();
    public Property<string> ResourceIconProperty
    {
        get { return _privateResourceIconProperty; }
    }
    /// <summary>
    /// Shown together with ResourceRemain for the resource needed by the current branch.
    /// </summary>
    public string ResourceIcon
    {
        get { return ResourceIconProperty.GetValue(); }
        set { ResourceIconProperty.SetValue(value); }
    }

    /// <summary>
    /// 资源数量
    /// </summary>
    private readonly Property<string> _privateResourceRemainProperty = new Property<string>();
    public Property<string> ResourceRemainProperty
    {
        get { return _privateResourceRemainProperty; }
    }
    public string ResourceRemain
    {
        get { return ResourceRemainProperty.GetValue(); }
        set { ResourceRemainProperty.SetValue(value); }
    }

    /// <summary>
    /// 0:宝典潜能  1： 召唤师觉醒 2:队伍潜能   3:阵营潜能 觉醒产石
    /// </summary>
    private readonly Property<int> _privateBranchStateProperty = new Property<int>();
    public Property<int> BranchStateProperty
    {
        get { return _privateBranchStateProperty; }
    }
    /// <summary>
    /// The setter stores any int without checking it, so values outside the four listed in the
    /// comment are kept as they are.
    /// </summary>
    public int BranchState
    {
        get { return BranchStateProperty.GetValue(); }
        set { BranchStateProperty.SetValue(value); }
    }

    /// <summary>
    /// 战斗力
    /// </summary>
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty
    {
        get { return _privateFightValProperty; }
    }
    /// <summary>
    /// Already formatted as text, like the other display values here.
    /// </summary>
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }

    /// <summary>
    /// The four sub-contexts are made once here and have private setters, so no outside code can
    /// replace them; bindings made to them stay valid for as long as this context lives.
    /// </summary>
    public PageTalentContext()
    {
        talentLeafInfo = new TalentLeafContext();
        branchAwakeStrengthCtx = new TalentBranchAwakeStrengthContext();
        branchSkillCtx = new TalentBranchTeamSkillContext();
        branchSecondAwakeCtx = new TalentBranchSecondAwakeContext();
    }

    /// <summary>
    /// 前往资源获得处
    /// </summary>
    public void OnClickGetInfo()
    {
        // Adding string.Empty turns the enum into its member name, e.g. UserKey.gold becomes
        // "gold", and that name is what ResourcesMgr looks up.
        string resourceId = DataSingleton<ResourcesMgr>.instance.GetResourceId(needResourceKey + string.Empty);
        // The empty string and true are passed through unchanged to GotoGetInfo.
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(resourceId, string.Empty, true);
    }

    /// <summary>
    /// 打开信息面板
    /// </summary>
    public void OnClickInfomation()
    {
        // Paired with OnCloseInfomation, which sends false to the same page method, so the page
        // sees a single show or hide switch.
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickInfomation(true);
    }

    /// <summary>
    /// 关闭信息面板
    /// </summary>
    public void OnCloseInfomation()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickInfomation(false);
    }

    /// <summary>
    /// A separate instance from the entries in TalentTreeCollection, made in the constructor.
    /// </summary>
    public TalentLeafContext talentLeafInfo
    {
        get;
        private set;
    }

    public TalentBranchAwakeStrengthContext branchAwakeStrengthCtx
    {
        get;
        private set;
    }

    public TalentBranchTeamSkillContext branchSkillCtx
    {
        get;
        private set;
    }

    public TalentBranchSecondAwakeContext branchSecondAwakeCtx
    {
        get;
        private set;
    }

    /// <summary>
    /// 点击其他区域 相当于关闭当前状态
    /// </summary>
    public void OnClickEmpty()
    {
        // Like the other handlers here, this relies on pageTalent already being set in
        // MainPageMgr's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickEmpty();
    }

    /// <summary>
    /// 点击重置按钮
    /// </summary>
    public void OnClickReset()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickReset();
    }

    /// <summary>
    /// 关闭显示次级英雄模型
    /// </summary>
    public void OnClickHideAwakeHero()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickHideAwakeHero();
    }
}
/// <summary>
/// 潜能区域 单个树叶的上下文
/// </summary>
public class TalentLeafContext : Context
{
    /// <summary>
    /// talentId, needResourceKey and needResourceCtn are plain fields rather than Properties, so
    /// bindings do not read them; this class itself reads only needResourceKey, in OnClickGetInfo.
    /// </summary>
    public string talentId;
    public UserKey needResourceKey;
    public int needResourceCtn;

    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get { return _privateIconProperty; }
    }
	public string Icon
	{
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}
    private readonly Property<bool> _privateIsFullLevelProperty = new Property<bool>();
   	public Property<bool> IsFullLevelProperty
	{
		get { return _privateIsFullLevelProperty; }
	}
	public bool IsFullLevel
	{
		get { return IsFullLevelProperty.GetValue(); }
		set { IsFullLevelProperty.SetValue(value); }
	}
    private readonly Property<float> _privateLevelProgressProperty = new Property<float>();
    public Property<float> LevelProgressProperty
    {
        get { return _privateLevelProgressProperty; }
    }
	/// <summary>
	/// A float Property, unlike most values here, which are text or flags.
	/// </summary>
	public float LevelProgress
	{
		get { return LevelProgressProperty.GetValue(); }
		set { LevelProgressProperty.SetValue(value); }
	} 
    /// <summary>
    /// LineColor1 and LineColor2 pair with LineSpriteName1 and LineSpriteName2: each numbered
    /// colour goes with the sprite name of the same number.
    /// </summary>
    private readonly Property<Color> _privateLineColor1Property = new Property<Color>();
    public Property<Color> LineColor1Property
    {
        get { return _privateLineColor1Property; }
    }
	public Color LineColor1
	{
		get { return LineColor1Property.GetValue(); }
		set { LineColor1Property.SetValue(value); }
	}
    private readonly Property<Color> _privateLineColor2Property = new Property<Color>();
    public Property<Color> LineColor2Property
    {
        get { return _privateLineColor2Property; }
    }
	public Color LineColor2
	{
		get { return LineColor2Property.GetValue(); }
		set { LineColor2Property.SetValue(value); }
	}

    private readonly Property<string> _privateLineSpriteName1Property = new Property<string>();
    public Property<string> LineSpriteName1Property
    {
        get { return _privateLineSpriteName1Property; }
    }
	public string LineSpriteName1
	{
		get { return LineSpriteName1Property.GetValue(); }
		set { LineSpriteName1Property.SetValue(value); }
	}
    private readonly Property<string> _privateLineSpriteName2Property = new Property<string>();
    public Property<string> LineSpriteName2Property
    {
        get { return _privateLineSpriteName2Property; }
    }
	public string LineSpriteName2
	{
		get { return LineSpriteName2Property.GetValue(); }
		set { LineSpriteName2Property.SetValue(value); }
    } 
    private readonly Property<bool> _privateIsActiveProperty = new Property<bool>();
    public Property<bool> IsActiveProperty
    {
        get { return _privateIsActiveProperty; }
    }
	public bool IsActive
	{
		get { return IsActiveProperty.GetValue(); }
		set { IsActiveProperty.SetValue(value); }
	}
    private readonly Property<string> _privateDescriptProperty = new Property<string>();
    public Property<string> DescriptProperty
    {
        get { return _privateDescriptProperty; }
    }
	public string Descript
	{
		get { return DescriptProperty.GetValue(); }
		set { DescriptProperty.SetValue(value); }
	}
    private readonly Property<string> _privateUpLevelDescriptProperty = new Property<string>();
    public Property<string> UpLevelDescriptProperty
    {
        get { return _privateUpLevelDescriptProperty; }
    }
	public string UpLevelDescript
	{
		get { return UpLevelDescriptProperty.GetValue(); }
		set { UpLevelDescriptProperty.SetValue(value); }
	}
    private readonly Property<string> _privateCurrentRiseProperty = new Property<string>();
    public Property<string> CurrentRiseProperty
    {
        get { return _privateCurrentRiseProperty; }
    }
	public string CurrentRise
	{
		get { return CurrentRiseProperty.GetValue(); }
		set { CurrentRiseProperty.SetValue(value); }
	}
    private readonly Property<string> _privateNextRiseProperty = new Property<string>();
    public Property<string> NextRiseProperty
    {
        get { return _privateNextRiseProperty; }
    }
	public string NextRise
	{
		get { return NextRiseProperty.GetValue(); }
		set { NextRiseProperty.SetValue(value); }
	} 

    /// <summary>
    /// The prerequisite shows up three ways: this text, the per-entry PreTalentInfoCollection and
    /// the HasPreTalent flag; each is set separately.
    /// </summary>
    private readonly Property<string> _privatePreTalentInfoProperty = new Property<string>();
    public Property<string> PreTalentInfoProperty
    {
        get { return _privatePreTalentInfoProperty; }
    }
	public string PreTalentInfo
	{
		get { return PreTalentInfoProperty.GetValue(); }
		set { PreTalentInfoProperty.SetValue(value); }
	}
    private readonly Collection<PreTalentInfoCtx> _privatePreTalentInfoCollection = new Collection<PreTalentInfoCtx>(false);
    public Collection<PreTalentInfoCtx> PreTalentInfoCollection
    {
        get { return _privatePreTalentInfoCollection; }
    }

    private readonly Property<bool> _privateHasPreTalentProperty = new Property<bool>();
    public Property<bool> HasPreTalentProperty
    {
        get { return _privateHasPreTalentProperty; }
    }
	public bool HasPreTalent
	{
		get { return HasPreTalentProperty.GetValue(); }
		set { HasPreTalentProperty.SetValue(value); }
	}
    private readonly Property<bool> _privateIsAwakeStrengthProperty = new Property<bool>();
    public Property<bool> IsAwakeStrengthProperty
    {
        get { return _privateIsAwakeStrengthProperty; }
    }
	public bool IsAwakeStrength
	{
		get { return IsAwakeStrengthProperty.GetValue(); }
		set { IsAwakeStrengthProperty.SetValue(value); }
    }

    private readonly Property<string> _privateNeedStarProperty = new Property<string>();
    public Property<string> NeedStarProperty
    {
        get { return _privateNeedStarProperty; }
    }
	public string NeedStar
	{
		get { return NeedStarProperty.GetValue(); }
		set { NeedStarProperty.SetValue(value); }
	}
    private readonly Property<string> _privateResourceIconProperty = new Property<string>();
    public Property<string> ResourceIconProperty
    {
        get { return _privateResourceIconProperty; }
    }
	public string ResourceIcon
	{
		get { return ResourceIconProperty.GetValue(); }
		set { ResourceIconProperty.SetValue(value); }
	}
    private readonly Property<string> _privateResourceCountProperty = new Property<string>();
    public Property<string> ResourceCountProperty
    {
        get { return _privateResourceCountProperty; }
    }
	public string ResourceCount
	{
		get { return ResourceCountProperty.GetValue(); }
		set { ResourceCountProperty.SetValue(value); }
	}
    private readonly Property<string> _privateResourceNameProperty = new Property<string>();
    public Property<string> ResourceNameProperty
    {
        get { return _privateResourceNameProperty; }
    }
	public string ResourceName
	{
		get { return ResourceNameProperty.GetValue(); }
		set { ResourceNameProperty.SetValue(value); }
	}
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }
	public string Name
	{
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}
    private readonly Property<string> _privateLvTextProperty = new Property<string>();
    public Property<string> LvTextProperty
    {
        get { return _privateLvTextProperty; }
    }
	public string LvText
	{
		get { return LvTextProperty.GetValue(); }
		set { LvTextProperty.SetValue(value); }
	}

    /// <summary>
    /// IsCanLearn, IsPreTalentAchieve and IsStarEnough are independent flags; nothing in this class
    /// derives one from the others, so the caller must keep them consistent.
    /// </summary>
    private readonly Property<bool> _privateIsCanLearnProperty = new Property<bool>();
    public Property<bool> IsCanLearnProperty
    {
        get { return _privateIsCanLearnProperty; }
    }
	public bool IsCanLearn
	{
		get { return IsCanLearnProperty.GetValue(); }
		set { IsCanLearnProperty.SetValue(value); }
	} 
    private readonly Property<bool> _privateIsPreTalentAchieveProperty = new Property<bool>();
    public Property<bool> IsPreTalentAchieveProperty
    {
        get { return _privateIsPreTalentAchieveProperty; }
    }
	public bool IsPreTalentAchieve
	{
		get { return IsPreTalentAchieveProperty.GetValue(); }
		set { IsPreTalentAchieveProperty.SetValue(value); }
	}
    private readonly Property<bool> _privateIsStarEnoughProperty = new Property<bool>();
    public Property<bool> IsStarEnoughProperty
    {
        get { return _privateIsStarEnoughProperty; }
    }
	public bool IsStarEnough
	{
		get { return IsStarEnoughProperty.GetValue(); }
		set { IsStarEnoughProperty.SetValue(value); }
	} 
    /// <summary>
    /// Marks the selected leaf, which OnClickLeaf reports to the page.
    /// </summary>
    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
    public Property<bool> IsSelectProperty
    {
        get { return _privateIsSelectProperty; }
    }
	public bool IsSelect
	{
		get { return IsSelectProperty.GetValue(); }
		set { IsSelectProperty.SetValue(value); }
	}

    /// <summary>
    /// LevelUpEffect and UnLockEffect are string Properties, so the view reacts to changes in their
    /// text.
    /// </summary>
    private readonly Property<string> _privateLevelUpEffectProperty = new Property<string>();
    public Property<string> LevelUpEffectProperty
    {
        get { return _privateLevelUpEffectProperty; }
    }
	public string LevelUpEffect
	{
		get { return LevelUpEffectProperty.GetValue(); }
		set { LevelUpEffectProperty.SetValue(value); }
	}

    private readonly Property<string> _privateUnLockEffectProperty = new Property<string>();
    public Property<string> UnLockEffectProperty
    {
        get { return _privateUnLockEffectProperty; }
    }
	public string UnLockEffect
	{
		get { return UnLockEffectProperty.GetValue(); }
		set { UnLockEffectProperty.SetValue(value); }
	}


    public void CopyContext(TalentLeafContext newTalentLeaf)
    {
        System.Type type = typeof(TalentLeafContext);
    }

    /// <summary>
    /// Passes this leaf so the page knows which one was clicked without a lookup by talentId.
    /// </summary>
    public void OnClickLeaf()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickLeaf(this);
    }

    /// <summary>
    /// 学习
    /// </summary>
    public void OnClickLearn()
    {
        // The page gets the whole leaf context and can read its fields and flags directly.
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickLearn(this);
    }

    /// <summary>
    /// 前往资源获得处
    /// </summary>
    public void OnClickGetInfo()
    {
        // Works like the page-level OnClickGetInfo but uses this leaf's own needResourceKey.
        string resourceId = DataSingleton<ResourcesMgr>.instance.GetResourceId(needResourceKey+string.Empty);
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(resourceId, string.Empty, true);
    }
}
/// <summary>
/// 单个属性和技能事情的数据结构
/// </summary>
public class TalentAttrContext : Context
{
    /// <summary>
    /// One row type used by both the attribute list and the skill list of PageTalentContext; IsShow
    /// lets a row stay in its list while hidden.
    /// </summary>
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    public Property<bool> IsShowProperty
    {
        get { return _privateIsShowProperty; }
    }
    public bool IsShow
    {
        get { return IsShowProperty.GetValue(); }
        set { IsShowProperty.SetValue(value); }
    }
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get { return _privateIconProperty; }
    }
    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }
    private readonly Property<string> _privateAttrNameProperty = new Property<string>();
    public Property<string> AttrNameProperty
    {
        get { return _privateAttrNameProperty; }
    }
    public string AttrName
    {
        get { return AttrNameProperty.GetValue(); }
        set { AttrNameProperty.SetValue(value); }
    }
    private readonly Property<string> _privateAttrValProperty = new Property<string>();
    public Property<string> AttrValProperty
    {
        get { return _privateAttrValProperty; }
    }
    public string AttrVal
    {
        get { return AttrValProperty.GetValue(); }
        set { AttrValProperty.SetValue(value); }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get { return _privateLevelProperty; }
    }
    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }
    /// <summary>
    /// The name and the value each have their own colour Property, so they can be coloured
    /// differently.
    /// </summary>
    private readonly Property<Color> _privateAttrNameColorProperty = new Property<Color>();
    public Property<Color> AttrNameColorProperty
    {
        get { return _privateAttrNameColorProperty; }
    }
    public Color AttrNameColor
    {
        get { return AttrNameColorProperty.GetValue(); }
        set { AttrNameColorProperty.SetValue(value); }
    }
    private readonly Property<Color> _privateAttrValColorProperty = new Property<Color>();
    public Property<Color> AttrValColorProperty
    {
        get { return _privateAttrValColorProperty; }
    }
    public Color AttrValColor
    {
        get { return AttrValColorProperty.GetValue(); }
        set { AttrValColorProperty.SetValue(value); }
    }
}
/// <summary>
/// 上级潜能的数据
/// </summary>
public class PreTalentInfoCtx : Context
{
    /// <summary>
    /// One entry of TalentLeafContext.PreTalentInfoCollection; IsFullTalentLevel marks whether that
    /// prerequisite talent is at full level.
    /// </summary>
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get { return _privateIconProperty; }
    }
    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsFullTalentLevelProperty = new Property<bool>();
    public Property<bool> IsFullTalentLevelProperty
    {
        get { return _privateIsFullTalentLevelProperty; }
    }
    public bool IsFullTalentLevel
    {
        get { return IsFullTalentLevelProperty.GetValue(); }
        set { IsFullTalentLevelProperty.SetValue(value); }
    }
    private readonly Property<string> _privateDescriptProperty = new Property<string>();
    public Property<string> DescriptProperty
    {
        get { return _privateDescriptProperty; }
    }
    public string Descript
    {
        get { return DescriptProperty.GetValue(); }
        set { DescriptProperty.SetValue(value); }
    }
}
