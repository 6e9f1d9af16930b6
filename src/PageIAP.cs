/*
 * Drives the in-app purchase page: it lists purchasable items from IAPMgr, pages through offers of
 * type "4", shows VIP progress, and lets the player browse and buy VIP packages. OnPreBringIn is
 * the main refresh path: it requests the iOS product list, fills the item list with InitIAPItem,
 * builds the offer list with BindEquipData and updates the VIP bar with RefreshProgress. Page
 * state lives in a PageIAPContext taken from MainPageMgr, while the offer list PData and
 * CurrentEquipIndex stay on this component. Messenger events for purchases, VIP package buys and
 * daily reward updates re-run parts of this path.
 */
using System;
using System.Collections.Generic;
using EZData;
using LitJson;
using UnityEngine;

public class PageIAP : TweenPage
{
	/// <summary>
	/// Set to PData[CurrentEquipIndex] whenever an offer is bound, and left unchanged when PData
	/// turns out empty.
	/// </summary>
	[HideInInspector]
	public PurchaseEquipData CurrentPData;

	[HideInInspector]
	public int CurrentEquipIndex;

	[HideInInspector]
	public List<PurchaseEquipData> PData = new List<PurchaseEquipData>();

	public UIScrollView vipTipScroll;

	public PageIAPContext Context;

	/// <summary>
	/// When 1, OnPreBringIn switches to the VIP tab and shows the player's own VIP level; any other
	/// value leaves TabState at 0.
	/// </summary>
	public int tabState;



	[HideInInspector]
	protected override void Awake()
	{
		// Uses the shared context from MainPageMgr and registers this page there; the three
		// listeners added here are removed in OnDestroy, so a destroyed page gets no further
		// broadcasts.
		base.Awake();
		Context = MonoSingleton<MainPageMgr>.instance.Context.pageIAPCtx;
		MonoSingleton<MainPageMgr>.instance.Context.pageIAP = this;
		Messenger.AddListener("OnBuyIAP", OnBuyIAP);
		Messenger.AddListener("OnBuyVipPackage", OnBuyVipPackage);
		Messenger.AddListener("UpdatedailyReward", UpdatedailyReward);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("OnBuyIAP", OnBuyIAP);
		Messenger.RemoveListener("OnBuyVipPackage", OnBuyVipPackage);
		Messenger.RemoveListener("UpdatedailyReward", UpdatedailyReward);
	}

	private void UpdatedailyReward()
	{
		// BindEquipData resets the index to 0 itself when offers exist; setting it here also
		// covers a list that has become empty.
		CurrentEquipIndex = 0;
		BindEquipData();
		RefreshProgress();
	}

	public void OnClickTopLeft()
	{
		// Moves to the previous offer only when one exists and the offer panel is visible;
		// otherwise it just hides the left arrow. Example with three offers at index 1: the index
		// becomes 0 and the left arrow hides.
		if (CurrentEquipIndex >= 1 && Context.ShowPurchaseEquip)
		{
			CurrentPData = PData[CurrentEquipIndex - 1];
			CurrentEquipIndex--;
			BindPurchaseEquipData();
			if (CurrentEquipIndex >= 1)
			{
				Context.ShowTopLeft = true;
			}
			else
			{
				Context.ShowTopLeft = false;
			}
			if (CurrentEquipIndex < PData.Count)
			{
				Context.ShowTopRight = true;
			}
			else
			{
				Context.ShowTopRight = false;
			}
		}
		else
		{
			Context.ShowTopLeft = false;
		}
	}

