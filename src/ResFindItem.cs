/*
 * One bound row of the resource-recovery list, filled by PageResFind.GetResFindData from server
 * counts and ResFindMgr configuration. Prices are kept as text: OnePriceTex is the price of one
 * purchase, and AllPriceTex is that price times RemainTimes. Both buttons follow one flow: a check
 * for an empty count, a confirmation dialog, a diamond cost check on the parsed price, and then
 * request 8921 with this row's CID and a batch flag of 0 for one purchase or 1 for all. Copy moves
 * every bound field here from another ResFindItem and then calls base.Copy.
 */
using EZData;
using System.Collections.Generic;

public class ResFindItem : BaseUnitContext
{
    private readonly EZData.Property<int> _privateRemainTimesProperty = new EZData.Property<int>();
    public EZData.Property<int> RemainTimesProperty
    {
        get { return this._privateRemainTimesProperty; }

    }

    /// <summary>
    /// Nothing in this class rebuilds RemainTimesStr or AllPriceTex when RemainTimes changes;
    /// PageResFind sets all three together.
    /// </summary>
    public int RemainTimes
    {
        get { return this.RemainTimesProperty.GetValue(); }

        set { this.RemainTimesProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateRemainTimesStrProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainTimesStrProperty
    {
        get { return this._privateRemainTimesStrProperty; }

    }

    public string RemainTimesStr
    {
        get { return this.RemainTimesStrProperty.GetValue(); }

        set { this.RemainTimesStrProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();

    public EZData.Property<string> IconProperty
    {
        get { return this._privateIconProperty; }

    }

    public string Icon
    {
        get { return this.IconProperty.GetValue(); }

        set { this.IconProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> TitleProperty
    {
        get { return this._privateTitleProperty; }

    }

    public string Title
    {
        get { return this.TitleProperty.GetValue(); }

        set { this.TitleProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateRewardAmountProperty = new EZData.Property<string>();

    public EZData.Property<string> RewardAmountProperty
    {
        get { return this._privateRewardAmountProperty; }

    }


    public string RewardAmount
    {
        get { return this.RewardAmountProperty.GetValue(); }

        set { this.RewardAmountProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privatePriceTypeIconProperty = new EZData.Property<string>();
    public EZData.Property<string> PriceTypeIconProperty
    {
        get { return this._privatePriceTypeIconProperty; }

    }



    public string PriceTypeIcon
    {
        get { return this.PriceTypeIconProperty.GetValue(); }

        set { this.PriceTypeIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateOnePriceTexProperty = new EZData.Property<string>();
    public EZData.Property<string> OnePriceTexProperty
    {
        get { return this._privateOnePriceTexProperty; }
    }


    /// <summary>
    /// Parsed with int.Parse when a purchase is confirmed, so it must hold a plain integer such as
    /// "5"; anything else throws inside the dialog callback.
    /// </summary>
    public string OnePriceTex
    {
        get { return this.OnePriceTexProperty.GetValue(); }

        set { this.OnePriceTexProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateAllPriceTexProperty = new EZData.Property<string>();
    public EZData.Property<string> AllPriceTexProperty
    {
        get { return this._privateAllPriceTexProperty; }

    }



    /// <summary>
    /// For an OnePriceTex of "5" and a RemainTimes of 3 this holds "15", the amount that
    /// OnClickAllFind checks and shows.
    /// </summary>
    public string AllPriceTex
    {
        get { return this.AllPriceTexProperty.GetValue(); }

        set { this.AllPriceTexProperty.SetValue(value); }

    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException if source is not a ResFindItem. A field added to
        // this class has to be copied here too, or copies keep stale values.
        var s = (ResFindItem)source;
        this.Icon = s.Icon;
        this.Title = s.Title;
        this.RewardAmount = s.RewardAmount;
        this.PriceTypeIcon = s.PriceTypeIcon;
        this.OnePriceTex = s.OnePriceTex;
        this.AllPriceTex = s.AllPriceTex;
        this.RemainTimes = s.RemainTimes;
        this.RemainTimesStr = s.RemainTimesStr;
        base.Copy(source);
    }

    public void OnClickOneFind()
    {
        // A zero count shows a tip and returns before any dialog or request.
        if (RemainTimes == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有可找回的资源了！"));
            return;
        }
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost("",
            DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石购回？")
            , () =>
            {
             // The request is built only inside the cost check's callback, and that callback is
             // only created when the dialog's confirm callback runs; the cancel button is given
             // null.
             MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(OnePriceTex), () =>
             {
                 var dic = new Dictionary<string, object>{
                    {"id", CID},
                    {"batch",0}
                };
                 // Batch 0 is what separates this request from OnClickAllFind, which sends batch 1
                 // for the same CID.
                 MonoSingleton<HttpRequestControl>.instance.SendRequest("8921", dic, true);
             }, string.Empty);
            },
            DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
            DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false,
             "2", OnePriceTex);
    }
    public void OnClickAllFind()
    {
        if (RemainTimes == 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有可找回的资源了！"));
            return;
        }
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost("",
         DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石购回？")
         , () =>
         {
             // Checks the whole remaining price, for example 15 for three purchases at 5, rather
             // than the price of one purchase.
             MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(AllPriceTex), () =>
             {
                 var dic = new Dictionary<string, object>{
                    {"id", CID},
                    {"batch",1}
                };
                 MonoSingleton<HttpRequestControl>.instance.SendRequest("8921", dic, true);
             }, string.Empty);
         },
         DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
         DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false,
               "2", AllPriceTex);
    }
}
