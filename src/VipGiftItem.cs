/*
 * Bindable VIP gift row holding the purchase state, price, VIP level, texts and reward items for
 * one level's package, plus the buy action. PageVipGift builds these rows and copies them into its
 * bound list through Copy. A click on a row's buy button checks the VIP level and diamonds before
 * sending the purchase request.
 */
using System.Collections.Generic;

public class VipGiftItem : BaseUnitContext
{
    /// <summary>
    /// 0:已经购买 1：未购买未达到等级要求 2：未购买且满足等级要求
    /// </summary>
    private readonly EZData.Property<int> _privateHasBuyVipPackageProperty = new EZData.Property<int>();
    public EZData.Property<int> HasBuyVipPackageProperty
    {
        get { return this._privateHasBuyVipPackageProperty; }
    }
    /// <summary>
    /// PageVipGift sorts rows by this value in descending order, so state 2 rows come first and
    /// bought rows come last.
    /// </summary>
    public int HasBuyVipPackage
    {
        get { return this.HasBuyVipPackageProperty.GetValue(); }
        set { this.HasBuyVipPackageProperty.SetValue(value); }
    }

    /// <summary>
    /// Reward items parsed from the level's package config; pressing an item shows its tip.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateRewardItems = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> RewardItems
    {
        get { return this._privateRewardItems; }
    }

    private readonly EZData.Property<int> _privatePackagePriceProperty = new EZData.Property<int>();
    public EZData.Property<int> PackagePriceProperty
    {
        get { return this._privatePackagePriceProperty; }
    }
    public int PackagePrice
    {
        get { return this.PackagePriceProperty.GetValue(); }
        set { this.PackagePriceProperty.SetValue(value); }
    }

    private readonly EZData.Property<int> _privatePowerCurrentVipProperty = new EZData.Property<int>();
    public EZData.Property<int> PowerCurrentVipProperty
    {
        get { return this._privatePowerCurrentVipProperty; }
    }
    /// <summary>
    /// VIP level whose package this row sells, from 1 up to VipMgr's maximum; it is also sent as
    /// vipLv when buying.
    /// </summary>
    public int PowerCurrentVip
    {
        get { return this.PowerCurrentVipProperty.GetValue(); }
        set { this.PowerCurrentVipProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePowerDescriptProperty = new EZData.Property<string>();
    public EZData.Property<string> PowerDescriptProperty
    {
        get { return this._privatePowerDescriptProperty; }
    }
    public string PowerDescript
    {
        get { return this.PowerDescriptProperty.GetValue(); }
        set { this.PowerDescriptProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePowerSpriteProperty = new EZData.Property<string>();
    public EZData.Property<string> PowerSpriteProperty
    {
        get { return this._privatePowerSpriteProperty; }
    }
    public string PowerSprite
    {
        get { return this.PowerSpriteProperty.GetValue(); }
        set { this.PowerSpriteProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateVipCanBuyProperty = new EZData.Property<string>();
    public EZData.Property<string> VipCanBuyProperty
    {
        get { return this._privateVipCanBuyProperty; }
    }
    public string VipCanBuy
    {
        get { return this.VipCanBuyProperty.GetValue(); }
        set { this.VipCanBuyProperty.SetValue(value); }
    }

    /// <summary>
    /// Copies the base first, then the row values. RewardItems is filled through
    /// Tools.CopyContextList into this row's own collection, whose reference is read-only.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        base.Copy(source);
        VipGiftItem vip = (VipGiftItem)source;
        HasBuyVipPackage = vip.HasBuyVipPackage;
        PackagePrice = vip.PackagePrice;
        PowerCurrentVip = vip.PowerCurrentVip;
        PowerDescript = vip.PowerDescript;
        PowerSprite = vip.PowerSprite;
        VipCanBuy = vip.VipCanBuy;
        IsShow = vip.IsShow;
        Tools.CopyContextList(vip.RewardItems, this.RewardItems);
    }

    /// <summary>
    /// Checks run in order: VIP level first, then diamonds. E.g. a VIP5 package with a player at
    /// VIP3 only shows a tip. At VIP5 with a price of 300 and 200 diamonds, the cost limit prompt
    /// opens with 300. Otherwise request 8008 is sent with vipLv, and the list is rebuilt when an
    /// OnBuyVipPackage message arrives.
    /// </summary>
    public void OnClickBuyPackage()
    {
        int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
        if (PowerCurrentVip > vipLevel)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先提升VIP等级"));
            return;
        }

        int dia = DataSingleton<UserMgr>.instance.GetDiam();
        if (PackagePrice > dia)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, PackagePrice);
            return;
        }

        //直接购买，没弹窗
        Dictionary<string, object> dicParam = new Dictionary<string, object>();
        Debuger.Log("PowerCurrentVip : " + PowerCurrentVip);
        dicParam.Add("vipLv", PowerCurrentVip);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8008", dicParam);
    }
}
