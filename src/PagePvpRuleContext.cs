/*
 * Holds the data for the PVP rules panel: one text string and a list of rank reward rows. Each row
 * is a PvpRankReward with a title and three reward strings. The close handler does not hide
 * anything itself; it goes back through the main page's PVP context.
 */
using UnityEngine;
using EZData;

public class PagePvpRuleContext : EZData.Context
{
    /// <summary>
    /// Reaches the PVP page through the MainPageMgr singleton and passes false to its OnClickInfo,
    /// so this context keeps no reference to the page.
    /// </summary>
    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickInfo(false);
    }

    // 通用文字
    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();
    /// <summary>
    /// Content has no field of its own. It reads and writes through this EZData property with
    /// GetValue and SetValue, so the property object is the only storage for the value.
    /// </summary>
    public EZData.Property<string> ContentProperty => _privateContentProperty;
    public string Content { get => ContentProperty.GetValue(); set => ContentProperty.SetValue(value); }

    // 排名奖励集合
    private readonly EZData.Collection<PvpRankReward> _privateRankRewardCollection = new EZData.Collection<PvpRankReward>(false);
    public EZData.Collection<PvpRankReward> RankRewardCollection => _privateRankRewardCollection;
}

/// <summary>
/// One row of the rank reward list. All four values are strings, so reward amounts arrive as text
/// ready to display.
/// </summary>
public class PvpRankReward : EZData.Context
{
    // 标题
    private readonly EZData.Property<string> _privateRankTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> RankTitleProperty => _privateRankTitleProperty;
    public string RankTitle { get => RankTitleProperty.GetValue(); set => RankTitleProperty.SetValue(value); }

    // 钻石文字
    private readonly EZData.Property<string> _privateDiamProperty = new EZData.Property<string>();
    public EZData.Property<string> DiamProperty => _privateDiamProperty;
    public string Diam { get => DiamProperty.GetValue(); set => DiamProperty.SetValue(value); }

    // 银币
    private readonly EZData.Property<string> _privateCoinProperty = new EZData.Property<string>();
    public EZData.Property<string> CoinProperty => _privateCoinProperty;
    public string Coin { get => CoinProperty.GetValue(); set => CoinProperty.SetValue(value); }

    // 金币
    private readonly EZData.Property<string> _privateGoldProperty = new EZData.Property<string>();
    public EZData.Property<string> GoldProperty => _privateGoldProperty;
    public string Gold { get => GoldProperty.GetValue(); set => GoldProperty.SetValue(value); }
}
