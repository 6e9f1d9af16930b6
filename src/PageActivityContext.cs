using UnityEngine;
using EZData;

/// <summary>
/// 活动上下文
/// </summary>
public class PageActivityContext:Context
{
    /// <summary>
    /// 模块名称
    /// </summary>
    readonly EZData.Property<string> _privateModuleNameProperty = new EZData.Property<string>();
    /// <summary>
    /// 活动清单
    /// </summary>
    readonly EZData.Collection<PageActivityItemContext> _privateMissionCollection = new EZData.Collection<PageActivityItemContext>(false);
    /// <summary>
    /// 模块类型
    /// </summary>
    readonly EZData.Property<int> _privateModuleTypeProperty = new EZData.Property<int>();

    /// <summary>
    /// Detail-panel context, created once with this context and kept for its whole life. The
    /// private setter keeps the same instance for anything bound to it.
    /// </summary>
    public PageActivityInfoContext infoCxt { get; private set; }
    /// <summary>
    /// Bound context for the activity list screen. It holds the module name and type, the
    /// collection of activity entries shown in the list, and a detail context for the selected
    /// entry. Each entry forwards clicks to the activity page on the main page manager, so that
    /// page must be registered there before entries are clicked.
    /// </summary>
    public PageActivityContext()
    {
        // Created in the constructor so infoCxt is never null once the context exists. Callers can
        // bind to it before any activity is selected.
        infoCxt = new PageActivityInfoContext();
    }
    /// <summary>
    /// 模块名称
    /// </summary>
    public EZData.Property<string> ModuleNameProperty { get { return _privateModuleNameProperty; } }
    /// <summary>
    /// 模块名称
    /// </summary>
    public string ModuleName { get { return ModuleNameProperty.GetValue(); } set { ModuleNameProperty.SetValue(value); } }
    /// <summary>
    /// 活动清单
    /// </summary>
    public EZData.Collection<PageActivityItemContext> MissionCollection { get { return _privateMissionCollection; } }
    /// <summary>
    /// 模块类型
    /// </summary>
    public EZData.Property<int> ModuleTypeProperty { get { return _privateModuleTypeProperty; } }
    /// <summary>
    /// 模块类型
    /// </summary>
    public int ModuleType { get { return ModuleTypeProperty.GetValue(); } set { ModuleTypeProperty.SetValue(value); } }
}

/// <summary>
/// 活动条目上下文
/// </summary>
public class PageActivityItemContext : Context
{
    //活动ID
    public string activityId;
    
    /// <summary>
    /// 活动是否开启
    /// </summary>
    readonly EZData.Property<bool> _privateisInOpenTimeProperty = new EZData.Property<bool>();
    /// <summary>
    /// 活动是否显示
    /// </summary>
    readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>();
    /// <summary>
    /// 活动名称
    /// </summary>
    readonly EZData.Property<string> _privateMissionNameProperty = new EZData.Property<string>();
    /// <summary>
    /// 活动图片
    /// </summary>
    readonly EZData.Property<Texture2D> _privateMissionTextureProperty = new EZData.Property<Texture2D>();
    /// <summary>
    /// 活动开放时间
    /// </summary>
    readonly EZData.Property<string> _privateOpenTimeProperty = new EZData.Property<string>();
    /// <summary>
    /// 奖励描述
    /// </summary>
    readonly EZData.Property<string> _privateRewardDescriptProperty = new EZData.Property<string>();
    /// <summary>
    /// 推荐等级
    /// </summary>
    readonly EZData.Property<string> _privateAdviceProperty = new EZData.Property<string>();
    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    readonly EZData.Property<string> _privateRemainPlayTimeProperty = new EZData.Property<string>();
    /// <summary>
    /// 消耗体力值
    /// </summary>
    readonly EZData.Property<string> _privateCostPowerProperty = new EZData.Property<string>();
    /// <summary>
    /// 图片颜色
    /// </summary>
    readonly EZData.Property<Color> _privatePictureColorProperty = new EZData.Property<Color>();
    /// <summary>
    /// 锁
    /// </summary>
    readonly EZData.Property<bool> _privateIsLockProperty = new EZData.Property<bool>();
    /// <summary>
    /// 是否显示红点
    /// </summary>
    readonly EZData.Property<bool> _privateIsShowRedPointProperty = new EZData.Property<bool>();