	public void OnClickTopRight()
	{
		// Mirror of OnClickTopLeft. Example with three offers at index 1: the index becomes 2, the
		// test 2 < 2 fails so the right arrow hides, and the left arrow shows.
		if (CurrentEquipIndex + 1 < PData.Count && Context.ShowPurchaseEquip)
		{
			CurrentPData = PData[CurrentEquipIndex + 1];
			CurrentEquipIndex++;
			BindPurchaseEquipData();
			if (CurrentEquipIndex < PData.Count - 1)
			{
				Context.ShowTopRight = true;
			}
			else
			{
				Context.ShowTopRight = false;
			}
			if (CurrentEquipIndex >= 1)
			{
				Context.ShowTopLeft = true;
			}
			else
			{
				Context.ShowTopLeft = false;
			}
		}
		else
		{
			Context.ShowTopRight = false;
		}
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		// TabState is reset to 0 on every opening and switched to 1 only when the tabState field
		// asks for it.
		DataSingleton<IAPMgr>.instance.RequestIOSProductList();
		Context.TabState = 0;
		InitIAPItem();
		if (tabState == 1)
		{
			Context.TabState = 1;
			MonoSingleton<MainPageMgr>.instance.Context.pageIAP.ShowVipPower(DataSingleton<VipMgr>.instance.VipLevel());
		}
		BindEquipData();
		RefreshProgress();
	}

	private void Update()
	{
		// Recomputes the activity time text every frame while an offer is shown; TimeD holds two
		// '&'-separated numbers that are passed to Tools.GetIapTime.
		if (Context.ShowPurchaseEquip && CurrentPData != null)
		{
			string timeD = CurrentPData.TimeD;
			Context.ActivityTime = Tools.GetIapTime(double.Parse(timeD.Split('&')[0]), double.Parse(timeD.Split('&')[1]));
		}
	}

	private bool NobuyEquip(string ids)
	{
		// Returns false when any purchase record in UserIAPMgr has a cid equal to ids, and true
		// otherwise, including when there are no records; the loop scans every record rather than
		// stopping at the first match.
		bool result = true;
		foreach (KeyValuePair<string, Dictionary<string, string>> item in DataSingleton<UserIAPMgr>.instance.IdDataDic)
		{
			if (item.Value[UserIAPKey.cid.ToString()] == ids)
			{
				result = false;
			}
		}
		return result;
	}

	private void BindEquipData()
	{
		// PData is rebuilt from scratch on each call. An entry qualifies only if its type is "4",
		// Tools.GetIapTime gives non-empty text for its days pair, and NobuyEquip finds no
		// purchase of its id.
		PData.Clear();
		foreach (KeyValuePair<string, Dictionary<string, string>> item in DataSingleton<IAPMgr>.instance.IdDataDic)
		{
			if (item.Value[IAPKey.type.ToString()] != "4")
			{
				continue;
			}
			string value = item.Value[IAPKey.days.ToString()];
			if (!string.IsNullOrEmpty(Tools.GetIapTime(double.Parse(value.Split('&')[0]), double.Parse(value.Split('&')[1]))) && NobuyEquip(item.Value[IAPKey.id.ToString()]))
			{
				PurchaseEquipData purchaseEquipData = new PurchaseEquipData();
				purchaseEquipData.RMBId = item.Value[IAPKey.id.ToString()];
				purchaseEquipData.RMB = item.Value[IAPKey.price.ToString()];
				// Discount is descript divided by price, rounded to two decimals, times 100, with
				// a '%' suffix. Example: descript 30 and price 60 give 0.50 and the text "50%".
				purchaseEquipData.Discount = float.Parse((float.Parse(item.Value[IAPKey.descript.ToString()]) / (float)float.Parse(item.Value[IAPKey.price.ToString()])).ToString("0.00")) * 100f + "%";
				purchaseEquipData.RewardData = item.Value[IAPKey.dailyReward.ToString()];
				purchaseEquipData.TimeD = value;
				PData.Add(purchaseEquipData);
			}
		}
		// With at least one offer, the first is selected, the left arrow is hidden and the right
		// arrow shows only when a second offer exists; with none, the offer panel hides.
		if (PData.Count >= 1)
		{
			CurrentEquipIndex = 0;
			Context.ShowPurchaseEquip = true;
			Context.ShowTopLeft = false;
			if (PData.Count >= 2)
			{
				Context.ShowTopRight = true;
			}
			else
			{
				Context.ShowTopRight = false;
			}
			CurrentPData = PData[0];
			BindPurchaseEquipData();
		}
		else
		{
			Context.ShowPurchaseEquip = false;
		}
	}

