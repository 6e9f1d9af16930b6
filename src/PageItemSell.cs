/*
 * Drives a sell dialog that lets the player pick how many of a bag item to sell, shows unit and
 * total price, and sends the sale. PageItemSellContext holds the bound values and the button
 * handlers. Most handlers reach PageItemSell through MainPageMgr, which the page fills in Awake.
 * OnPreBringIn resets the amount to 1 from the item in bagItemCtx, UpdatePrice recomputes the
 * price texts after amount changes, and SellRequest sends the chosen amount. A message named
 * OnSellItem closes the dialog.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageItemSellContext : Context
{
    /// <summary>
    /// Amount is the count chosen for sale. ShowAmount and Total hold the count the player owns.
    /// </summary>
    private readonly Property<int> _privateAmountProperty = new Property<int>();
    public Property<int> AmountProperty
    {
        get
        {
            return this._privateAmountProperty;
        }
    }
    public int Amount
    {
        get
        {
            return this.AmountProperty.GetValue();
        }
        set
        {
            this.AmountProperty.SetValue(value);
        }
    }
    private readonly Property<int> _privateShowAmountProperty = new Property<int>();
    public Property<int> ShowAmountProperty
    {
        get
        {
            return this._privateShowAmountProperty;
        }
    }
    public int ShowAmount
    {
        get
        {
            return this.ShowAmountProperty.GetValue();
        }
        set
        {
            this.ShowAmountProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privatePriceProperty = new Property<string>();
    public Property<string> PriceProperty
    {
        get
        {
            return this._privatePriceProperty;
        }
    }
    public string Price
    {
        get
        {
            return this.PriceProperty.GetValue();
        }
        set
        {
            this.PriceProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateAllPriceProperty = new Property<string>();
    public Property<string> AllPriceProperty
    {
        get
        {
            return this._privateAllPriceProperty;
        }
    }
    public string AllPrice
    {
        get
        {
            return this.AllPriceProperty.GetValue();
        }
        set
        {
            this.AllPriceProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsShowAmountProperty = new Property<bool>();
    public Property<bool> IsShowAmountProperty
    {
        get
        {
            return this._privateIsShowAmountProperty;
        }
    }
    public bool IsShowAmount
    {
        get
        {
            return this.IsShowAmountProperty.GetValue();
        }
        set
        {
            this.IsShowAmountProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }
        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsEquipProperty = new Property<bool>();
    public Property<bool> IsEquipProperty
    {
        get
        {
            return this._privateIsEquipProperty;
        }
    }
    public bool IsEquip
    {
        get
        {
            return this.IsEquipProperty.GetValue();
        }
        set
        {
            this.IsEquipProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }
    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateTotalProperty = new Property<string>();
    public Property<string> TotalProperty
    {
        get
        {
            return this._privateTotalProperty;
        }
    }
    public string Total
    {
        get
        {
            return this.TotalProperty.GetValue();
        }
        set
        {
            this.TotalProperty.SetValue(value);
        }
    }
    /// <summary>
    /// LeftBtn and RightBtn hold sprite names for the reduce and add buttons. button_11 is set when
    /// the amount sits at that side's limit, and button_09 otherwise.
    /// </summary>
    private readonly Property<string> _privateLeftBtnProperty = new Property<string>();
    public Property<string> LeftBtnProperty
    {
        get
        {
            return this._privateLeftBtnProperty;
        }
    }
    public string LeftBtn
    {
        get
        {
            return this.LeftBtnProperty.GetValue();
        }
        set
        {
            this.LeftBtnProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateRightBtnProperty = new Property<string>();
    public Property<string> RightBtnProperty
    {
        get
        {
            return this._privateRightBtnProperty;
        }
    }
    public string RightBtn
    {
        get
        {
            return this.RightBtnProperty.GetValue();
        }
        set
        {
            this.RightBtnProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privatePriceTypeIconProperty = new Property<string>();
    public Property<string> PriceTypeIconProperty
    {
        get
        {
            return this._privatePriceTypeIconProperty;
        }
    }
    public string PriceTypeIcon
    {
        get
        {
            return this.PriceTypeIconProperty.GetValue();
        }
        set
        {
            this.PriceTypeIconProperty.SetValue(value);
        }
    }

    public void OnPressLeft()
    {
        ChangeAmount(true);
    }

    public void OnPressRight()
    {
        ChangeAmount(false);
    }

    /// <summary>
    /// Shared by both hold handlers, so a reduce and an add within 0.15 s of each other also
    /// throttle one another.
    /// </summary>
    float lastTime;
    public void OnPressDownReduce()
    {
        // Limits a held button to one step per 0.15 s of Time.time. That clock is scaled, so the
        // step rate follows Time.timeScale.
        if (UnityEngine.Time.time - lastTime > 0.15f)
        {
            OnClickReduce();
            lastTime = UnityEngine.Time.time;
        }
    }

    void OnClickReduce()
    {
        // Amount never goes below 1 here. Example with 5 owned: 3 becomes 2 and LeftBtn becomes
        // button_09; since 2 <= 4, RightBtn also becomes button_09.
        if (Amount > 1)
        {
            Amount--;
            MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.UpdatePrice();
            if (Amount == 1)
            {
                LeftBtn = "button_11";
            }
            else
            {
                LeftBtn = "button_09";
            }
        }
        else
        {
            LeftBtn = "button_11";
        }

        // RightBtn is refreshed here as well, because stepping down from the maximum makes adding
        // possible again.
        if (Amount <= MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.bagItemCtx.Amount - 1)
        {
            RightBtn = "button_09";
        }
        else
        {
            RightBtn = "button_11";
        }
    }

    public void OnPressDownAdd()
    {
        if (UnityEngine.Time.time - lastTime > 0.15f)
        {
            OnClickAdd();
            lastTime = UnityEngine.Time.time;
        }
    }

    public void OnClickAdd()
    {
        // Steps only while Amount is at most one below the owned count, so the largest reachable
        // value is that count. Example with 5 owned: 4 becomes 5 and RightBtn becomes button_11.
        if (Amount <= MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.bagItemCtx.Amount - 1)
        {
            Amount++;
            MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.UpdatePrice();
            if (Amount == MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.bagItemCtx.Amount)
            {
                RightBtn = "button_11";
            }
            else
            {
                RightBtn = "button_09";
            }
            MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.UpdatePrice();
        }
        else
        {
            RightBtn = "button_11";
        }

        // LeftBtn is refreshed because leaving 1 makes reducing possible.
        if (Amount > 1)
        {
            LeftBtn = "button_09";
        }
        else
        {
            LeftBtn = "button_11";
        }
    }

    public void OnClickMax()
    {
        // Jumps straight to the owned count. With only 1 owned, both buttons end as button_11.
        Amount = MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.bagItemCtx.Amount;
        RightBtn = "button_11";
        if (Amount <= 1)
        {
            LeftBtn = "button_11";
        }
        else
        {
            LeftBtn = "button_09";
        }
        MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.UpdatePrice();
    }

    void ChangeAmount(bool isLeft)
    {
        // Acts only on even frame numbers, so a continuous press changes the amount at most every
        // other frame.
        if (UnityEngine.Time.frameCount % 2 == 0)
        {
            // Calls the page's bool overload, which has its own bounds and does not update LeftBtn
            // or RightBtn.
            MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.ChangeAmount(isLeft);
        }
    }

    public void OnClickSell()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.SellRequest();
    }

    public void OnClickClose()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.OnClickClose();
    }

    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageItemSell.OnClickCancel();
    }
}


public class PageItemSell : TweenPage
{
    public PageItemSellContext Context;
    /// <summary>
    /// Set by the caller before the page is brought in. OnPreBringIn, UpdatePrice and SellRequest
    /// all read it.
    /// </summary>
    public BagItemContext bagItemCtx;
    public LoopSelectItemSell loop;
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageItemSell = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageItemSellCtx;
        // Paired with the RemoveListener in OnDestroy, so a destroyed page is no longer called.
        Messenger.AddListener("OnSellItem", OnSellItem);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("OnSellItem", OnSellItem);
    }

    void Start()
    {

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // Equipment hides the amount display; any other type shows it.
        if (Tools.GetDataIdType(bagItemCtx.cid,false) == DataIdType.Equip)
        {
            Context.IsShowAmount = false;
        }
        else
        {
            Context.IsShowAmount = true;
        }
        Context.ShowAmount = bagItemCtx.Amount;
        // Always starts at 1, so LeftBtn starts as button_11. RightBtn starts as button_09 only
        // when 2 or more are owned.
        Context.Amount = 1;
        Context.Level = bagItemCtx.Level;
        Context.IsEquip = bagItemCtx.IsEquipOrProp;
        Context.Icon = bagItemCtx.Icon;
        Context.Name = bagItemCtx.Name;
        // Runs after Amount is reset, so the total shown is for a count of 1.
        UpdatePrice();
        Context.Total = bagItemCtx.Amount.ToString();
        Context.LeftBtn = "button_11";
        if (Context.ShowAmount >= 2)
        {

            Context.RightBtn = "button_09";
        }
        else
        {
            Context.RightBtn = "button_11";
        }
    }

    public void ChangeAmount(int num)
    {
        // Sets the amount without any bounds check, then refreshes the prices.
        Context.Amount = num;
        UpdatePrice();
    }

    public void ChangeAmount(bool isLeft)
    {
        if (isLeft)
        {
            // This path keeps Amount between 0 and bagItemCtx.Amount, one step per call.
            if (Context.Amount > 0)
            {
                Context.Amount--;
                UpdatePrice();
            }
        }
        else
        {
            if (Context.Amount < bagItemCtx.Amount)
            {
                Context.Amount++;
                UpdatePrice();
            }
        }
    }

    public void UpdatePrice()
    {
        string cid = bagItemCtx.cid;
        int count = Context.Amount;
        if (Tools.GetDataIdType(cid,false) == DataIdType.Equip)
        {
            // The equipment price text is used as is for both unit and total, with no
            // multiplication by the count.
            string price = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.price + (string.Empty));
            Context.Price = price;
            Context.AllPrice = price;
        }
        else
        {
            // An item price is "resource&price". Element 0 looks up the resource icon shown beside
            // the price, and element 1 is the unit price. Example: "3&50" with Amount 4 gives
            // Price "50" and AllPrice "200".
            string[] prices = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.price + (string.Empty)).Split('&');
            int price = int.Parse(prices[1]);
            Context.PriceTypeIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(prices[0], ResourcesKey.icon);
            Context.Price = price.ToString() + (string.Empty);
            Context.AllPrice = (price * count).ToString() + (string.Empty);
        }
    }

    public void SellRequest()
    {
        Dictionary<string, object> ctx = new Dictionary<string, object>();
        string eid = string.Empty;
        int amount = 0;
        // Equipment sends its eid with num 0, and a Prop sends its cid with the chosen Amount. Any
        // other type sends an empty id and 0.
        if (Tools.GetDataIdType(bagItemCtx.cid,false) == DataIdType.Equip)
        {
            eid = bagItemCtx.eid;
            amount = 0;
        }
        else if (Tools.GetDataIdType(bagItemCtx.cid,false) == DataIdType.Prop)
        {
            eid = bagItemCtx.cid;
            amount = Context.Amount;
        }
        ctx.Add("id", eid);
        ctx.Add("num", amount);
        // Sends request 2017. The page stays open until the OnSellItem message arrives.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2017", ctx);
    }

    public void OnClickClose()
    {
        MonoSingleton<MainPageMgr>.instance.BringItemSellPage(false, bagItemCtx);
    }

    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.BringItemSellPage(false, bagItemCtx);
    }

    /// <summary>
    /// Handles the OnSellItem message by hiding the page with the current item.
    /// </summary>
    void OnSellItem()
    {
        OnClickClose();
    }
}
