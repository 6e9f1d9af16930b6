/*
 * Holds the bindable display state of one hero skin entry and turns clicks on it into requests or
 * page calls. Each value is kept in an EZData property wrapper and exposed twice: once as the
 * wrapper itself and once as a plain accessor that reads and writes through that same wrapper.
 * Copy fills this item from another HeroSkinItem. The click handlers either send a request keyed
 * by the item's CID or hand the item to one of two pages, picked by IsInHandBook.
 */
using System;
using System.Collections.Generic;
using EZData;

public class HeroSkinItem : BaseUnitContext
{
    /// <summary>
    /// Unlike the other values, this is a bare field with no property wrapper, so assigning it goes
    /// through no SetValue call; Copy still carries it across.
    /// </summary>
    public int order;

    private readonly EZData.Property<bool> _privateIsInHandBookProperty = new EZData.Property<bool>();
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    /// <summary>
    /// Attrs has only a getter, so this collection object stays with the item for its whole life;
    /// Copy refills it instead of swapping in another instance.
    /// </summary>
    private readonly EZData.Collection<EquipAttriCtx> _privateAttrs = new EZData.Collection<EquipAttriCtx>(false);
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateStepBorderProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateStepBgProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLockTipProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateShowProgressProperty = new EZData.Property<bool>();
    private readonly EZData.Property<float> _privateProgressProperty = new EZData.Property<float>();
    private readonly EZData.Property<string> _privateProgressDisProperty = new EZData.Property<string>();

    /// <summary>
    /// The wrapper getter and the plain accessor below share one backing wrapper, so a value set
    /// through either one is read back the same way through the other.
    /// </summary>
    public EZData.Property<bool> IsInHandBookProperty { get { return _privateIsInHandBookProperty; } }
    public bool IsInHandBook
    {
        get { return IsInHandBookProperty.GetValue(); }
        set { IsInHandBookProperty.SetValue(value); }
    }
    public EZData.Property<int> StateProperty { get { return _privateStateProperty; } }
    public int State
    {
        get { return StateProperty.GetValue(); }
        set { StateProperty.SetValue(value); }
    }
    public EZData.Collection<EquipAttriCtx> Attrs { get { return _privateAttrs; } }
    public EZData.Property<string> IconProperty { get { return _privateIconProperty; } }
    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }
    public EZData.Property<string> StepBorderProperty { get { return _privateStepBorderProperty; } }
    public string StepBorder
    {
        get { return StepBorderProperty.GetValue(); }
        set { StepBorderProperty.SetValue(value); }
    }
    public EZData.Property<string> StepBgProperty { get { return _privateStepBgProperty; } }
    public string StepBg
    {
        get { return StepBgProperty.GetValue(); }
        set { StepBgProperty.SetValue(value); }
    }
    public EZData.Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    public EZData.Property<string> LockTipProperty { get { return _privateLockTipProperty; } }
    public string LockTip
    {
        get { return LockTipProperty.GetValue(); }
        set { LockTipProperty.SetValue(value); }
    }
    public EZData.Property<bool> ShowProgressProperty { get { return _privateShowProgressProperty; } }
    public bool ShowProgress
    {
        get { return ShowProgressProperty.GetValue(); }
        set { ShowProgressProperty.SetValue(value); }
    }
    public EZData.Property<float> ProgressProperty { get { return _privateProgressProperty; } }
    public float Progress
    {
        get { return ProgressProperty.GetValue(); }
        set { ProgressProperty.SetValue(value); }
    }
    public EZData.Property<string> ProgressDisProperty { get { return _privateProgressDisProperty; } }
    public string ProgressDis
    {
        get { return ProgressDisProperty.GetValue(); }
        set { ProgressDisProperty.SetValue(value); }
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException if source is a different BaseUnitContext type; a
        // null source passes the cast and then fails on the next line with NullReferenceException.
        var other = (HeroSkinItem)source;
        this.State = (other.State);
        this.LockTip = (other.LockTip);
        this.Name = (other.Name);
        this.IsInHandBook = (other.IsInHandBook);
        this.StepBg = (other.StepBg);
        this.StepBorder = (other.StepBorder);
        this.Icon = (other.Icon);
        this.order = (other.order);
        this.Progress = (other.Progress);
        this.ProgressDis = (other.ProgressDis);
        this.ShowProgress = (other.ShowProgress);
        // The other item's attribute list is passed first and this item's own collection second,
        // after all the scalar values have been copied.
        Tools.CopyContextList(other.Attrs, this.Attrs);
    
        // base.Copy runs last, after every value that belongs to this class has been copied.
        base.Copy(source);
    }
    public void OnClickMake()
    {
        var obj = new Dictionary<string, object>();
        // The payload holds a single "skinId" entry, taken from the CID this class gets from its
        // base type.
        obj.Add("skinId", this.CID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2065", obj, true);
    }

    public void OnClickUpSkin()
    {
        // This flag picks the page that handles the click: pageGetInfo when it is true and
        // pageHero when it is false. OnClickGetSkin and OnClickPreview below make the same choice,
        // and each handler passes this item itself to the page.
        if (IsInHandBook)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo.OnClickUpSkin(this);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickUpSkin(this);
        }
    }

    public void OnClickGetSkin()
    {
        if (IsInHandBook)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo.OnClickGetSkin(this);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickGetSkin(this);
        }
    }

    public void OnClickPreview()
    {
        if (IsInHandBook)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGetInfo.OnClickPreviewSkin(this);
        }
        else
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageHero.OnClickPreviewSkin(this);
        }
    }
}