	private void BindPurchaseEquipData()
	{
		string bannerName = string.Empty;
		// Only RMBId values "10" to "14" choose a banner name; the texture is loaded from
		// "Textures/" plus that name.
		switch (CurrentPData.RMBId)
		{
		case "10":
			bannerName = "plane_cx05";
			break;
		case "11":
			bannerName = "plane_cx01";
			break;
		case "12":
			bannerName = "plane_cx04";
			break;
		case "13":
			bannerName = "plane_cx03";
			break;
		case "14":
			bannerName = "plane_cx02";
			break;
		}
		Context.BannerBg = (MonoSingleton<ResourceManager>.instance.Load("Textures/" + bannerName, typeof(Texture2D), false, true) as Texture2D);
		string timeD = CurrentPData.TimeD;
		Context.ActivityTime = Tools.GetIapTime(double.Parse(timeD.Split('&')[0]), double.Parse(timeD.Split('&')[1]));
		string rewardData = CurrentPData.RewardData;
		Context.RMB = CurrentPData.RMB;
		Context.RMBLable = Context.RMB + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
		Context.Discount = CurrentPData.Discount;
		// RewardData is ';'-separated "cid&amount" pairs, and empty segments such as a trailing
		// ';' are skipped. Entries from an earlier offer are cleared first.
		Context.RewardList.Clear();
		for (int i = 0; i < rewardData.Split(';').Length; i++)
		{
			string reward = rewardData.Split(';')[i];
			if (string.IsNullOrEmpty(reward))
			{
				continue;
			}
			BaseItemContext baseItemContext = null;
			// Reward contexts already in the list are reused by index, and new ones are added only
			// when the list is shorter.
			if (Context.RewardList.Count > i)
			{
				baseItemContext = Context.RewardList.GetItem(i);
			}
			else
			{
				baseItemContext = new BaseItemContext();
				Context.RewardList.Add(baseItemContext);
			}
			baseItemContext.CID = reward.Split('&')[0];
			baseItemContext.Amount = reward.Split('&')[1];
			baseItemContext.press = OnPressItem;
			baseItemContext.pressUp = OnPressUpItem;
		}
		// One banner marker is rebuilt per offer; CurrentState is false for the offer at
		// CurrentEquipIndex and true for all others.
		Context.Banners.Clear();
		for (int j = 0; j < PData.Count; j++)
		{
			PurchaseEquipBannerInfor purchaseEquipBannerInfor = new PurchaseEquipBannerInfor();
			if (j == CurrentEquipIndex)
			{
				purchaseEquipBannerInfor.CurrentState = false;
			}
			else
			{
				purchaseEquipBannerInfor.CurrentState = true;
			}
			Context.Banners.Add(purchaseEquipBannerInfor);
		}
	}

	private void OnPressItem(BaseItemContext bic)
	{
		// The tip is keyed by the pressed item's CID; OnPressUpItem hides it again.
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(isIn: true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
	}

	private void OnPressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(isIn: false, string.Empty, PressDirection.Top, PressShowType.Custom);
	}