    /// <summary>
    /// 活动是否开启
    /// </summary>
    public EZData.Property<bool> isInOpenTimeProperty { get { return _privateisInOpenTimeProperty; } }
    /// <summary>
    /// 活动是否开启
    /// </summary>
    public bool isInOpenTime { get { return isInOpenTimeProperty.GetValue(); } set { isInOpenTimeProperty.SetValue(value); } }
    /// <summary>
    /// 活动是否显示
    /// </summary>
    public EZData.Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
    /// <summary>
    /// 活动是否显示
    /// </summary>
    public bool IsShow { get { return IsShowProperty.GetValue(); } set { IsShowProperty.SetValue(value); } }
    /// <summary>
    /// 活动名称
    /// </summary>
    public EZData.Property<string> MissionNameProperty { get { return _privateMissionNameProperty; } }
    /// <summary>
    /// 活动名称
    /// </summary>
    public string MissionName { get { return MissionNameProperty.GetValue(); } set { MissionNameProperty.SetValue(value); } }
    /// <summary>
    /// 活动图片
    /// </summary>
    public EZData.Property<Texture2D> MissionTextureProperty { get { return _privateMissionTextureProperty; } }
    /// <summary>
    /// 活动图片
    /// </summary>
    public Texture2D MissionTexture { get { return MissionTextureProperty.GetValue(); } set { MissionTextureProperty.SetValue(value); } }
    /// <summary>
    /// 活动开放时间
    /// </summary>
    public EZData.Property<string> OpenTimeProperty { get { return _privateOpenTimeProperty; } }
    /// <summary>
    /// 活动开放时间
    /// </summary>
    public string OpenTime { get { return OpenTimeProperty.GetValue(); } set { OpenTimeProperty.SetValue(value); } }
    /// <summary>
    /// 奖励描述
    /// </summary>
    public EZData.Property<string> RewardDescriptProperty { get { return _privateRewardDescriptProperty; } }
    /// <summary>
    /// 奖励描述
    /// </summary>
    public string RewardDescript { get { return RewardDescriptProperty.GetValue(); } set { RewardDescriptProperty.SetValue(value); } }
    /// <summary>
    /// 推荐等级
    /// </summary>
    public EZData.Property<string> AdviceProperty { get { return _privateAdviceProperty; } }
    /// <summary>
    /// 推荐等级
    /// </summary>
    public string Advice { get { return AdviceProperty.GetValue(); } set { AdviceProperty.SetValue(value); } }
    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    public EZData.Property<string> RemainPlayTimeProperty { get { return _privateRemainPlayTimeProperty; } }
    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    public string RemainPlayTime { get { return RemainPlayTimeProperty.GetValue(); } set { RemainPlayTimeProperty.SetValue(value); } }
    /// <summary>
    /// 消耗体力值
    /// </summary>
    public EZData.Property<string> CostPowerProperty { get { return _privateCostPowerProperty; } }
    /// <summary>
    /// 消耗体力值
    /// </summary>
    public string CostPower { get { return CostPowerProperty.GetValue(); } set { CostPowerProperty.SetValue(value); } }
    /// <summary>
    /// 图片颜色
    /// </summary>
    public EZData.Property<Color> PictureColorProperty { get { return _privatePictureColorProperty; } }
    /// <summary>
    /// 图片颜色
    /// </summary>
    public Color PictureColor { get { return PictureColorProperty.GetValue(); } set { PictureColorProperty.SetValue(value); } }
    /// <summary>
    /// 锁
    /// </summary>
    public EZData.Property<bool> IsLockProperty { get { return _privateIsLockProperty; } }
    /// <summary>
    /// 锁
    /// </summary>
    public bool IsLock { get { return IsLockProperty.GetValue(); } set { IsLockProperty.SetValue(value); } }

    /// <summary>
    /// 是否显示红点
    /// </summary>
    public EZData.Property<bool> IsShowRedPointProperty { get { return _privateIsShowRedPointProperty; } }
    /// <summary>
    /// 是否显示红点
    /// </summary>
    public bool IsShowRedPoint { get { return IsShowRedPointProperty.GetValue(); } set { IsShowRedPointProperty.SetValue(value); } }

    /// <summary>
    /// 点击条目
    /// </summary>
    public void OnClickMission()
    {
        //向活动页面广播点击条目
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.OnClickMission(this);
    }
    /// <summary>
    /// 挑战
    /// </summary>
    public void OnClickFight()
    {
        //向活动上下文广播挑战事件
        MonoSingleton<MainPageMgr>.instance.Context.pageActivity.info.OnClickFight();
    }
}
