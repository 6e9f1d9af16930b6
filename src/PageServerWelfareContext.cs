/*
 * Holds the bindable state for the server welfare page: display texts, reward and preview
 * collections, and the flags for claiming. Each string or bool accessor reads and writes through
 * its own EZData.Property. Every button handler except back forwards to the page object in
 * MainPageMgr.Context.pageServerWelfare, so that field must be set before any of those buttons is
 * clicked. Back closes the page through BringPageServerWelfare(false).
 */
using UnityEngine;

public class PageServerWelfareContext : EZData.Context
{
    private readonly EZData.Property<string> _privateLastTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> LastTimeProperty
    {
        get { return _privateLastTimeProperty; }
    }
    public string LastTime
    {
        get { return this.LastTimeProperty.GetValue(); }
        set { this.LastTimeProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateTipProperty = new EZData.Property<string>();
    public EZData.Property<string> TipProperty
    {
        get { return _privateTipProperty; }
    }
    public string Tip
    {
        get { return this.TipProperty.GetValue(); }
        set { this.TipProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateIntegralNumProperty = new EZData.Property<string>();
    public EZData.Property<string> IntegralNumProperty
    {
        get { return _privateIntegralNumProperty; }
    }
    public string IntegralNum
    {
        get { return this.IntegralNumProperty.GetValue(); }
        set { this.IntegralNumProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateMyIntegralNumProperty = new EZData.Property<string>();
    public EZData.Property<string> MyIntegralNumProperty
    {
        get { return _privateMyIntegralNumProperty; }
    }
    public string MyIntegralNum
    {
        get { return this.MyIntegralNumProperty.GetValue(); }
        set { this.MyIntegralNumProperty.SetValue(value); }
    }
    /// <summary>
    /// Reward items listed on the main view. They are separate from the reward items inside each
    /// PreviewServerWelfareItem.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> Rewards
    {
        get { return _privateRewards; }
    }
    private readonly EZData.Property<string> _privateRemainTimesProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainTimesProperty
    {
        get { return _privateRemainTimesProperty; }
    }
    public string RemainTimes
    {
        get { return this.RemainTimesProperty.GetValue(); }
        set { this.RemainTimesProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privatePriceTexProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTexProperty
    {
        get { return _privatePriceTexProperty; }
    }
    public string PriceTex
    {
        get { return this.PriceTexProperty.GetValue(); }
        set { this.PriceTexProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateAllIntegralTexProperty = new EZData.Property<string>();
    public EZData.Property<string> AllIntegralTexProperty
    {
        get { return _privateAllIntegralTexProperty; }
    }
    public string AllIntegralTex
    {
        get { return this.AllIntegralTexProperty.GetValue(); }
        set { this.AllIntegralTexProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateAllIntegralNumProperty = new EZData.Property<string>();
    public EZData.Property<string> AllIntegralNumProperty
    {
        get { return _privateAllIntegralNumProperty; }
    }
    public string AllIntegralNum
    {
        get { return this.AllIntegralNumProperty.GetValue(); }
        set { this.AllIntegralNumProperty.SetValue(value); }
    }
    /// <summary>
    /// Two flags for claiming, both written by whatever code fills this context.
    /// </summary>
    private readonly EZData.Property<bool> _privateCanGetProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CanGetProperty
    {
        get { return _privateCanGetProperty; }
    }
    public bool CanGet
    {
        get { return this.CanGetProperty.GetValue(); }
        set { this.CanGetProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsGetAllProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsGetAllProperty
    {
        get { return _privateIsGetAllProperty; }
    }
    public bool IsGetAll
    {
        get { return this.IsGetAllProperty.GetValue(); }
        set { this.IsGetAllProperty.SetValue(value); }
    }
    /// <summary>
    /// One entry per tier shown in the preview panel. Each entry carries its own grade, point value
    /// and rewards.
    /// </summary>
    private readonly EZData.Collection<PreviewServerWelfareItem> _privatePreviewItems = new EZData.Collection<PreviewServerWelfareItem>(false);
    public EZData.Collection<PreviewServerWelfareItem> PreviewItems
    {
        get { return _privatePreviewItems; }
    }
    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();
    public EZData.Property<string> ContentProperty
    {
        get { return _privateContentProperty; }
    }
    public string Content
    {
        get { return this.ContentProperty.GetValue(); }
        set { this.ContentProperty.SetValue(value); }
    }
    /// <summary>
    /// Holds GodPvpRuleItem entries for the rules view, which is opened through OnClickRule.
    /// </summary>
    private readonly EZData.Collection<GodPvpRuleItem> _privateRewardCollection = new EZData.Collection<GodPvpRuleItem>(false);
    public EZData.Collection<GodPvpRuleItem> RewardCollection
    {
        get { return _privateRewardCollection; }
    }
    /// <summary>
    /// This handler alone goes through MainPageMgr instead of the page object, so it does not
    /// depend on pageServerWelfare being set.
    /// </summary>
    public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageServerWelfare(false);
    }
    /// <summary>
    /// The buy, get, hide, preview and close-info handlers each call the page method with the same
    /// name.
    /// </summary>
    public void OnClickBuy()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.OnClickBuy();
    }
    public void OnClickGet()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.OnClickGet();
    }
    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.OnClickHide();
    }
    public void OnClickPreview()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.OnClickPreview();
    }
    /// <summary>
    /// Forwards to ShowRule, which is named differently from this handler.
    /// </summary>
    public void OnClickRule()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.ShowRule();
    }
    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageServerWelfare.OnClickCloseInfo();
    }
}
