/// <summary>
/// Holds the bindable data of the fight info panel: a title, a FightTex string, a hero collection
/// and a fight value, each kept in an EZData Property or Collection. PageWorldFightPointContext
/// creates one instance and exposes it through its fightInfo property. The panel's three buttons
/// forward to the pageWorldFightPoint object on MainPageMgr's context.
/// </summary>
public class PageWorldFightPointInfo : EZData.Context
{
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFightTexProperty = new EZData.Property<string>();
    /// <summary>
    /// Starts empty; the accessor always returns this same instance, so heroes are added to it
    /// rather than replacing it.
    /// </summary>
    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();

    public PageWorldFightPointInfo()
    {
    }

    public EZData.Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }

    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }

    public EZData.Property<string> FightTexProperty
    {
        get
        {
            return _privateFightTexProperty;
        }
    }

    public string FightTex
    {
        get
        {
            return FightTexProperty.GetValue();
        }
        set
        {
            FightTexProperty.SetValue(value);
        }
    }

    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get
        {
            return _privateHeros;
        }
    }

    public EZData.Property<string> FightValProperty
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

    #region UI事件
    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickFight();
    }

    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickCancel();
    }

    /// <summary>
    /// Calls OnClickHideInfo, not OnClickHide, so closing this panel is handled apart from hiding
    /// the main page.
    /// </summary>
    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickHideInfo();
    }
    #endregion
}
