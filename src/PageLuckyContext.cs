/*
 * Holds the data that the lucky page binds to, with EZData Property and Collection fields behind
 * plain properties so bound views follow changes. PageLuckyContext keeps a list of entries, a
 * detail toggle and a stone count, and sends one request when convert is pressed. Each
 * PageLuckyRewardContext is one entry: bound names, icons and effect names, price and bonus values
 * for opening once or ten times, two reward lists, and a few plain counters that are not bound.
 * Its buttons pass the entry itself to pageLucky on MainPageMgr, so the page knows which entry was
 * pressed.
 */
using UnityEngine;

public class PageLuckyContext:EZData.Context
{
    /// <summary>
    /// This field is not declared readonly, but the getter is the only code here that touches it,
    /// so views bind to this single instance.
    /// </summary>
    EZData.Collection<PageLuckyRewardContext> _privateLuckyRewardCollection = new EZData.Collection<PageLuckyRewardContext>(false);
    public EZData.Collection<PageLuckyRewardContext> LuckyRewardCollection
    {
        get{
            return this._privateLuckyRewardCollection;
        }
    }

    EZData.Property<bool> _privateIsShowDetailProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowDetailProperty
    {
        get{
            return this._privateIsShowDetailProperty;
        }
    }
    /// <summary>
    /// Nothing in this class sets the flag; it changes only through this setter or the Property.
    /// </summary>
    public bool IsShowDetail
    {
        get{
            return IsShowDetailProperty.GetValue();
        }
        set{
            IsShowDetailProperty.SetValue(value);
        }
    }

    EZData.Property<string> _privateCustomStoneNumProperty = new EZData.Property<string>();
    public EZData.Property<string> CustomStoneNumProperty
    {
        get{
            return this._privateCustomStoneNumProperty;
        }
    }
    /// <summary>
    /// A string, so the stone count is formatted before it is assigned.
    /// </summary>
    public string CustomStoneNum
    {
        get{
            return CustomStoneNumProperty.GetValue();
        }
        set{
            CustomStoneNumProperty.SetValue(value);
        }
    }
    
