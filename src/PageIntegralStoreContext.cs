/*
 * Holds the bindable state behind the points store page: store item contexts, the balance, the
 * opening-time label, the earning rows and the item collection the page fills. Store items open
 * the item info page on buy, and the back button forwards to the page registered in the main
 * context.
 */
using UnityEngine;
using EZData;

public class IntegralStoreItem : StoreItemCtx
{
    public override void ClickBuy()
    {
        // Opens the item info page for this item under StoreType.Society, passing the three
        // trailing flags as true.
        MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(true, this, StoreType.Society, true, true);
    }
}

public class PageIntegralStoreContext : Context
{
    private readonly Property<string> _privateOpenTimeProperty = new Property<string>();
    public Property<string> OpenTimeProperty { get { return _privateOpenTimeProperty; } }
    public string OpenTime { get { return OpenTimeProperty.GetValue(); } set { OpenTimeProperty.SetValue(value); } }

    private readonly Property<string> _privateIntegralNumProperty = new Property<string>();
    public Property<string> IntegralNumProperty { get { return _privateIntegralNumProperty; } }
    public string IntegralNum { get { return IntegralNumProperty.GetValue(); } set { IntegralNumProperty.SetValue(value); } }

    private readonly Collection<IntegralLuckyGetItem> _privateGetInfos = new Collection<IntegralLuckyGetItem>(false);
    public Collection<IntegralLuckyGetItem> GetInfos { get { return _privateGetInfos; } }

    private readonly Property<int> _privateAddRefreshTimePriceAmountProperty = new Property<int>();
    public Property<int> AddRefreshTimePriceAmountProperty { get { return _privateAddRefreshTimePriceAmountProperty; } }
    public int AddRefreshTimePriceAmount { get { return AddRefreshTimePriceAmountProperty.GetValue(); } set { AddRefreshTimePriceAmountProperty.SetValue(value); } }

    private readonly Property<string> _privateRefreshLabelProperty = new Property<string>();
    public Property<string> RefreshLabelProperty { get { return _privateRefreshLabelProperty; } }
    public string RefreshLabel { get { return RefreshLabelProperty.GetValue(); } set { RefreshLabelProperty.SetValue(value); } }

    private readonly Collection<IntegralStoreItem> _privateItems = new Collection<IntegralStoreItem>(false);
    /// <summary>
    /// Filled and reused by position in PageIntegralStore.GetIntegralStoreData.
    /// </summary>
    public Collection<IntegralStoreItem> Items { get { return _privateItems; } }

    public void OnClickRefresh()
    {
        
    }

    public void OnClickBack()
    {
        // Forwards to the registered page, which closes the store.
        MonoSingleton<MainPageMgr>.instance.Context.pageIntegralStore.OnClickBack();
    }
}
