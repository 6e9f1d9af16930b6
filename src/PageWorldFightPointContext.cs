/// <summary>
/// Holds the bindable state of the world fight point page: text, blood and cooldown values, a state
/// number, and collections of themes, logs and point items. Each value lives in an EZData Property
/// or Collection that views bind to, and every plain property reads and writes through the matching
/// Property object. That way the page's code and the bound views share one store. Button handlers
/// hold no logic and forward to the pageWorldFightPoint object on MainPageMgr's context. A nested
/// PageWorldFightPointInfo, created in the constructor, carries the separate fight info panel.
/// </summary>
public class PageWorldFightPointContext : EZData.Context
{
    /// <summary>
    /// A plain field outside the EZData store, so changing it updates no binding; nothing in this
    /// class reads or writes it.
    /// </summary>
    public bool canPass;
    /// <summary>
    /// Each readonly field below is the one store for its value for the life of the context. The
    /// public accessors only hand it out, or call GetValue and SetValue on it, so replacing a field
    /// would cut off anything already bound to the old object.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTipProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateHoldTitleProperty = new EZData.Property<string>();
    /// <summary>
    /// BloodVal is a float kept beside a separate BloodStr string; nothing here links the two, so
    /// whoever sets one must set the other to keep the shown text in step with the number.
    /// </summary>
    private readonly EZData.Property<float> _privateBloodValProperty = new EZData.Property<float>();
    private readonly EZData.Property<string> _privateBloodStrProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateHaveBloodProperty = new EZData.Property<bool>();
    /// <summary>
    /// CanAddBlood and CanHelp are flags for the view; the click handlers below forward without
    /// reading them.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanAddBloodProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateCanHelpProperty = new EZData.Property<bool>();
    /// <summary>
    /// IsCool and CoolTime are likewise set independently, as a flag and a ready-made string.
    /// </summary>
    private readonly EZData.Property<bool> _privateIsCoolProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateCoolTimeProperty = new EZData.Property<string>();
    /// <summary>
    /// An int whose values this class gives no meaning to; it is read and written only through
    /// StateProperty.
    /// </summary>
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    /// <summary>
    /// The three collections are built with false passed to the EZData constructor. They start
    /// empty and are filled through the Themes, Logs and Items accessors, which return the same
    /// instance on every call.
    /// </summary>
    private readonly EZData.Collection<WorldFightPointTagItem> _privateThemes = new EZData.Collection<WorldFightPointTagItem>(false);
    private readonly EZData.Collection<GodPvpFightLogItem> _privateLogs = new EZData.Collection<GodPvpFightLogItem>(false);
    /// <summary>
    /// Crystal, IntelgralNum, property-add and remain-time values are stored as ready-to-show
    /// strings, so any number formatting happens before they are set here.
    /// </summary>
    private readonly EZData.Property<string> _privateCrystalNumProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateIntelgralNumProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTotalPropertyAddProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSinglePropertyAddProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRemainTimeProperty = new EZData.Property<string>();
    private readonly EZData.Collection<WorldFightPointItem> _privateItems = new EZData.Collection<WorldFightPointItem>(false);

    /// <summary>
    /// Creates fightInfo once, so the nested panel context exists before any binding asks for it
    /// and stays the same object afterwards.
    /// </summary>
    public PageWorldFightPointContext()
    {
        fightInfo = new PageWorldFightPointInfo();
    }

    /// <summary>
    /// Exposes the Property object itself so a view can bind to it; Title below reads and writes
    /// the value it holds.
    /// </summary>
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

    public EZData.Property<string> TipProperty
    {
        get
        {
            return _privateTipProperty;
        }
    }

    public string Tip
    {
        get
        {
            return TipProperty.GetValue();
        }
        set
        {
            TipProperty.SetValue(value);
        }
    }

    public EZData.Property<string> HoldTitleProperty
    {
        get
        {
            return _privateHoldTitleProperty;
        }
    }

    public string HoldTitle
    {
        get
        {
            return HoldTitleProperty.GetValue();
        }
        set
        {
            HoldTitleProperty.SetValue(value);
        }
    }

    public EZData.Property<float> BloodValProperty
    {
        get
        {
            return _privateBloodValProperty;
        }
    }

    public float BloodVal
    {
        get
        {
            return BloodValProperty.GetValue();
        }
        set
        {
            BloodValProperty.SetValue(value);
        }
    }

    public EZData.Property<string> BloodStrProperty
    {
        get
        {
            return _privateBloodStrProperty;
        }
    }

