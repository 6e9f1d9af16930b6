/*
 * Shows the detail popup for one store item and sends its purchase to the server. Awake registers
 * this page with MainPageMgr and points all six purchase-result messages at BuyStoreItem, plus a
 * VIP-mall message that just closes the page. Buy either passes BuyInner to the cost-limit check,
 * which then picks a request code by curType, or, for the points store, sends its request
 * directly. A result applies the returned user properties, refreshes the matching store page and
 * marks the shared item context as bought before closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageStoreItemInfo : TweenPage
{
	private PageStoreItemInfoContext context;
	
	// hold path from PageStore
	public StoreItemCtx StoreItemContext;
	
	public NguiItemDataContext itemDC;
	
	/// <summary>
	/// Chooses the request code in BuyInner. It is not consulted when isIntegral is true.
	/// </summary>
	public StoreType curType;
	
	/// <summary>
	/// Marks the points store. With it set, Buy skips the cost check, a result broadcasts the new
	/// points total, and the integral store page is refreshed instead of the normal store page.
	/// </summary>
	public bool isIntegral;
	
	public bool showBuy;
	
	protected override void Awake() 
	{
		base.Awake();
		
		MonoSingleton<MainPageMgr>.instance.Context.pageStoreItemInfo = this;
		
		context = MonoSingleton<MainPageMgr>.instance.Context.pageStoreItemInfoCtx;
		
		// Every purchase message shares one handler, and the same names are removed in OnDestroy.
		// A new message name has to be added in both places.
		Messenger<object>.AddListener("BuyStoreItem", BuyStoreItem);
		Messenger<object>.AddListener("BuyHunterStoreItem", BuyStoreItem);
		Messenger<object>.AddListener("BuyPVPStoreItem", BuyStoreItem);
		Messenger<object>.AddListener("BuySocietyStoreItem", BuyStoreItem);
		
		Messenger<object>.AddListener("BuyGodPvpStoreItem", BuyStoreItem);
		Messenger<object>.AddListener("BuyIntegralStoreData", BuyStoreItem);
		
		// The two string arguments are ignored. Any VIP-mall id update simply closes this popup.
		Messenger<string, string>.AddListener("UpdateVipMallID", UpdateVipMallID);
	}
	
	void OnDestroy()
	{
		Messenger<object>.RemoveListener("BuyStoreItem", BuyStoreItem);
		Messenger<object>.RemoveListener("BuyHunterStoreItem", BuyStoreItem);
		Messenger<object>.RemoveListener("BuyPVPStoreItem", BuyStoreItem);
		Messenger<object>.RemoveListener("BuySocietyStoreItem", BuyStoreItem);
		
		Messenger<object>.RemoveListener("BuyGodPvpStoreItem", BuyStoreItem);
		Messenger<object>.RemoveListener("BuyIntegralStoreData", BuyStoreItem);
		
		Messenger<string, string>.RemoveListener("UpdateVipMallID", UpdateVipMallID);
	}
	
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		
		// showBuy is written into both contexts so that the page context and the item context
		// bound to itemDC agree.
		context.IsEquipOrProp = StoreItemContext.IsEquipOrProp;
		context.ShowBuy = showBuy;
		StoreItemContext.ShowBuy = showBuy;
		
		itemDC.SetContext(StoreItemContext);
	}
	
	private void UpdateVipMallID(string aa, string bb)
	{
		OnClickClose();
	}
	
	
	private void BuyStoreItem(object datas)
	{
		// Only entries keyed "data" are handled. Each one is cast to a property dictionary, merged
		// into UserMgr, and then triggers one success pass.
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		foreach(KeyValuePair<string, object> kvp in dict)
		{
			if(kvp.Key == "data")
			{	
				Dictionary<string, object> propertys = (Dictionary<string, object>)kvp.Value;
				DataSingleton<UserMgr>.instance.UpdateUserProperty(propertys);
				if(!isIntegral)
				{
					Messenger.Broadcast("ShowDiffStoreData");
				}
				else
				{
					// The points store requires a "points" entry in the returned properties. Its
					// value is sent on as text for the points display.
					Messenger<string>.Broadcast("UpdateStoreIntegralNum", propertys["points"].ToString());
				}
				BuySuccess();
			}
		}
	}
	
	public void Buy()
	{
		if(!isIntegral)
		{
			// PriceType is cast directly to the cost-limit enum, so the two enums must keep
			// matching numeric values. BuyInner is handed over as the callback rather than called
			// here.
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit((CommonPageMgr.CostLimitType)StoreItemContext.PriceType, StoreItemContext.price, BuyInner, string.Empty);
		}
		else
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("item", StoreItemContext.id);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8908", data, true);
		}
	}
	
	private void BuyInner()
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("item", StoreItemContext.id);
        // The common payload carries only the item id. It is used by every store type except
        // VIPMall, which builds its own payload.
        switch (curType)
        {
            case StoreType.Mystical:
                MonoSingleton<HttpRequestControl>.instance.SendRequest("3002", data, true);
                break;
            case StoreType.Hunter:
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7024", data, true);
                break;
            case StoreType.PVP:
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2042", data, true);
                break;
            case StoreType.Society:
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7217", data, true);
                break;
            case StoreType.VIPMall:
                {
                    // The diamond check is done locally. PriceTex and the stored diam value must
                    // both parse as integers. For example, a price of 300 against 250 diamonds
                    // opens the recharge prompt, while a price of 250 sends request 8913.
                    int price = int.Parse(StoreItemContext.PriceTex);
                    int diam = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
                    if (price <= diam)
                    {
                        Dictionary<string, object> data1 = new Dictionary<string, object>();
                        data1.Add("isGet", 1);
                        data1.Add("id", StoreItemContext.id);
                        // The day comes from the seven-day page context in MainPageMgr, which must
                        // exist when a VIP-mall item is bought.
                        data1.Add("day", MonoSingleton<MainPageMgr>.instance.Context.pageSevenGoodManners.DayID);
                        MonoSingleton<HttpRequestControl>.instance.SendRequest("8913", data1, true);
                    }
                    else
                    {
                        MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo("提示", "你的的钻石不足，是否要充值？", OnClickRecharge, "确定", null, "取消");
                    }
                }
                break;
            case StoreType.GodPvp:
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2063", data, true);
                break;

        }
    }

    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
	
	private void BuySuccess()
	{
		MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买成功！"));
		
		if(!isIntegral)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageStore.UpdatePrice();
		}
		else
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageIntegralStore.UpdatePrice();
		}
		
		// These values are written onto the shared item context that itemDC was bound to. As a
		// result, anything bound to it sees an amount of "0" and the bought state after this page
		// closes.
		StoreItemContext.Amount = "0";
		StoreItemContext.StoreItemState = (int)StoreItemState.bought;
		
		OnClickClose();
	}
	
	public void OnClickClose()
	{
		// Closes through MainPageMgr's store-item page toggle, passing false and a null context.
		MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(false, null, StoreType.Mystical, false, true);
	}
}