    public void OnClickConvert()
    {
        // Sends request "6003" through HttpRequestControl with null as the second argument and
        // true as the third. No value on this context changes here, so the displayed values stay
        // as they are until other code sets them.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("6003", null, true);
    }

}
public class PageLuckyRewardContext : EZData.Context
{
    EZData.Property<int> _privateIDProperty = new EZData.Property<int>();
    public EZData.Property<int> IDProperty
    {
        get{
            return this._privateIDProperty;
        }
    }
    /// <summary>
    /// An int held in a Property, so even the identifier is visible to bindings. This class never
    /// reads it.
    /// </summary>
    public int ID
    {
        get{
            return IDProperty.GetValue();
        }
        set{
            IDProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Values come in One and Ten pairs throughout this class: effect, give icon and amount, price
    /// icon, type and amount, and reward list each exist for opening once and for opening ten
    /// times.
    /// </summary>
    EZData.Property<string> _privateOpenTenEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenTenEffectProperty
    {
        get{
            return this._privateOpenTenEffectProperty;
        }
    }
    public string OpenTenEffect
    {
        get{
            return OpenTenEffectProperty.GetValue();
        }
        set{
            OpenTenEffectProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenOneEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenOneEffectProperty
    {
        get{
            return this._privateOpenOneEffectProperty;
        }
    }
    public string OpenOneEffect
    {
        get{
            return OpenOneEffectProperty.GetValue();
        }
        set{
            OpenOneEffectProperty.SetValue(value);
        }
    }


    /// <summary>
    /// These five are plain fields rather than Properties, so changing them alone refreshes no
    /// bound view. They start at 0.
    /// </summary>
    public long LastFreeOpenTime = 0;
    public int OpenTimes = 0;
    public int TotalOpenTimes = 0;
	public long DisFreeTime = 0;
    public int mofangIndex = 0;

    EZData.Property<string> _privateBoxIconProperty = new EZData.Property<string>();
    public EZData.Property<string> BoxIconProperty
    {
        get{
            return this._privateBoxIconProperty;
        }
    }
    public string BoxIcon
    {
        get{
            return BoxIconProperty.GetValue();
        }
        set{
            BoxIconProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenValueProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenValueProperty
    {
        get{
            return this._privateOpenValueProperty;
        }
    }
    public int OpenValue
    {
        get{
            return OpenValueProperty.GetValue();
        }
        set{
            OpenValueProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    public EZData.Property<string> NameProperty
    {
        get{
            return this._privateNameProperty;
        }
    }
    public string Name
    {
        get{
            return NameProperty.GetValue();
        }
        set{
            NameProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateCloseIconProperty = new EZData.Property<string>();
    public EZData.Property<string> CloseIconProperty
    {
        get{
            return this._privateCloseIconProperty;
        }
    }
    /// <summary>
    /// CloseIcon and OpenIcon are two separate icon names, and this class does not decide which one
    /// is shown.
    /// </summary>
    public string CloseIcon
    {
        get{
            return CloseIconProperty.GetValue();
        }
        set{
            CloseIconProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenIconProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenIconProperty
    {
        get{
            return this._privateOpenIconProperty;
        }
    }
    public string OpenIcon
    {
        get{
            return OpenIconProperty.GetValue();
        }
        set{
            OpenIconProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateTip1Property = new EZData.Property<string>();
    public EZData.Property<string> Tip1Property
    {
        get{
            return this._privateTip1Property;
        }
    }
    public string Tip1
    {
        get{
            return Tip1Property.GetValue();
        }
        set{
            Tip1Property.SetValue(value);
        }
    }


    EZData.Property<string> _privateTip2Property = new EZData.Property<string>();
    public EZData.Property<string> Tip2Property
    {
        get{
            return this._privateTip2Property;
        }
    }
    public string Tip2
    {
        get{
            return Tip2Property.GetValue();
        }
        set{
            Tip2Property.SetValue(value);
        }
    }


    EZData.Property<string> _privateTip3Property = new EZData.Property<string>();
    public EZData.Property<string> Tip3Property
    {
        get{
            return this._privateTip3Property;
        }
    }
    public string Tip3
    {
        get{
            return Tip3Property.GetValue();
        }
        set{
            Tip3Property.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenOneGiveIconProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenOneGiveIconProperty
    {
        get{
            return this._privateOpenOneGiveIconProperty;
        }
    }
    public string OpenOneGiveIcon
    {
        get{
            return OpenOneGiveIconProperty.GetValue();
        }
        set{
            OpenOneGiveIconProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenOneGiveAmountProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenOneGiveAmountProperty
    {
        get{
            return this._privateOpenOneGiveAmountProperty;
        }
    }
    /// <summary>
    /// Amounts and price types are int Properties, while their icons are strings.
    /// </summary>
    public int OpenOneGiveAmount
    {
        get{
            return OpenOneGiveAmountProperty.GetValue();
        }
        set{
            OpenOneGiveAmountProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenTenGiveIconProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenTenGiveIconProperty
    {
        get{
            return this._privateOpenTenGiveIconProperty;
        }
    }
    public string OpenTenGiveIcon
    {
        get{
            return OpenTenGiveIconProperty.GetValue();
        }
        set{
            OpenTenGiveIconProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenTenGiveAmountProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenTenGiveAmountProperty
    {
        get{
            return this._privateOpenTenGiveAmountProperty;
        }
    }
    public int OpenTenGiveAmount
    {
        get{
            return OpenTenGiveAmountProperty.GetValue();
        }
        set{
            OpenTenGiveAmountProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenOnePriceIconProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenOnePriceIconProperty
    {
        get{
            return this._privateOpenOnePriceIconProperty;
        }
    }
    public string OpenOnePriceIcon
    {
        get{
            return OpenOnePriceIconProperty.GetValue();
        }
        set{
            OpenOnePriceIconProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenOnePriceTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenOnePriceTypeProperty
    {
        get{
            return this._privateOpenOnePriceTypeProperty;
        }
    }
    /// <summary>
    /// The values of the price type are not defined in this file. OpenOnePriceIcon and
    /// OpenOnePriceAmount make up the rest of the one-open price.
    /// </summary>
    public int OpenOnePriceType
    {
        get{
            return OpenOnePriceTypeProperty.GetValue();
        }
        set{
            OpenOnePriceTypeProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenTenPriceTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenTenPriceTypeProperty
    {
        get{
            return this._privateOpenTenPriceTypeProperty;
        }
    }
    public int OpenTenPriceType
    {
        get{
            return OpenTenPriceTypeProperty.GetValue();
        }
        set{
            OpenTenPriceTypeProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenOnePriceAmountProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenOnePriceAmountProperty
    {
        get{
            return this._privateOpenOnePriceAmountProperty;
        }
    }
    public int OpenOnePriceAmount
    {
        get{
            return OpenOnePriceAmountProperty.GetValue();
        }
        set{
            OpenOnePriceAmountProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateOpenTenPriceIconProperty = new EZData.Property<string>();
    public EZData.Property<string> OpenTenPriceIconProperty
    {
        get{
            return this._privateOpenTenPriceIconProperty;
        }
    }
    public string OpenTenPriceIcon
    {
        get{
            return OpenTenPriceIconProperty.GetValue();
        }
        set{
            OpenTenPriceIconProperty.SetValue(value);
        }
    }


    EZData.Property<int> _privateOpenTenPriceAmountProperty = new EZData.Property<int>();
    public EZData.Property<int> OpenTenPriceAmountProperty
    {
        get{
            return this._privateOpenTenPriceAmountProperty;
        }
    }
    public int OpenTenPriceAmount
    {
        get{
            return OpenTenPriceAmountProperty.GetValue();
        }
        set{
            OpenTenPriceAmountProperty.SetValue(value);
        }
    }


    /// <summary>
    /// OneRewards and TenRewards hold LuckyRewardItem entries and keep the same Collection objects
    /// for the life of the context.
    /// </summary>
    EZData.Collection<LuckyRewardItem> _privateOneRewards = new EZData.Collection<LuckyRewardItem>(false);
    public EZData.Collection<LuckyRewardItem> OneRewards
    {
        get{
            return this._privateOneRewards;
        }
    }


    EZData.Collection<LuckyRewardItem> _privateTenRewards = new EZData.Collection<LuckyRewardItem>(false);
    public EZData.Collection<LuckyRewardItem> TenRewards
    {
        get{
            return this._privateTenRewards;
        }
    }

    EZData.Property<bool> _privateIsFreeProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsFreeProperty
    {
        get{
            return this._privateIsFreeProperty;
        }
    }
    /// <summary>
    /// A bound flag set from outside this class. Updating LastFreeOpenTime or DisFreeTime above
    /// does not change IsFree by itself.
    /// </summary>
    public bool IsFree
    {
        get{
            return IsFreeProperty.GetValue();
        }
        set{
            IsFreeProperty.SetValue(value);
        }
    }

    EZData.Property<bool> _privateIsShowGUIProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowGUIProperty
    {
        get{
            return this._privateIsShowGUIProperty;
        }
    }
    public bool IsShowGUI
    {
        get{
            return IsShowGUIProperty.GetValue();
        }
        set{
            IsShowGUIProperty.SetValue(value);
        }
    }

    //  按钮事件方法生成在下面
    public void OnClickPreview()
    {
        // Passes this entry so the page acts on the one that was pressed; OnClickOpenDetail,
        // OnClickOpenOne and OnClickOpenTen do the same.
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky.OnClickPreview(this);
    }
    public void OnClickOpenDetail()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky.OnClickOpenDetail(this);
    }
    public void OnClickOpenOne()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky.OnClickOpenOne(this);
    }
    public void OnClickConfirm()
    {
        // The only handler here that passes nothing, so the page's OnClickConfirm cannot tell from
        // this call which entry was pressed.
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky.OnClickConfirm();
    }
    public void OnClickOpenTen()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageLucky.OnClickOpenTen(this);
    }

}

/// <summary>
/// Adds three effect names to BaseItemContext, each a string held in its own Property and bound
/// like the other values.
/// </summary>
public class LuckyRewardItem : BaseItemContext , IHeroSetSkin
{
    EZData.Property<string> _privateOrangleEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> OrangleEffectProperty
    {
        get{
            return this._privateOrangleEffectProperty;
        }
    }
    public string OrangleEffect
    {
        get{
            return OrangleEffectProperty.GetValue();
        }
        set{
            OrangleEffectProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privatePinkEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> PinkEffectProperty
    {
        get{
            return this._privatePinkEffectProperty;
        }
    }
    public string PinkEffect
    {
        get{
            return PinkEffectProperty.GetValue();
        }
        set{
            PinkEffectProperty.SetValue(value);
        }
    }


    EZData.Property<string> _privateHeroEffectProperty = new EZData.Property<string>();
    public EZData.Property<string> HeroEffectProperty
    {
        get{
            return this._privateHeroEffectProperty;
        }
    }
    public string HeroEffect
    {
        get{
            return HeroEffectProperty.GetValue();
        }
        set{
            HeroEffectProperty.SetValue(value);
        }
    }
}
