/*
 * Data-binding contexts for the wash page: WashItem is one attribute row, and PageWashContext
 * holds the current and pending row lists plus the save and cancel actions. Rows are built as
 * plain WashItem objects and copied into the bound collections, so WashItem.Copy decides which
 * values reach the view. Both actions send the same request id with the current hero id and differ
 * only in the save flag.
 */
using System.Collections.Generic;

/// <summary>
/// One bindable attribute row. PageWash sets Name, WashBg, Progress and ProgressDis, and on pending
/// rows also State, Amount and ShowSave.
/// </summary>
public class WashItem : BaseUnitContext
{
    /// <summary>
    /// Plain fields, copied by Copy along with the bound values.
    /// </summary>
    public decimal curWashExp;
    public decimal lastCur;
    public string curWashHeroId;

    private readonly EZData.Property<decimal> _privateProgressProperty = new EZData.Property<decimal>();
    public EZData.Property<decimal> ProgressProperty
    {
        get { return this._privateProgressProperty; }
    }
    /// <summary>
    /// Fraction of the limit reached, e.g. 0.15 for 45 of 300. A zero limit would make the decimal
    /// division in PageWash throw.
    /// </summary>
    public decimal Progress
    {
        get { return this.ProgressProperty.GetValue(); }
        set { this.ProgressProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    public EZData.Property<string> NameProperty
    {
        get { return this._privateNameProperty; }
    }
    public string Name
    {
        get { return this.NameProperty.GetValue(); }
        set { this.NameProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateTipProperty = new EZData.Property<string>();
    public EZData.Property<string> TipProperty
    {
        get { return this._privateTipProperty; }
    }
    public string Tip
    {
        get { return this.TipProperty.GetValue(); }
        set { this.TipProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateShowSaveProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ShowSaveProperty
    {
        get { return this._privateShowSaveProperty; }
    }
    public bool ShowSave
    {
        get { return this.ShowSaveProperty.GetValue(); }
        set { this.ShowSaveProperty.SetValue(value); }
    }

    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    public EZData.Property<int> StateProperty
    {
        get { return this._privateStateProperty; }
    }
    /// <summary>
    /// 0 for no change, 1 for a higher pending limit and 2 for a lower one, as PageWash assigns
    /// them.
    /// </summary>
    public int State
    {
        get { return this.StateProperty.GetValue(); }
        set { this.StateProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateAmountProperty = new EZData.Property<string>();
    public EZData.Property<string> AmountProperty
    {
        get { return this._privateAmountProperty; }
    }
    /// <summary>
    /// Signed difference text such as '+100', '-50' or '+0'.
    /// </summary>
    public string Amount
    {
        get { return this.AmountProperty.GetValue(); }
        set { this.AmountProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateProgressDisProperty = new EZData.Property<string>();
    public EZData.Property<string> ProgressDisProperty
    {
        get { return this._privateProgressDisProperty; }
    }
    /// <summary>
    /// Text in the form 'value/limit'; on pending rows the limit part is wrapped in colour markup
    /// by Tools.TargetColorText.
    /// </summary>
    public string ProgressDis
    {
        get { return this.ProgressDisProperty.GetValue(); }
        set { this.ProgressDisProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateWashBgProperty = new EZData.Property<string>();
    public EZData.Property<string> WashBgProperty
    {
        get { return this._privateWashBgProperty; }
    }
    public string WashBg
    {
        get { return this.WashBgProperty.GetValue(); }
        set { this.WashBgProperty.SetValue(value); }
    }

    /// <summary>
    /// Sets this row's own values first, then lets the base copy its part. The cast throws if
    /// source is not a WashItem.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WashItem washItem = (WashItem)source;

        Progress = washItem.Progress;
        WashBg = washItem.WashBg;
        ProgressDis = washItem.ProgressDis;
        Amount = washItem.Amount;
        State = washItem.State;
        ShowSave = washItem.ShowSave;
        Tip = washItem.Tip;
        Name = washItem.Name;
        this.curWashExp = washItem.curWashExp;
        this.lastCur = washItem.lastCur;
        this.curWashHeroId = washItem.curWashHeroId;

        base.Copy(source);
    }
}

/// <summary>
/// Page-level context that PageWash takes from MainPageMgr.
/// </summary>
public class PageWashContext : EZData.Context
{
   
    private readonly EZData.Property<string> _privateAptitude1Property = new EZData.Property<string>();
    public EZData.Property<string> Aptitude1Property
    {
        get { return this._privateAptitude1Property; }
    }
    public string Aptitude1
    {
        get { return this.Aptitude1Property.GetValue(); }
        set { this.Aptitude1Property.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateAptitude2Property = new EZData.Property<string>();
    public EZData.Property<string> Aptitude2Property
    {
        get { return this._privateAptitude2Property; }
    }
    public string Aptitude2
    {
        get { return this.Aptitude2Property.GetValue(); }
        set { this.Aptitude2Property.SetValue(value); }
    }

    /// <summary>
    /// Current ranks and limits; AfterRiseAttrs holds the pending ones. PageWash clears and refills
    /// both on each bring-in.
    /// </summary>
    private readonly EZData.Collection<WashItem> _privateBeforeRiseAttrs = new EZData.Collection<WashItem>(false);
    public EZData.Collection<WashItem> BeforeRiseAttrs
    {
        get { return this._privateBeforeRiseAttrs; }
    }

    private readonly EZData.Collection<WashItem> _privateAfterRiseAttrs = new EZData.Collection<WashItem>(false);
    public EZData.Collection<WashItem> AfterRiseAttrs
    {
        get { return this._privateAfterRiseAttrs; }
    }
    
    /// <summary>
    /// Reads the hero id from the hero page context at click time, so it targets whichever hero is
    /// selected then. No local state changes here.
    /// </summary>
    public void OnClickSave()
    {
        //保存
        Dictionary<string, object> dicParam = new Dictionary<string, object>();
        dicParam.Add("rid", MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
        dicParam.Add("save", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest(2075.ToString(), dicParam);
    }

    public void OnClickCancel()
    {
        //取消
        Dictionary<string, object> dicParam = new Dictionary<string, object>();
        dicParam.Add("rid", MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
        dicParam.Add("save", 0);
        MonoSingleton<HttpRequestControl>.instance.SendRequest(2075.ToString(), dicParam);
    }
}
