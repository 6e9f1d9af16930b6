/*
 * Binding context for the growth fund page. It exposes the purchase flag, the list of fund reward
 * entries, description and condition texts, the VIP level and return text, and an integer price
 * type. The buy action is not handled here. It is forwarded to whichever child page ChildPageMgr
 * reports as current, which must be a PageGowupFund.
 */
using UnityEngine;

public  class PageGowupFundContext : EZData.Context
{
    readonly EZData.Property<bool> _privateNotBuyProperty = new EZData.Property<bool>();
    /// <summary>
    /// Each entry is a GrowupFundItem, so claiming from the list sends that entry's CID and
    /// ActivityId.
    /// </summary>
    readonly EZData.Collection<GrowupFundItem> _privateItems = new EZData.Collection<GrowupFundItem>(false);
    readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateLimitConditionProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateVipLevelProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateReturnProfitProperty = new EZData.Property<string>();
    /// <summary>
    /// Stored as a plain integer. Its meaning is decided by whatever reads it.
    /// </summary>
    readonly EZData.Property<int> _privatePriceTypeProperty = new EZData.Property<int>();
    public EZData.Property<bool> NotBuyProperty
    {
        get
        {
            return this._privateNotBuyProperty;
        }

    }

    public bool NotBuy
    {
        get
        {
            return this.NotBuyProperty.GetValue();
        }

        set
        {
            this.NotBuyProperty.SetValue(value);
        }

    }

    public EZData.Collection<GrowupFundItem> Items
    {
        get
        {
            return this._privateItems;
        }

    }

    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return this._privateDescriptProperty;
        }

    }

    public string Descript
    {
        get
        {
            return this.DescriptProperty.GetValue();
        }

        set
        {
            this.DescriptProperty.SetValue(value);
        }

    }

    public EZData.Property<string> LimitConditionProperty
    {
        get
        {
            return this._privateLimitConditionProperty;
        }

    }

    public string LimitCondition
    {
        get
        {
            return this.LimitConditionProperty.GetValue();
        }

        set
        {
            this.LimitConditionProperty.SetValue(value);
        }

    }

    public EZData.Property<string> VipLevelProperty
    {
        get
        {
            return this._privateVipLevelProperty;
        }

    }

    public string VipLevel
    {
        get
        {
            return this.VipLevelProperty.GetValue();
        }

        set
        {
            this.VipLevelProperty.SetValue(value);
        }

    }

    public EZData.Property<string> ReturnProfitProperty
    {
        get
        {
            return this._privateReturnProfitProperty;
        }

    }

    public string ReturnProfit
    {
        get
        {
            return this.ReturnProfitProperty.GetValue();
        }

        set
        {
            this.ReturnProfitProperty.SetValue(value);
        }

    }

    public EZData.Property<int> PriceTypeProperty
    {
        get
        {
            return this._privatePriceTypeProperty;
        }

    }

    public int PriceType
    {
        get
        {
            return this.PriceTypeProperty.GetValue();
        }

        set
        {
            this.PriceTypeProperty.SetValue(value);
        }

    }

    /// <summary>
    /// The as-cast gives null if the current child page is not a PageGowupFund, and the next call
    /// then throws NullReferenceException. This must only be invoked while the fund page is
    /// current.
    /// </summary>
    public void OnClickBuy()
    {
        PageGowupFund page = MonoSingleton<ChildPageMgr>.instance.CurPage() as PageGowupFund;
        page.OnClickBuy();
    }
}
