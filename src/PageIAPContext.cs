/*
 * Binding context for the in-app purchase page. It covers the VIP level and progress display, a
 * VIP powers view with arrow buttons, a purchase-equipment banner with discount, price and
 * activity time, and the lists of purchasable items, rewards and banners. Each value property
 * wraps its own EZData property object. The collections are readonly fields behind getter-only
 * properties, so callers change their contents rather than replace them. Apart from toggling
 * TabState, the click handlers do no work of their own: they pass the call to the IAP page reached
 * through the main page manager, and the banner handlers do so only while ShowPurchaseEquip is
 * true.
 */
using EZData;
using MiniJSON;
using UnityEngine;

public class PageIAPContext : Context
{
	/// <summary>
	/// OnClickVIP toggles this between 0 and 1, and 1 is the value under which it asks the page to
	/// show VIP powers.
	/// </summary>
	private readonly EZData.Property<int> _privateTabStateProperty = new EZData.Property<int>();

	/// <summary>
	/// All bound views share these instances, since they are created once with the field and never
	/// reassigned.
	/// </summary>
	private readonly EZData.Collection<IAPItem> _privateIAPItemCollection = new EZData.Collection<IAPItem>(false);

	private readonly EZData.Property<string> _privateCurrentVIPProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateNextVIPProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateNeedDiamondProperty = new EZData.Property<string>();

	private readonly EZData.Property<float> _privateExpBarProperty = new EZData.Property<float>();

	private readonly EZData.Property<string> _privateExpStrProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateVipDescriptProperty = new EZData.Property<string>();

	/// <summary>
	/// OnClickBuyPackage passes this int value on as is, so it must be set before that button is
	/// used.
	/// </summary>
	private readonly EZData.Property<int> _privatePowerCurrentVipProperty = new EZData.Property<int>();

	private readonly EZData.Property<bool> _privateHasBuyVipPackageProperty = new EZData.Property<bool>();

	private readonly EZData.Property<int> _privatePackagePriceProperty = new EZData.Property<int>();

	private readonly EZData.Property<bool> _privateIsShowLeftProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateIsShowRightProperty = new EZData.Property<bool>();

	/// <summary>
	/// Gate for the three banner click handlers below; while it is false they do nothing.
	/// </summary>
	private readonly EZData.Property<bool> _privateShowPurchaseEquipProperty = new EZData.Property<bool>();

	/// <summary>
	/// Holds a texture object rather than a name, so whoever sets it must already have loaded the
	/// texture.
	/// </summary>
	private readonly EZData.Property<Texture2D> _privateBannerBgProperty = new EZData.Property<Texture2D>();

	private readonly EZData.Property<bool> _privateShowTopLeftProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateShowTopRightProperty = new EZData.Property<bool>();

	private readonly EZData.Property<string> _privateDiscountProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateRMBProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateRMBLableProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();

	private readonly EZData.Collection<BaseItemContext> _privateRewardList = new EZData.Collection<BaseItemContext>(false);

	private readonly EZData.Collection<PurchaseEquipBannerInfor> _privateBanners = new EZData.Collection<PurchaseEquipBannerInfor>(false);

	private readonly EZData.Property<string> _privatePowerVipProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privatePowerDescriptProperty = new EZData.Property<string>();

	private readonly EZData.Collection<BaseItemContext> _privateRewardItems = new EZData.Collection<BaseItemContext>(false);

	public EZData.Property<int> TabStateProperty
	{
		get
		{
			return this._privateTabStateProperty;
		}
	}

	public int TabState
	{
		get
		{
			return this.TabStateProperty.GetValue();
		}
		set
		{
			this.TabStateProperty.SetValue(value);
		}
	}

	public EZData.Collection<IAPItem> IAPItemCollection
	{
		get
		{
			return this._privateIAPItemCollection;
		}
	}

	public EZData.Property<string> CurrentVIPProperty
	{
		get
		{
			return this._privateCurrentVIPProperty;
		}
	}

	public string CurrentVIP
	{
		get
		{
			return this.CurrentVIPProperty.GetValue();
		}
		set
		{
			this.CurrentVIPProperty.SetValue(value);
		}
	}

	public EZData.Property<string> NextVIPProperty
	{
		get
		{
			return this._privateNextVIPProperty;
		}
	}

	public string NextVIP
	{
		get
		{
			return this.NextVIPProperty.GetValue();
		}
		set
		{
			this.NextVIPProperty.SetValue(value);
		}
	}

	public EZData.Property<string> NeedDiamondProperty
	{
		get
		{
			return this._privateNeedDiamondProperty;
		}
	}

	public string NeedDiamond
	{
		get
		{
			return this.NeedDiamondProperty.GetValue();
		}
		set
		{
			this.NeedDiamondProperty.SetValue(value);
		}
	}

	public EZData.Property<float> ExpBarProperty
	{
		get
		{
			return this._privateExpBarProperty;
		}
	}

	public float ExpBar
	{
		get
		{
			return this.ExpBarProperty.GetValue();
		}
		set
		{
			this.ExpBarProperty.SetValue(value);
		}
	}

	public EZData.Property<string> ExpStrProperty
	{
		get
		{
			return this._privateExpStrProperty;
		}
	}

	public string ExpStr
	{
		get
		{
			return this.ExpStrProperty.GetValue();
		}
		set
		{
			this.ExpStrProperty.SetValue(value);
		}
	}

	public EZData.Property<string> VipDescriptProperty
	{
		get
		{
			return this._privateVipDescriptProperty;
		}
	}

	public string VipDescript
	{
		get
		{
			return this.VipDescriptProperty.GetValue();
		}
		set
		{
			this.VipDescriptProperty.SetValue(value);
		}
	}