	private void RefreshProgress()
	{
		// VipMgr turns the total recharge into current and maximum progress values; ExpBar is
		// their ratio, so 40 of 100 gives 0.4.
		int recharge = DataSingleton<UserMgr>.instance.GetRecharge();
		DataSingleton<VipMgr>.instance.GetVipProgressValues(recharge, out int currentValues, out int maxValues);
		Context.ExpStr = currentValues + "/" + maxValues;
		Context.ExpBar = currentValues * 1f / maxValues;
		int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
		Context.CurrentVIP = vipLevel.ToString();
		// NextVIP is capped at the maximum level, so at the top both labels show the same level.
		int nextVip = vipLevel + 1;
		if (nextVip > DataSingleton<VipMgr>.instance.GetMaxVip())
		{
			nextVip = vipLevel;
		}
		Context.NextVIP = nextVip.ToString();
		if (vipLevel == DataSingleton<VipMgr>.instance.GetMaxVip())
		{
			Context.VipDescript = DataSingleton<LocalizationMgr>.instance.GetValue("has_to_max_vip_level");
			return;
		}
		// The amount still needed is the missing progress plus one, divided by the
		// money_to_vipexp_ratio constant using integer division. Example: 40 of 100 with ratio 10
		// gives (100 - 40 + 1) / 10 = 6.
		int moneyNeeded = (maxValues - currentValues + 1) / int.Parse(DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("money_to_vipexp_ratio", ConstantKey.values));
		Context.VipDescript = DataSingleton<LocalizationMgr>.instance.GetValue("recharge_{0}_{0}_can_become", Tools.TargetColorText(Constant.blue3, moneyNeeded.ToString()), DataSingleton<LocalizationMgr>.instance.GetValue("money_type"));
		Debug.Log(Context.VipDescript);
	}

	private void InitIAPItem()
	{
		Dictionary<string, Dictionary<string, string>>.ValueCollection values = DataSingleton<IAPMgr>.instance.IdDataDic.Values;
		List<Dictionary<string, string>> iapList = new List<Dictionary<string, string>>();
		// IAPItem contexts are created only while the collection is empty, one per entry whose
		// type is not "4", "5" or "6"; later calls reuse them and overwrite their fields by index
		// in sorted order.
		if (Context.IAPItemCollection.Count == 0)
		{
			foreach (Dictionary<string, string> iapData in values)
			{
				if (iapData["type"] != "4" && iapData["type"] != "5" && iapData["type"] != "6")
				{
					IAPItem iapItem = new IAPItem();
					Context.IAPItemCollection.Add(iapItem);
				}
			}
		}
		foreach (Dictionary<string, string> iapData in values)
		{
			if (iapData["type"] != "4" && iapData["type"] != "5" && iapData["type"] != "6")
			{
				iapList.Add(iapData);
			}
		}
		iapList.Sort((Dictionary<string, string> item1, Dictionary<string, string> item2) => SortIAP(item1, item2));
		for (int i = 0; i < iapList.Count; i++)
		{
			IAPItem iapItem = Context.IAPItemCollection.GetItem(i);
			SetIAPItem(iapItem, iapList[i]);
		}
	}

	/// <summary>
	/// Inactive purchases sort before active ones, and ids ascend within each group. Example:
	/// active id 3 and inactive id 5 put 5 first; two inactive ids 2 and 7 keep 2 first.
	/// </summary>
	private int SortIAP(Dictionary<string, string> item1, Dictionary<string, string> item2)
	{
		int num = int.Parse(item1[IAPKey.id.ToString()]);
		int num2 = int.Parse(item2[IAPKey.id.ToString()]);
		_ = item1[IAPKey.type.ToString()];
		_ = item2[IAPKey.type.ToString()];
		bool num3 = DataSingleton<UserIAPMgr>.instance.IsIAPActive(num.ToString());
		bool flag = DataSingleton<UserIAPMgr>.instance.IsIAPActive(num2.ToString());
		if (!num3 && flag)
		{
			return -1;
		}
		if (num3 && !flag)
		{
			return 1;
		}
		if (num < num2)
		{
			return -1;
		}
		if (num > num2)
		{
			return 1;
		}
		return 0;
	}

