/*
 * Holds one auction listing for the auction page: plain fields for ids, timing and the starting
 * price, and bindable values for prices, description, icon, countdown and a tip flag. Copy
 * refreshes an existing listing from another one. The click handlers either hand this listing to
 * the auction page held by MainPageMgr (a direct purchase after a confirm dialog, or a bid at
 * once) or open an info page. That info page is a hero info page for hero ids, and otherwise a
 * store item page filled with owned counts, stone progress or equipment attributes depending on
 * the id type.
 */
using EZData;
using System.Collections.Generic;

public class AuctionItemContext : BaseItemContext
{
	public int Index;

	/// <summary>
	/// OnClickInfo fills owned counts, stone progress or equipment attributes only when id is
	/// something other than "0"; with "0" the info page keeps its default count of "0".
	/// </summary>
	public string id = string.Empty;

	public string type = string.Empty;

	public string gid = string.Empty;

	public string callUid = string.Empty;

	public int remainTime;

	public int upsetPrice;

	/// <summary>
	/// Each display value sits in a readonly Property&lt;T&gt;; the plain accessors below read and
	/// write through GetValue/SetValue, and the ...Property getters hand out the wrapper itself.
	/// </summary>
	private readonly Property<string> _privateAucPriceProperty = new Property<string>();

	private readonly Property<string> _privateRightlyPriceProperty = new Property<string>();

	private readonly Property<string> _privateProductDescriptProperty = new Property<string>();

	private readonly Property<string> _privateProductIconProperty = new Property<string>();

	private readonly Property<string> _privateProductCountDownProperty = new Property<string>();

	private readonly Property<bool> _privateIsShowMyTipProperty = new Property<bool>();

	public Property<string> AucPriceProperty => _privateAucPriceProperty;

	public string AucPrice
	{
		get
		{
			return AucPriceProperty.GetValue();
		}
		set
		{
			AucPriceProperty.SetValue(value);
		}
	}

	public Property<string> RightlyPriceProperty => _privateRightlyPriceProperty;

	public string RightlyPrice
	{
		get
		{
			return RightlyPriceProperty.GetValue();
		}
		set
		{
			RightlyPriceProperty.SetValue(value);
		}
	}

	public Property<string> ProductDescriptProperty => _privateProductDescriptProperty;

	public string ProductDescript
	{
		get
		{
			return ProductDescriptProperty.GetValue();
		}
		set
		{
			ProductDescriptProperty.SetValue(value);
		}
	}

	public Property<string> ProductIconProperty => _privateProductIconProperty;

	public string ProductIcon
	{
		get
		{
			return ProductIconProperty.GetValue();
		}
		set
		{
			ProductIconProperty.SetValue(value);
		}
	}

	public Property<string> ProductCountDownProperty => _privateProductCountDownProperty;

