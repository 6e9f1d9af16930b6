/*
 * Holds the state of the manual star-raising panel for one BlacksmithItem. It keeps tip and
 * attribute text from before and after the raise, effect text, an empty-state tip, a material list
 * and display flags. Every value sits in an EZData Property object behind a plain property that
 * calls GetValue and SetValue, so both paths share the stored value. Apart from MainItem, which
 * the constructor creates, no method here writes any of these values. The class only supplies two
 * click handlers, which forward to the blacksmith page held by the MainPageMgr singleton.
 */
using EZData;

public class EquipUpStarContext : Context {
    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

    public Property<bool> IsEmptyProperty {
        get { return _privateIsEmptyProperty; }
    }

    public bool IsEmpty {
        get { return IsEmptyProperty.GetValue(); }
        set { IsEmptyProperty.SetValue(value); }
    }

    /// <summary>
    /// Separate from IsEmpty: the two flags are stored independently, and nothing here keeps them
    /// in step.
    /// </summary>
    private readonly Property<bool> _privateshowEmptyUpStarProperty = new Property<bool>();

    public Property<bool> showEmptyUpStarProperty {
        get { return _privateshowEmptyUpStarProperty; }
    }

    public bool showEmptyUpStar {
        get { return showEmptyUpStarProperty.GetValue(); }
        set { showEmptyUpStarProperty.SetValue(value); }
    }

    /// <summary>
    /// Only the constructor assigns it within this class, so the instance is fixed for the
    /// context's lifetime and is never null here.
    /// </summary>
    public BlacksmithItem MainItem { get; private set; }

    private readonly Collection<BaseItemContext> _privateItems = new Collection<BaseItemContext>(false);

    public Collection<BaseItemContext> Items {
        get { return _privateItems; }
    }

    private readonly Property<string> _privateUpStarTipProperty = new Property<string>();

    public Property<string> UpStarTipProperty {
        get { return _privateUpStarTipProperty; }
    }

    public string UpStarTip {
        get { return UpStarTipProperty.GetValue(); }
        set { UpStarTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateDownStarTipProperty = new Property<string>();

    public Property<string> DownStarTipProperty {
        get { return _privateDownStarTipProperty; }
    }

    public string DownStarTip {
        get { return DownStarTipProperty.GetValue(); }
        set { DownStarTipProperty.SetValue(value); }
    }

    /// <summary>
    /// Each Before/After pair holds two attribute lines. Nothing here ties a Before value to its
    /// After value, so callers must update both.
    /// </summary>
    private readonly Property<string> _privateBeforeAttr1Property = new Property<string>();

    public Property<string> BeforeAttr1Property {
        get { return _privateBeforeAttr1Property; }
    }

    public string BeforeAttr1 {
        get { return BeforeAttr1Property.GetValue(); }
        set { BeforeAttr1Property.SetValue(value); }
    }

    private readonly Property<string> _privateBeforeAttr2Property = new Property<string>();

    public Property<string> BeforeAttr2Property {
        get { return _privateBeforeAttr2Property; }
    }

    public string BeforeAttr2 {
        get { return BeforeAttr2Property.GetValue(); }
        set { BeforeAttr2Property.SetValue(value); }
    }

    private readonly Property<string> _privateAfterAttr1Property = new Property<string>();

    public Property<string> AfterAttr1Property {
        get { return _privateAfterAttr1Property; }
    }

    public string AfterAttr1 {
        get { return AfterAttr1Property.GetValue(); }
        set { AfterAttr1Property.SetValue(value); }
    }

    private readonly Property<string> _privateAfterAttr2Property = new Property<string>();

    public Property<string> AfterAttr2Property {
        get { return _privateAfterAttr2Property; }
    }

    public string AfterAttr2 {
        get { return AfterAttr2Property.GetValue(); }
        set { AfterAttr2Property.SetValue(value); }
    }

    private readonly Property<string> _privateEmptyTipProperty = new Property<string>();

    public Property<string> EmptyTipProperty {
        get { return _privateEmptyTipProperty; }
    }

    public string EmptyTip {
        get { return EmptyTipProperty.GetValue(); }
        set { EmptyTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateUpStarEffectProperty = new Property<string>();

    public Property<string> UpStarEffectProperty {
        get { return _privateUpStarEffectProperty; }
    }

    public string UpStarEffect {
        get { return UpStarEffectProperty.GetValue(); }
        set { UpStarEffectProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateshowAutoUpStarProperty = new Property<bool>();

    public Property<bool> showAutoUpStarProperty {
        get { return _privateshowAutoUpStarProperty; }
    }

    public bool showAutoUpStar {
        get { return showAutoUpStarProperty.GetValue(); }
        set { showAutoUpStarProperty.SetValue(value); }
    }

    /// <summary>
    /// IsCantStar and IsCantStarTip are stored separately: setting the flag does not change the tip
    /// text, and the reverse also holds.
    /// </summary>
    private readonly Property<bool> _privateIsCantStarProperty = new Property<bool>();

    public Property<bool> IsCantStarProperty {
        get { return _privateIsCantStarProperty; }
    }

    public bool IsCantStar {
        get { return IsCantStarProperty.GetValue(); }
        set { IsCantStarProperty.SetValue(value); }
    }

    private readonly Property<string> _privateIsCantStarTipProperty = new Property<string>();

    public Property<string> IsCantStarTipProperty {
        get { return _privateIsCantStarTipProperty; }
    }

    public string IsCantStarTip {
        get { return IsCantStarTipProperty.GetValue(); }
        set { IsCantStarTipProperty.SetValue(value); }
    }

    /// <summary>
    /// A plain stored flag that this class does not compute from Items, so it is only as current as
    /// its last assignment.
    /// </summary>
    private readonly Property<bool> _privateIsHasEnoughMatProperty = new Property<bool>();

    public Property<bool> IsHasEnoughMatProperty {
        get { return _privateIsHasEnoughMatProperty; }
    }

    public bool IsHasEnoughMat {
        get { return IsHasEnoughMatProperty.GetValue(); }
        set { IsHasEnoughMatProperty.SetValue(value); }
    }

    /// <summary>
    /// Creates MainItem so it exists before anything reads it; every other value is left for
    /// outside code to set.
    /// </summary>
    public EquipUpStarContext() {
        MainItem = new BlacksmithItem();
    }

    /// <summary>
    /// Forwards without checking IsHasEnoughMat or IsCantStar; the blacksmith page's OnSendUpStar
    /// does the work.
    /// </summary>
    public void OnClickUpStar() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnSendUpStar();
    }

    /// <summary>
    /// Hands over to OnClickEquipAutoUpStarInfo on the same page. The auto panel's own state lives
    /// in the separate EquipAutoUpStarContext owned by PageBlackSmithContext.
    /// </summary>
    public void OnClickAutoUpStar() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickEquipAutoUpStarInfo();
    }
}
