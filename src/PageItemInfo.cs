/*
 * Shows one bag item's details and offers to sell it. Just before the page appears, PageItemInfo
 * copies the item handed to it into the context's own BagItemContext. It also decides from the
 * configured price whether selling is offered. The context's sell button goes back through the
 * page, which hides this page and opens the sell page with the same item.
 */
using EZData;

public class PageItemInfoContext : Context
{
    private readonly Property<bool> _privateIsEquipOrPropProperty = new Property<bool>();
    public Property<bool> IsEquipOrPropProperty
    {
        get
        {
            return this._privateIsEquipOrPropProperty;
        }
    }
    public bool IsEquipOrProp
    {
        get
        {
            return this.IsEquipOrPropProperty.GetValue();
        }
        set
        {
            this.IsEquipOrPropProperty.SetValue(value);
        }
    }
    public PageItemInfoContext()
    {
        // Creates the one BagItemContext this context keeps. Its setter is private, so the page
        // fills this instance instead of replacing it.
        bagItemCtx = new BagItemContext();
    }

    public BagItemContext bagItemCtx { get; private set; }

    private readonly Property<bool> _privateisCanSellProperty = new Property<bool>();
    public Property<bool> isCanSellProperty
    {
        get
        {
            return this._privateisCanSellProperty;
        }
    }
    public bool isCanSell
    {
        get
        {
            return this.isCanSellProperty.GetValue();
        }

        set
        {
            this.isCanSellProperty.SetValue(value);
        }
    }

    public void OnClickSell()
    {
        // Goes through the page registered in PageItemInfo.Awake, passing the context's copy of
        // the item.
        MonoSingleton<MainPageMgr>.instance.Context.pageItemInfo.Sell(bagItemCtx);
    }

    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.BringItemInfoPage(false, bagItemCtx);
    }

    public void OnClickClose()
    {
        OnClickCancel();
    }
}

public class PageItemInfo : TweenPage
{
    /// <summary>
    /// Context is taken from MainPageMgr in Awake. bagItemCtx must be assigned before the page is
    /// brought in, because OnPreBringIn reads it.
    /// </summary>
    public PageItemInfoContext Context;
    public BagItemContext bagItemCtx;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageItemInfo = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageItemInfoCtx;
    }

    void Start()
    {

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        string cid = bagItemCtx.cid;
        // Copies each field into the context's existing object, so whatever is bound to that
        // object shows the new item.
        Context.bagItemCtx.eid = bagItemCtx.eid;
        Context.bagItemCtx.cid = bagItemCtx.cid;
        Context.bagItemCtx.Name = bagItemCtx.Name;
        Context.bagItemCtx.Component = bagItemCtx.Component;
        Context.bagItemCtx.IsCanSuit = bagItemCtx.IsCanSuit;
        Context.bagItemCtx.IsCanSoul = bagItemCtx.IsCanSoul;
        Context.IsEquipOrProp = bagItemCtx.IsEquipOrProp;
        Context.bagItemCtx.IsEquipOrProp = bagItemCtx.IsEquipOrProp;
        Context.bagItemCtx.Descript = bagItemCtx.Descript;
        Context.bagItemCtx.Level = bagItemCtx.Level;
        Context.bagItemCtx.Icon = bagItemCtx.Icon;
        Context.bagItemCtx.Amount = bagItemCtx.Amount;
        Context.bagItemCtx.Component = bagItemCtx.Component;
        // Cleared first so that attributes from the previously shown item do not remain.
        Context.bagItemCtx.AttrValues.Clear();
        for (int i = 0; i < bagItemCtx.AttrValues.Count; i++)
        {
            Context.bagItemCtx.AttrValues.Add(bagItemCtx.AttrValues.GetItem(i));
        }

        // Selling is offered only when the configured price is not zero. An equipment price is a
        // plain integer; an item price is "resource&price", as the sell dialog splits it.
        if (Tools.GetDataIdType(cid,false) == DataIdType.Equip)
        {
            // int.Parse throws if the equipment price is not a plain integer.
            int price = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.price + (string.Empty)));
            Context.isCanSell = price == 0 ? false : true;
        }
        else
        {
            // Element 1 is the text after '&'. For "5&120" the price is 120 and selling is
            // offered; for "5&0" it is not. A value with no '&' gives Split a single element, and
            // the index throws.
            int price = int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.price + (string.Empty)).Split('&')[1]);
            Context.isCanSell = price == 0 ? false : true;
        }
    }

    public void Sell(BagItemContext bagItemCtx)
    {
        // Hides the info page before showing the sell page for the same item.
        MonoSingleton<MainPageMgr>.instance.BringItemInfoPage(false, bagItemCtx);
        MonoSingleton<MainPageMgr>.instance.BringItemSellPage(true, bagItemCtx);
    }
}