	public string ProductCountDown
	{
		get
		{
			return ProductCountDownProperty.GetValue();
		}
		set
		{
			ProductCountDownProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowMyTipProperty => _privateIsShowMyTipProperty;

	public bool IsShowMyTip
	{
		get
		{
			return IsShowMyTipProperty.GetValue();
		}
		set
		{
			IsShowMyTipProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Only the fields assigned here, plus whatever base.Copy handles, are carried over; anything
	/// else keeps this instance's own value. The cast throws InvalidCastException if source is a
	/// different BaseUnitContext type.
	/// </summary>
	public override void Copy(BaseUnitContext source)
	{
		AuctionItemContext auctionItemContext = (AuctionItemContext)source;
		Index = auctionItemContext.Index;
		id = auctionItemContext.id;
		type = auctionItemContext.type;
		gid = auctionItemContext.gid;
		callUid = auctionItemContext.callUid;
		remainTime = auctionItemContext.remainTime;
		IsShowMyTip = auctionItemContext.IsShowMyTip;
		AucPrice = auctionItemContext.AucPrice;
		RightlyPrice = auctionItemContext.RightlyPrice;
		ProductCountDown = auctionItemContext.ProductCountDown;
		base.Copy(auctionItemContext);
	}

	public void RightlyBuyClick()
	{
		// Captured in a local so that the confirm callback forwards this very listing to the
		// auction page.
		AuctionItemContext successCtx = this;
		string title = DataSingleton<LocalizationMgr>.instance.GetValue("注意");
		// The price is concatenated in before the lookup, so the whole sentence, number included,
		// is the key passed to GetValue.
		string content = DataSingleton<LocalizationMgr>.instance.GetValue("是否花费" + RightlyPrice + "钻石直接购买？");
		string value = DataSingleton<LocalizationMgr>.instance.GetValue("确定");
		// The purchase is forwarded to the auction page only when the confirm callback runs.
		MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(title, content, delegate
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageAuction.RightlyBuyClick(successCtx);
		}, value, null);
	}

	public void AuctionBuyClick()
	{
		AuctionItemContext auctionItemCtx = this;
		// Unlike RightlyBuyClick, the bid goes to the auction page at once, with no confirmation
		// dialog here.
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.AuctionBuyClick(auctionItemCtx);
		Debuger.Log("拍卖价");
	}

	public void OnClickInfo()
	{
		// Hero ids open the hero info page directly, HeroSpecify ids are first rewritten to
		// another id for the lookup, and all other ids open the store item page.
		if (Tools.GetDataIdType(CID) == DataIdType.Hero)
		{
			// The heroId that RoleMgr holds for this CID is prefixed with "122" to form the id
			// passed to BringPageGetInfo.
			string hid = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.heroId + string.Empty);
			MonoSingleton<MainPageMgr>.instance.BringPageGetInfo(true, hid);
		}
		else if (Tools.GetDataIdType(CID) == DataIdType.HeroSpecify)
		{
			// Takes three characters from index 2 of CID. For CID "1204567" that is "045", giving
			// "100451". CID must have at least five characters or Substring throws.
			string text = $"10{CID.Substring(2, 3)}1";
			string hid2 = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(text, RoleKey.heroId + string.Empty);
			MonoSingleton<MainPageMgr>.instance.BringPageGetInfo(true, hid2);
		}
		else
		{
			// Defaults are an owned count of "0", the count shown and no progress bar; the
			// branches below change them only when id is not "0".
			StoreItemCtx storeItemCtx = new StoreItemCtx();
			storeItemCtx.IsShow = true;
			storeItemCtx.CID = CID;
			// Equipment is detected with the false argument, the same form the type tests below
			// use, except the stone test.
			storeItemCtx.IsEquipOrProp = (Tools.GetDataIdType(CID, false) == DataIdType.Equip);
			storeItemCtx.NowHave = "0";
			storeItemCtx.ShowHave = true;
			storeItemCtx.HaveProgress = false;
			storeItemCtx.Amount = Amount;
			if (id != "0")
			{
				if (Tools.GetDataIdType(CID) == DataIdType.Stone)
				{
					// The stone id "122999" shows an owned count like a prop does; every other
					// stone shows a progress bar built from a temporary BaseStoneContext.
					if (CID == "122999")
					{
						storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(CID) + string.Empty;
					}
					else
					{
						storeItemCtx.HaveProgress = true;
						BaseStoneContext baseStoneContext = new BaseStoneContext();
						baseStoneContext.CID = CID;
						storeItemCtx.StoneTex = baseStoneContext.HeroData.StoneTex;
						storeItemCtx.StoneProgressVal = baseStoneContext.HeroData.StoneProgressVal;
					}
				}
				else if (Tools.GetDataIdType(CID, false) == DataIdType.Prop)
				{
					storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(CID) + string.Empty;
				}
				else if (Tools.GetDataIdType(CID, false) == DataIdType.Equip)
				{
					Dictionary<string, string> valuesById = DataSingleton<EquipMgr>.instance.GetValuesById(CID);
					// Fills the page's AttrValues and RateAttriCollection in place from the
					// equipment's configured values.
					DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(CID, valuesById, storeItemCtx.AttrValues, storeItemCtx.RateAttriCollection);
				}
				else if (Tools.GetDataIdType(CID, false) == DataIdType.Money)
				{
					// ResourcesMgr names the user field that holds this currency, and UserMgr then
					// supplies the player's value of that field.
					storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(CID, ResourcesKey.userField + string.Empty));
				}
				else if (Tools.GetDataIdType(CID, false) == DataIdType.HeroSkin)
				{
					// Skins hide the owned count entirely.
					storeItemCtx.ShowHave = false;
				}
			}
			// Every non-hero id ends here, with the store type fixed to Mystical.
			MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(true, storeItemCtx, StoreType.Mystical, false, false);
		}
	}
}
