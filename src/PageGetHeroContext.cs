/*
 * Data source for the new-hero panel. Each bindable value is an EZData.Property exposed for
 * binding, paired with a plain property that reads and writes its value, so code assigns for
 * example Name and the bound widgets follow the Property. Hcid is a plain field with no binding,
 * and SwitchHeroModel uses it to look up the hero's skin models. OnClickMask changes nothing here
 * and passes the click on to the pageGetHero page held by the main page manager's context.
 */
using EZData;

/// <summary>
/// 获得英雄面板数据源
/// </summary>
public class PageGetHeroContext : Context
{
    /// <summary>
    /// 武将表ID
    /// </summary>
    public string Hcid;

    /// <summary>
    /// 英雄是否觉醒状态
    /// </summary>
    public EZData.Property<bool> IsAwakeStateProperty { get; private set; } = new EZData.Property<bool>();
    /// <summary>
    /// Flipped by SwitchHeroModel, which uses it to choose between the normal and the awakened
    /// model.
    /// </summary>
    public bool IsAwakeState
    {
        get { return this.IsAwakeStateProperty.GetValue(); }
        set { this.IsAwakeStateProperty.SetValue(value); }
    }

    /// <summary>
    /// 获得新英雄特效
    /// </summary>
    public EZData.Property<string> GetNewHeroEffectProperty { get; private set; } = new EZData.Property<string>();
    public string GetNewHeroEffect
    {
        get { return this.GetNewHeroEffectProperty.GetValue(); }
        set { this.GetNewHeroEffectProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄模型
    /// </summary>
    public EZData.Property<string> HeroModelProperty { get; private set; } = new EZData.Property<string>();
    /// <summary>
    /// Holds a model name returned by HeroSkinMgr; SwitchHeroModel writes it.
    /// </summary>
    public string HeroModel
    {
        get { return this.HeroModelProperty.GetValue(); }
        set { this.HeroModelProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄名字
    /// </summary>
    public EZData.Property<string> NameProperty { get; private set; } = new EZData.Property<string>();
    public string Name
    {
        get { return this.NameProperty.GetValue(); }
        set { this.NameProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄职业图标
    /// </summary>
    public EZData.Property<string> CareerIconProperty { get; private set; } = new EZData.Property<string>();
    public string CareerIcon
    {
        get { return this.CareerIconProperty.GetValue(); }
        set { this.CareerIconProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄职业
    /// </summary>
    public EZData.Property<string> CareerProperty { get; private set; } = new EZData.Property<string>();
    public string Career
    {
        get { return this.CareerProperty.GetValue(); }
        set { this.CareerProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄效果
    /// </summary>
    public EZData.Property<string> TipProperty { get; private set; } = new EZData.Property<string>();
    public string Tip
    {
        get { return this.TipProperty.GetValue(); }
        set { this.TipProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄星级
    /// </summary>
    public EZData.Property<string> StarLvProperty { get; private set; } = new EZData.Property<string>();
    public string StarLv
    {
        get { return this.StarLvProperty.GetValue(); }
        set { this.StarLvProperty.SetValue(value); }
    }

    /// <summary>
    /// 特征
    /// </summary>
    public EZData.Property<string> FeatureProperty { get; private set; } = new EZData.Property<string>();
    public string Feature
    {
        get { return this.FeatureProperty.GetValue(); }
        set { this.FeatureProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否新获得英雄
    /// </summary>
    public EZData.Property<bool> IsNewProperty { get; private set; } = new EZData.Property<bool>();
    public bool IsNew
    {
        get { return this.IsNewProperty.GetValue(); }
        set { this.IsNewProperty.SetValue(value); }
    }

    /// <summary>
    /// 分解获得钻石数量
    /// </summary>
    public EZData.Property<string> GetDiamProperty { get; private set; } = new EZData.Property<string>();
    public string GetDiam
    {
        get { return this.GetDiamProperty.GetValue(); }
        set { this.GetDiamProperty.SetValue(value); }
    }

    /// <summary>
    /// 获得英雄状态
    /// </summary>
    public EZData.Property<int> StateProperty { get; private set; } = new EZData.Property<int>();
    public int State
    {
        get { return this.StateProperty.GetValue(); }
        set { this.StateProperty.SetValue(value); }
    }

    /// <summary>
    /// 获得英雄界面是否显示大英雄信息
    /// </summary>
    public EZData.Property<bool> IsShowRightProperty { get; private set; } = new EZData.Property<bool>();
    public bool IsShowRight
    {
        get { return this.IsShowRightProperty.GetValue(); }
        set { this.IsShowRightProperty.SetValue(value); }
    }


    /// <summary>
    /// 英雄皮肤
    /// </summary>
    public EZData.Property<string> SkinAttirProperty { get; private set; } = new EZData.Property<string>();
    public string SkinAttir
    {
        get { return this.SkinAttirProperty.GetValue(); }
        set { this.SkinAttirProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否为碎片
    /// </summary>
    public EZData.Property<int> GetAwardTypeProperty { get; private set; } = new EZData.Property<int>();
    public int GetAwardType
    {
        get { return this.GetAwardTypeProperty.GetValue(); }
        set { this.GetAwardTypeProperty.SetValue(value); }
    }

    /// <summary>
    /// 碎片数量
    /// </summary>
    public EZData.Property<string> UpTextProperty { get; private set; } = new EZData.Property<string>();
    public string UpText
    {
        get { return this.UpTextProperty.GetValue(); }
        set { this.UpTextProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄文本
    /// </summary>
    public EZData.Property<string> StarNamesProperty { get; private set; } = new EZData.Property<string>();
    public string StarNames
    {
        get { return this.StarNamesProperty.GetValue(); }
        set { this.StarNamesProperty.SetValue(value); }
    }


    /// <summary>
    /// 点击切换英雄模型
    /// </summary>
    public void SwitchHeroModel()
    {
        // The state is toggled first, so the first click after creation moves from the default
        // false to true and shows the awakened model.
        IsAwakeState = !IsAwakeState;
        // HeroModel is always set to the normal skin model first and, when the hero is awake,
        // immediately replaced with the awakened one. Both lookups use Hcid.
        this.HeroModel =  DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(Hcid, false, false);
        if (IsAwakeState)
        {
            this.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroAwakeSkinModel(Hcid, false, false);
        }
    }

    /// <summary>
    /// 结束获得英雄
    /// </summary>
    public void OnClickMask()
    {
        // Forwards the click to the page registered in the main page manager's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageGetHero.OnClickMask();
    }
}