	private void SetIAPItem(IAPItem item, Dictionary<string, string> iapData)
	{
		// A '|' in the description becomes a line break, and Descript01 is cleared so a reused
		// item drops text left from its previous entry.
		string text = (item.id = iapData[IAPKey.id.ToString()]);
		item.Icon = iapData[IAPKey.icon.ToString()];
		item.Name = iapData[IAPKey.name.ToString()];
		item.Descript = (iapData[IAPKey.descript.ToString()]).Replace("|", "\n");
		item.Descript01 = string.Empty;
		item.Price = DataSingleton<LocalizationMgr>.instance.GetValue("{0}" + DataSingleton<LocalizationMgr>.instance.GetValue("money_type"), iapData[IAPKey.price.ToString()]);
		string text2 = iapData[IAPKey.tagType.ToString()];
		int giftNum = int.Parse(iapData[IAPKey.firstGet.ToString()]);
		bool flag = DataSingleton<UserIAPMgr>.instance.IsFirstBuy(text);
		Debug.Log(text2);
		// tagType picks the layout: "0" or empty shows no tag, "1" shows remaining days while the
		// purchase is active and a tag otherwise, and "2" shows a tag and bonus text only before
		// the first purchase.
		if (text2 == "0" || string.IsNullOrEmpty(text2))
		{
			item.IsShowTag = false;
		}
		else if (text2 == "1")
		{
			string text3 = iapData[IAPKey.descript.ToString()];
			// A descript containing '&' is split in two: the part after it goes to Descript and
			// the part before it to Descript01.
			if (text3.Contains("&"))
			{
				item.Descript = text3.Split('&')[1].Replace("|", "\n");
				item.Descript01 = text3.Split('&')[0].Replace("|", "\n");
			}
			if (DataSingleton<UserIAPMgr>.instance.IsIAPActive(text))
			{
				item.IsShowTag = false;
				int num = DataSingleton<UserIAPMgr>.instance.RemainDay(text);
				Debug.Log("id:" + text + "\t" + num);
				// The day count is appended only when positive, and the early return keeps the tag
				// hidden for an active purchase.
				if (num > 0)
				{
					item.Descript += DataSingleton<LocalizationMgr>.instance.GetValue("\n(剩余{0}天)", num);
				}
				return;
			}
			item.IsShowTag = true;
			item.TagText = DataSingleton<LocalizationMgr>.instance.GetValue("推荐");
		}
		else if (text2 == "2")
		{
			if (flag)
			{
				item.IsShowTag = true;
				item.TagText = DataSingleton<LocalizationMgr>.instance.GetValue("推荐");
				// The bonus text replaces the description only when firstGet is positive; firstGet
				// is parsed for every item, so it must be numeric.
				if (giftNum > 0)
				{
					item.Descript = DataSingleton<LocalizationMgr>.instance.GetValue("另赠{0}钻石\n(限购1次)", giftNum);
				}
			}
			else
			{
				item.IsShowTag = false;
			}
		}
	}

