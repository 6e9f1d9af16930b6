/*
 * Bound data for the limited-time equipment purchase page. It holds the current price and a higher
 * comparison price (each as a number and as a label with currency text), the discount percentage,
 * remaining time, title key, button flag and reward items. PageBuyEquip writes every value from
 * the package it selects, including the plain RMBId field, and OnClickBuy uses that id to start a
 * purchase through the IAP factory.
 */
using UnityEngine;

public class BuyEquipContext : EZData.Context
{
    /// <summary>
    /// Package id for the purchase; a plain field set by PageBuyEquip.BindPurchaseEquipData, not
    /// bound to the view.
    /// </summary>
    public string RMBId = string.Empty;
    /// <summary>
    /// Percentage text such as "200%": the package's descript value divided by its price. The page
    /// derives the comparison price from it.
    /// </summary>
    private readonly EZData.Property<string> _privateDiscountProperty = new EZData.Property<string>();
    public EZData.Property<string> DiscountProperty
    {
        get
        {
            return this._privateDiscountProperty;
        }
    }

    public string Discount
    {
        get
        {
            return this.DiscountProperty.GetValue();
        }
        set
        {
            this.DiscountProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Actual price text, taken straight from the package's price value.
    /// </summary>
    private readonly EZData.Property<string> _privateRMBProperty = new EZData.Property<string>();
    public EZData.Property<string> RMBProperty
    {
        get
        {
            return this._privateRMBProperty;
        }
    }

    public string RMB
    {
        get
        {
            return this.RMBProperty.GetValue();
        }
        set
        {
            this.RMBProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Price followed by the localized money_type text.
    /// </summary>
    private readonly EZData.Property<string> _privateRMBLableProperty = new EZData.Property<string>();
    public EZData.Property<string> RMBLableProperty
    {
        get
        {
            return this._privateRMBLableProperty;
        }
    }

    public string RMBLable
    {
        get
        {
            return this.RMBLableProperty.GetValue();
        }
        set
        {
            this.RMBLableProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Comparison price: the price times the discount percentage, truncated to an integer. With
    /// price 30 and discount "200%" it is 60.
    /// </summary>
    private readonly EZData.Property<string> _privateOldRMBProperty = new EZData.Property<string>();
    public EZData.Property<string> OldRMBProperty
    {
        get
        {
            return this._privateOldRMBProperty;
        }
    }

    public string OldRMB
    {
        get
        {
            return this.OldRMBProperty.GetValue();
        }
        set
        {
            this.OldRMBProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateOldRMBLableProperty = new EZData.Property<string>();
    public EZData.Property<string> OldRMBLableProperty
    {
        get
        {
            return this._privateOldRMBLableProperty;
        }
    }

    public string OldRMBLable
    {
        get
        {
            return this.OldRMBLableProperty.GetValue();
        }
        set
        {
            this.OldRMBLableProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Remaining-time text, rewritten by PageBuyEquip on every frame.
    /// </summary>
    private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> ActivityTimeProperty
    {
        get
        {
            return this._privateActivityTimeProperty;
        }
    }

    public string ActivityTime
    {
        get
        {
            return this.ActivityTimeProperty.GetValue();
        }
        set
        {
            this.ActivityTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Reward items, reused by index across rebinds and only ever appended to.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateRewardList = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }

    /// <summary>
    /// Title label key chosen from the package id; ids other than "10" through "14" leave the
    /// previous value.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }

    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<bool> _privateBtnStateProperty = new EZData.Property<bool>();
    public EZData.Property<bool> BtnStateProperty
    {
        get
        {
            return this._privateBtnStateProperty;
        }
    }

    public bool BtnState
    {
        get
        {
            return this.BtnStateProperty.GetValue();
        }
        set
        {
            this.BtnStateProperty.SetValue(value);
        }
    }

    /// <summary>
    /// For packages whose IAP type is "2", an active purchase of the same id shows the
    /// already-bought tip and returns without buying. Every other case goes straight to Purchase
    /// with RMBId.
    /// </summary>
    public void OnClickBuy()
    {
        string rechargeType = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(RMBId, IAPKey.type.ToString());
        if (rechargeType == "2")
        {
            bool ifBuy = DataSingleton<UserIAPMgr>.instance.IsIAPActive(RMBId);
            if (ifBuy)
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经购买过了"));
                return;
            }
        }
        MonoSingleton<IAPFactory>.instance.Purchase(RMBId);
    }
}