	public EZData.Property<int> PowerCurrentVipProperty
	{
		get
		{
			return this._privatePowerCurrentVipProperty;
		}
	}

	public int PowerCurrentVip
	{
		get
		{
			return this.PowerCurrentVipProperty.GetValue();
		}
		set
		{
			this.PowerCurrentVipProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> HasBuyVipPackageProperty
	{
		get
		{
			return this._privateHasBuyVipPackageProperty;
		}
	}

	public bool HasBuyVipPackage
	{
		get
		{
			return this.HasBuyVipPackageProperty.GetValue();
		}
		set
		{
			this.HasBuyVipPackageProperty.SetValue(value);
		}
	}

	public EZData.Property<int> PackagePriceProperty
	{
		get
		{
			return this._privatePackagePriceProperty;
		}
	}

	public int PackagePrice
	{
		get
		{
			return this.PackagePriceProperty.GetValue();
		}
		set
		{
			this.PackagePriceProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> IsShowLeftProperty
	{
		get
		{
			return this._privateIsShowLeftProperty;
		}
	}

	public bool IsShowLeft
	{
		get
		{
			return this.IsShowLeftProperty.GetValue();
		}
		set
		{
			this.IsShowLeftProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> IsShowRightProperty
	{
		get
		{
			return this._privateIsShowRightProperty;
		}
	}

	public bool IsShowRight
	{
		get
		{
			return this.IsShowRightProperty.GetValue();
		}
		set
		{
			this.IsShowRightProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> ShowPurchaseEquipProperty
	{
		get
		{
			return this._privateShowPurchaseEquipProperty;
		}
	}

	public bool ShowPurchaseEquip
	{
		get
		{
			return this.ShowPurchaseEquipProperty.GetValue();
		}
		set
		{
			this.ShowPurchaseEquipProperty.SetValue(value);
		}
	}

	public EZData.Property<Texture2D> BannerBgProperty
	{
		get
		{
			return this._privateBannerBgProperty;
		}
	}

	public Texture2D BannerBg
	{
		get
		{
			return this.BannerBgProperty.GetValue();
		}
		set
		{
			this.BannerBgProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> ShowTopLeftProperty
	{
		get
		{
			return this._privateShowTopLeftProperty;
		}
	}

	public bool ShowTopLeft
	{
		get
		{
			return this.ShowTopLeftProperty.GetValue();
		}
		set
		{
			this.ShowTopLeftProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> ShowTopRightProperty
	{
		get
		{
			return this._privateShowTopRightProperty;
		}
	}

	public bool ShowTopRight
	{
		get
		{
			return this.ShowTopRightProperty.GetValue();
		}
		set
		{
			this.ShowTopRightProperty.SetValue(value);
		}
	}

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

	public EZData.Collection<BaseItemContext> RewardList
	{
		get
		{
			return this._privateRewardList;
		}
	}

	public EZData.Collection<PurchaseEquipBannerInfor> Banners
	{
		get
		{
			return this._privateBanners;
		}
	}

	public EZData.Property<string> PowerVipProperty
	{
		get
		{
			return this._privatePowerVipProperty;
		}
	}

	public string PowerVip
	{
		get
		{
			return this.PowerVipProperty.GetValue();
		}
		set
		{
			this.PowerVipProperty.SetValue(value);
		}
	}

	public EZData.Property<string> PowerDescriptProperty
	{
		get
		{
			return this._privatePowerDescriptProperty;
		}
	}

	public string PowerDescript
	{
		get
		{
			return this.PowerDescriptProperty.GetValue();
		}
		set
		{
			this.PowerDescriptProperty.SetValue(value);
		}
	}

	public EZData.Collection<BaseItemContext> RewardItems
	{
		get
		{
			return this._privateRewardItems;
		}
	}

	/// <summary>
	/// Buys the RMBId from the IAP page's CurrentPData through the same OnClickBuy path as single
	/// items. That data must therefore be set whenever ShowPurchaseEquip is true.
	/// </summary>
	public void OnClickPurchaseEquipment()
	{
		if (this.ShowPurchaseEquip)
		{
			string rMBId = MonoSingleton<MainPageMgr>.instance.Context.pageIAP.CurrentPData.RMBId;
			MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickBuy(rMBId);
		}
	}

	/// <summary>
	/// Like the purchase handler, banner arrow clicks are dropped while ShowPurchaseEquip is false.
	/// </summary>
	public void OnClickBannerLeft()
	{
		if (this.ShowPurchaseEquip)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickTopLeft();
		}
	}

	public void OnClickBannerRight()
	{
		if (this.ShowPurchaseEquip)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickTopRight();
		}
	}

	/// <summary>
	/// From 1 this switches back to 0 with no other call. From any other value it switches to 1 and
	/// asks the page to show powers for the player's current VIP level.
	/// </summary>
	public void OnClickVIP()
	{
		if (this.TabState == 1)
		{
			this.TabState = 0;
		}
		else
		{
			this.TabState = 1;
			MonoSingleton<MainPageMgr>.instance.Context.pageIAP.ShowVipPower(DataSingleton<VipMgr>.instance.VipLevel());
		}
	}

	/// <summary>
	/// Passes true for the left arrow and false for the right; the page decides what each direction
	/// does.
	/// </summary>
	public void OnClickLeft()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickPowerArrow(true);
	}

	public void OnClickRight()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickPowerArrow(false);
	}

	/// <summary>
	/// Buys the package for PowerCurrentVip rather than the player's own VIP level, so it follows
	/// whatever level was last set in that value.
	/// </summary>
	public void OnClickBuyPackage()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageIAP.OnClickBuyPackage(this.PowerCurrentVip);
	}
}
