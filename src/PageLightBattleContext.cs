/*
 * Bindable state for the light-battle page: nested contexts for the player's info panel and the
 * reward exchange panel, a collection of rank rows, texts for rank, info and match time, and three
 * visibility flags. Each value sits in an EZData Property or Collection, and the plain accessors
 * read and write it through GetValue and SetValue. Exit and CloseInfo forward to MainPageMgr, the
 * latter through the page component registered in its context.
 */
using UnityEngine;
using EZData;

public class PageLightBattleContext : Context
{
    /// <summary>
    /// Nested contexts are held in properties as well, so swapping in a new context object goes
    /// through SetValue like any other value.
    /// </summary>
    private readonly EZData.Property<PageLightBattleMyInfoContext> _privatePageLightBattleMyInfoCtxProperty = new EZData.Property<PageLightBattleMyInfoContext>(); 

    public EZData.Property<PageLightBattleMyInfoContext> PageLightBattleMyInfoCtxProperty
    {
        get
        {
            return _privatePageLightBattleMyInfoCtxProperty;
        }
    }

    public PageLightBattleMyInfoContext PageLightBattleMyInfoCtx
    {
        get { return PageLightBattleMyInfoCtxProperty.GetValue(); }
        set { PageLightBattleMyInfoCtxProperty.SetValue(value); }
    }

    private readonly EZData.Property<PageLightBattleRewardChangeContext> _privatePageLightBattleRewardChangectxProperty = new EZData.Property<PageLightBattleRewardChangeContext>(); 

    public EZData.Property<PageLightBattleRewardChangeContext> PageLightBattleRewardChangectxProperty
    {
        get
        {
            return _privatePageLightBattleRewardChangectxProperty;
        }
    }

    public PageLightBattleRewardChangeContext PageLightBattleRewardChangectx
    {
        get { return PageLightBattleRewardChangectxProperty.GetValue(); }
        set { PageLightBattleRewardChangectxProperty.SetValue(value); }
    }

    /// <summary>
    /// Rank rows live in a read-only collection with a getter only, so callers change its contents
    /// rather than replace it.
    /// </summary>
    private readonly EZData.Collection<PageLightBattleRankItemContext> _privatePageLightBattleRankItemCtx = new EZData.Collection<PageLightBattleRankItemContext>(log:false); 

    public EZData.Collection<PageLightBattleRankItemContext> PageLightBattleRankItemCtx
    {
        get
        {
            return _privatePageLightBattleRankItemCtx;
        }
    }

    private readonly EZData.Property<string> _privateMyRankProperty = new EZData.Property<string>(); 

    public EZData.Property<string> MyRankProperty
    {
        get
        {
            return _privateMyRankProperty;
        }
    }

    public string MyRank
    {
        get { return MyRankProperty.GetValue(); }
        set { MyRankProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateInfoTextProperty = new EZData.Property<string>(); 

    public EZData.Property<string> InfoTextProperty
    {
        get
        {
            return _privateInfoTextProperty;
        }
    }

    public string InfoText
    {
        get { return InfoTextProperty.GetValue(); }
        set { InfoTextProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateMacthTimeProperty = new EZData.Property<string>(); 

    public EZData.Property<string> MacthTimeProperty
    {
        get
        {
            return _privateMacthTimeProperty;
        }
    }

    public string MacthTime
    {
        get { return MacthTimeProperty.GetValue(); }
        set { MacthTimeProperty.SetValue(value); }
    }

    /// <summary>
    /// IsShowInfo, IsShowRewardChange and IsShowMatch are independent flags; nothing in this class
    /// keeps them exclusive of one another.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsShowInfoProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> IsShowInfoProperty
    {
        get
        {
            return _privateIsShowInfoProperty;
        }
    }

    public bool IsShowInfo
    {
        get { return IsShowInfoProperty.GetValue(); }
        set { IsShowInfoProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsShowRewardChangeProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> IsShowRewardChangeProperty
    {
        get
        {
            return _privateIsShowRewardChangeProperty;
        }
    }

    public bool IsShowRewardChange
    {
        get { return IsShowRewardChangeProperty.GetValue(); }
        set { IsShowRewardChangeProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsShowMatchProperty = new EZData.Property<bool>(); 

    public EZData.Property<bool> IsShowMatchProperty
    {
        get
        {
            return _privateIsShowMatchProperty;
        }
    }

    public bool IsShowMatch
    {
        get { return IsShowMatchProperty.GetValue(); }
        set { IsShowMatchProperty.SetValue(value); }
    }

    /// <summary>
    /// Closes the whole page through MainPageMgr; none of the values held here are reset by this
    /// call.
    /// </summary>
    public void Exit()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageLightBattle(false);
    }

    /// <summary>
    /// Hides the info panel through the page's ShowInfo(false) instead of setting IsShowInfo here;
    /// the page is reached through MainPageMgr's context, so it must be registered there first.
    /// </summary>
    public void CloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle.ShowInfo(false);
    }

}