    public string BloodStr
    {
        get
        {
            return BloodStrProperty.GetValue();
        }
        set
        {
            BloodStrProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> HaveBloodProperty
    {
        get
        {
            return _privateHaveBloodProperty;
        }
    }

    public bool HaveBlood
    {
        get
        {
            return HaveBloodProperty.GetValue();
        }
        set
        {
            HaveBloodProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> CanAddBloodProperty
    {
        get
        {
            return _privateCanAddBloodProperty;
        }
    }

    public bool CanAddBlood
    {
        get
        {
            return CanAddBloodProperty.GetValue();
        }
        set
        {
            CanAddBloodProperty.SetValue(value);
        }
    }

    public EZData.Property<string> IconProperty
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

    public EZData.Property<bool> CanHelpProperty
    {
        get
        {
            return _privateCanHelpProperty;
        }
    }

    public bool CanHelp
    {
        get
        {
            return CanHelpProperty.GetValue();
        }
        set
        {
            CanHelpProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> IsCoolProperty
    {
        get
        {
            return _privateIsCoolProperty;
        }
    }

    public bool IsCool
    {
        get
        {
            return IsCoolProperty.GetValue();
        }
        set
        {
            IsCoolProperty.SetValue(value);
        }
    }

    public EZData.Property<string> CoolTimeProperty
    {
        get
        {
            return _privateCoolTimeProperty;
        }
    }

    public string CoolTime
    {
        get
        {
            return CoolTimeProperty.GetValue();
        }
        set
        {
            CoolTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Forwards to the page object on MainPageMgr's context with no arguments; the page decides
    /// what adding blood does.
    /// </summary>
    public void OnClickAddBlood()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickAddBlood();
    }

    /// <summary>
    /// Goes to the page's OnClickHide; the info panel's own hide button calls OnClickHideInfo
    /// instead, so the two close actions stay separate.
    /// </summary>
    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickHide();
    }

    /// <summary>
    /// Forwards without checking CanHelp; that flag only affects what the view shows.
    /// </summary>
    public void OnClickHelp()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickHelp();
    }

    public EZData.Property<int> StateProperty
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

    /// <summary>
    /// Holds the theme tab items; each item's click sends its tagId to the page's OnClickTheme.
    /// </summary>
    public EZData.Collection<WorldFightPointTagItem> Themes
    {
        get
        {
            return _privateThemes;
        }
    }

    /// <summary>
    /// Read-only accessor: log entries are added to or removed from the returned collection, never
    /// replaced by a new one.
    /// </summary>
    public EZData.Collection<GodPvpFightLogItem> Logs
    {
        get
        {
            return _privateLogs;
        }
    }

    public EZData.Property<string> CrystalNumProperty
    {
        get
        {
            return _privateCrystalNumProperty;
        }
    }

    public string CrystalNum
    {
        get
        {
            return CrystalNumProperty.GetValue();
        }
        set
        {
            CrystalNumProperty.SetValue(value);
        }
    }

    public EZData.Property<string> IntelgralNumProperty
    {
        get
        {
            return _privateIntelgralNumProperty;
        }
    }

    public string IntelgralNum
    {
        get
        {
            return IntelgralNumProperty.GetValue();
        }
        set
        {
            IntelgralNumProperty.SetValue(value);
        }
    }

    public EZData.Property<string> TotalPropertyAddProperty
    {
        get
        {
            return _privateTotalPropertyAddProperty;
        }
    }

    public string TotalPropertyAdd
    {
        get
        {
            return TotalPropertyAddProperty.GetValue();
        }
        set
        {
            TotalPropertyAddProperty.SetValue(value);
        }
    }

    public EZData.Property<string> SinglePropertyAddProperty
    {
        get
        {
            return _privateSinglePropertyAddProperty;
        }
    }

    public string SinglePropertyAdd
    {
        get
        {
            return SinglePropertyAddProperty.GetValue();
        }
        set
        {
            SinglePropertyAddProperty.SetValue(value);
        }
    }

    public EZData.Property<string> RemainTimeProperty
    {
        get
        {
            return _privateRemainTimeProperty;
        }
    }

    public string RemainTime
    {
        get
        {
            return RemainTimeProperty.GetValue();
        }
        set
        {
            RemainTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// One WorldFightPointItem per point; each carries its own index, which its click handlers send
    /// back to the page.
    /// </summary>
    public EZData.Collection<WorldFightPointItem> Items
    {
        get
        {
            return _privateItems;
        }
    }

    /// <summary>
    /// Assigned only in this class's constructor, so bindings to the panel's members stay valid for
    /// the life of the context.
    /// </summary>
    public PageWorldFightPointInfo fightInfo
    {
        get;
        private set;
    }
}
