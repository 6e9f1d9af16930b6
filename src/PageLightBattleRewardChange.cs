/*
 * Bindable state for the light battle's reward exchange panel: the spendable point text and a
 * collection of reward rows. Each row carries plain fields surplus, id and cid beside bindable
 * icon, two colors, cost, limit, count and a can-get flag. Row actions go to shared managers:
 * GetReward passes id to the light-battle page, and the press handlers show or hide a tip for cid
 * through CommonPageMgr. Back hides the panel through the page's ShowRewardChange(false), the
 * counterpart of OnClickRewardPoint in the info context.
 */
using UnityEngine;
using EZData;

public class PageLightBattleRewardChangeContext : Context
{
    private readonly EZData.Property<string> _privateCanUsePointProperty = new EZData.Property<string>(); 

    public EZData.Property<string> CanUsePointProperty
    {
        get
        {
            return _privateCanUsePointProperty;
        }
    }

    public string CanUsePoint
    {
        get { return CanUsePointProperty.GetValue(); }
        set { CanUsePointProperty.SetValue(value); }
    }

    /// <summary>
    /// The reward collection has a getter only, so rows are added and removed rather than the
    /// collection being swapped.
    /// </summary>
    private readonly EZData.Collection<PageLightBattleRewardChangeItemContext> _privateReward = new EZData.Collection<PageLightBattleRewardChangeItemContext>(log:false); 

    public EZData.Collection<PageLightBattleRewardChangeItemContext> Reward
    {
        get
        {
            return _privateReward;
        }
    }

    public void Back()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.ShowRewardChange(false);
    }

}
/// <summary>
/// One exchangeable reward row, the item type of the reward collection above.
/// </summary>
public class PageLightBattleRewardChangeItemContext : Context
{
    /// <summary>
    /// surplus, id and cid are plain fields, not properties, so writing them does not go through
    /// SetValue.
    /// </summary>
    public int surplus;
    /// <summary>
    /// id starts as "0" and is what GetReward hands to the page; cid starts empty and keys the
    /// press tip.
    /// </summary>
    public string id = "0";
    public string cid = string.Empty;

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>(); 

    public EZData.Property<string> IconProperty
    {
        get
        {
            return _privateIconProperty;
        }
    }

    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }

    private readonly EZData.Property<Color> _privateLimitColorProperty = new EZData.Property<Color>(); 

    public EZData.Property<Color> LimitColorProperty
    {
        get
        {
            return _privateLimitColorProperty;
        }
    }

    public Color LimitColor
    {
        get { return LimitColorProperty.GetValue(); }
        set { LimitColorProperty.SetValue(value); }
    }

    private readonly EZData.Property<Color> _privatePointColorProperty = new EZData.Property<Color>(); 

    public EZData.Property<Color> PointColorProperty
    {
        get
        {
            return _privatePointColorProperty;
        }
    }

    public Color PointColor
    {
        get { return PointColorProperty.GetValue(); }
        set { PointColorProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateUsePointProperty = new EZData.Property<string>(); 

    public EZData.Property<string> UsePointProperty
    {
        get
        {
            return _privateUsePointProperty;
        }
    }

    public string UsePoint
    {
        get { return UsePointProperty.GetValue(); }
        set { UsePointProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateLimitProperty = new EZData.Property<string>(); 

    public EZData.Property<string> LimitProperty
    {
        get
        {
            return _privateLimitProperty;
        }
    }

    public string Limit
    {
        get { return LimitProperty.GetValue(); }
        set { LimitProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateCountProperty = new EZData.Property<string>(); 

    public EZData.Property<string> CountProperty
    {
        get
        {
            return _privateCountProperty;
        }
    }

    public string Count
    {
        get { return CountProperty.GetValue(); }
        set { CountProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateCanGetProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> CanGetProperty
    {
        get
        {
            return _privateCanGetProperty;
        }
    }

    public bool CanGet
    {
        get { return CanGetProperty.GetValue(); }
        set { CanGetProperty.SetValue(value); }
    }

    public void GetReward()
    {
        // The page is called with id whatever CanGet holds; this method does not read the flag.
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.GetReward(id);
    }
    public void OnPressDown()
    {
        // cid + string.Empty yields cid unchanged, or an empty string when cid is null, because C#
        // concatenation treats null as empty.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid + string.Empty);
    }

    public void OnPressUp()
    {
        // Releasing hides the tip through the overload that takes only false, so no cid is passed.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false);
    }
}
