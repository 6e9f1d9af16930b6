/*
 * Bindable state and click handlers for the player's own panel on the light-battle page: rank,
 * rank points, reward points, a remaining-count text, a red-point flag and the player's rank
 * label. Most handlers forward to the light-battle page registered in MainPageMgr's context;
 * OnClickSetItem opens the hero change page instead and OnClickRank sends an HTTP request. The
 * context keeps no state beyond these bindable values.
 */
using UnityEngine;
using EZData;

public class PageLightBattleMyInfoContext : Context
{
    private readonly EZData.Property<string> _privateRankLableProperty = new EZData.Property<string>();

    public EZData.Property<string> RankLableProperty
    {
        get
        {
            return _privateRankLableProperty;
        }
    }

    public string RankLable
    {
        get { return RankLableProperty.GetValue(); }
        set { RankLableProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateRankPointLableProperty = new EZData.Property<string>(); 

    public EZData.Property<string> RankPointLableProperty
    {
        get
        {
            return _privateRankPointLableProperty;
        }
    }

    public string RankPointLable
    {
        get { return RankPointLableProperty.GetValue(); }
        set { RankPointLableProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateRewardPointLableProperty = new EZData.Property<string>(); 

    public EZData.Property<string> RewardPointLableProperty
    {
        get
        {
            return _privateRewardPointLableProperty;
        }
    }

    public string RewardPointLable
    {
        get { return RewardPointLableProperty.GetValue(); }
        set { RewardPointLableProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateSurplusProperty = new EZData.Property<string>(); 

    public EZData.Property<string> SurplusProperty
    {
        get
        {
            return _privateSurplusProperty;
        }
    }

    public string Surplus
    {
        get { return SurplusProperty.GetValue(); }
        set { SurplusProperty.SetValue(value); }
    }

    /// <summary>
    /// Unlike the other values here this is a bool, read and written through the same GetValue and
    /// SetValue pair.
    /// </summary>
    private readonly EZData.Property<bool> _privatePointRedPointProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> PointRedPointProperty
    {
        get
        {
            return _privatePointRedPointProperty;
        }
    }

    public bool PointRedPoint
    {
        get { return PointRedPointProperty.GetValue(); }
        set { PointRedPointProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateMyRankLableProperty = new EZData.Property<string>(); 

    public EZData.Property<string> MyRankLableProperty
    {
        get
        {
            return _privateMyRankLableProperty;
        }
    }

    public string MyRankLable
    {
        get { return MyRankLableProperty.GetValue(); }
        set { MyRankLableProperty.SetValue(value); }
    }


    /// <summary>
    /// Opens the hero change page with PosType.pos; no value on this context changes.
    /// </summary>
    public void OnClickSetItem()
    {
        MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.pos);
    }

    public void OnClickMatch()
    {
        // This context only forwards the click; matching is started by the page's Match.
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.Match();
    }

    public void OnClickRewardPoint()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.ShowRewardChange(true);
    }

    public void OnClickRank()
    {
        // Ranking is fetched through the shared HttpRequestControl with code 12306, a null second
        // argument and true as the third, rather than read from values held here.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("12306", null, true);
    }

    /// <summary>
    /// Shows the info panel with ShowInfo(true); PageLightBattleContext.CloseInfo is its
    /// counterpart, calling ShowInfo(false) on the same page.
    /// </summary>
    public void GetInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.ShowInfo(true);
    }
}