	public void OnClickBuy(string iapId)
	{
		// Only type "2" items are checked for an active purchase and refused with a tip; every
		// other type goes straight to IAPFactory.Purchase.
		string item = DataSingleton<IAPMgr>.instance._GetValueByPropertyName(iapId, IAPKey.type.ToString());
		if (item == "2")
		{
			bool num = DataSingleton<UserIAPMgr>.instance.IsIAPActive(iapId);
			if (num)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经购买过了"));
				return;
			}
		}
		MonoSingleton<IAPFactory>.instance.Purchase(iapId);
	}

	private void OnBuyIAP()
	{
		// A completed purchase rebuilds the whole page, so tags, remaining days and offers reflect
		// the new state.
		OnPreBringIn();
	}

	public void OnClickPowerArrow(bool isLeft)
	{
		// Steps one level from the level on display; ShowVipPower clamps the result.
		if (isLeft)
		{
			ShowVipPower(Context.PowerCurrentVip - 1);
		}
		else
		{
			ShowVipPower(Context.PowerCurrentVip + 1);
		}
	}

	public void ShowVipPower(int vipLevel)
	{
		// Level 0 is shown as 1 and levels above GetMaxVip as the maximum; the left arrow hides at
		// 1 and the right arrow at the maximum. Example with a maximum of 10: a request for 11
		// shows 10 and hides the right arrow.
		if (vipLevel == 0)
		{
			vipLevel = 1;
		}
		if (vipLevel == 1)
		{
			Context.IsShowLeft = false;
		}
		else
		{
			Context.IsShowLeft = true;
		}
		int maxVip = DataSingleton<VipMgr>.instance.GetMaxVip();
		if (vipLevel > maxVip)
		{
			vipLevel = maxVip;
		}
		if (vipLevel == maxVip)
		{
			Context.IsShowRight = false;
		}
		else
		{
			Context.IsShowRight = true;
		}
		Context.PowerCurrentVip = vipLevel;
		Context.PackagePrice = int.Parse(DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.vipPackagePrice.ToString()));
		List<int> buyVipPackageState = DataSingleton<UserMgr>.instance.GetBuyVipPackageState();
		// HasBuyVipPackage is true when UserMgr lists this level among the packages already
		// bought.
		if (buyVipPackageState.Contains(vipLevel))
		{
			Context.HasBuyVipPackage = true;
		}
		else
		{
			Context.HasBuyVipPackage = false;
		}
		string text = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.vipPackagePrice.ToString());
		string vipPackage = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.vipPackage.ToString());
		string[] rewards = vipPackage.Split(';');
		// The description is the text between <vipN> and </vipN> in the helpVIP.txt config, with
		// '|' turned into line breaks.
		string minStr = Tools.GetMinStr("<vip" + vipLevel + ">", "</vip" + vipLevel + ">", MonoSingleton<FirstInitData>.instance.ConfigDatas["helpVIP.txt"].ToString());
		Context.PowerDescript = minStr.Replace('|', '\n').Trim();
		// Every reward slot is hidden first, so slots left from a level with more rewards stay
		// hidden; the loop below reuses or adds one slot per ';' entry, each of which must hold a
		// "cid&amount" pair.
		for (int i = 0; i < Context.RewardItems.Count; i++)
		{
			BaseItemContext item = Context.RewardItems.GetItem(i);
			item.IsShow = false;
		}
		for (int j = 0; j < rewards.Length; j++)
		{
			string reward = rewards[j];
			string cid = reward.Split('&')[0];
			string amount = reward.Split('&')[1];
			BaseItemContext baseItemContext = null;
			if (Context.RewardItems.Count <= j)
			{
				baseItemContext = new BaseItemContext();
				Context.RewardItems.Add(baseItemContext);
			}
			else
			{
				baseItemContext = Context.RewardItems.GetItem(j);
			}
			baseItemContext.CID = cid;
			baseItemContext.Amount = amount;
			baseItemContext.IsShow = true;
			baseItemContext.press = delegate(BaseItemContext innerBic)
			{
				MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(isIn: true, innerBic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
			};
		}
		// Returns the tip scroll view to its start after its content changes.
		vipTipScroll.ResetPosition();
	}

	public void OnClickBuyPackage(int vipLevel)
	{
		// Refuses levels above the player's VIP level, then compares Context.PackagePrice, set by
		// the last ShowVipPower call, with the diamond count; request "8008" is sent with the
		// level only when both checks pass.
		int num = DataSingleton<VipMgr>.instance.VipLevel();
		if (vipLevel > num)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先提升VIP等级"));
			return;
		}
		int packagePrice = Context.PackagePrice;
		int diam = DataSingleton<UserMgr>.instance.GetDiam();
		if (packagePrice > diam)
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, packagePrice);
			return;
		}
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("vipLv", vipLevel);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8008", dictionary);
	}

	public void OnBuyVipPackage()
	{
		// Re-showing the same level refreshes HasBuyVipPackage after a package purchase.
		ShowVipPower(Context.PowerCurrentVip);
	}

	public override void OnClickBack()
	{
		base.OnClickBack();
		MonoSingleton<MainPageMgr>.instance.BringPageIAP(isIn: false);
	}

	public override string GetPageName()
	{
		return base.GetPageName();
	}
}
