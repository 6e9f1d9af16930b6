/*
 * Runs the five-tab store page: it builds the tabs, sends a store's request when a tab is clicked,
 * and fills the shared PageStoreContext from replies that arrive as Messenger events. GetStoreData
 * rebuilds the item list and the currency values, then ShowDiffStoreData sets the header, refresh
 * cost and remaining refresh count for curType; GetRefreshTimes updates the refresh counters and
 * then does the same. While the Mystical store is shown, Update watches the server clock and sends
 * a refresh request when an hour point is crossed, using lastRefreshHourPoint and two send flags
 * to avoid repeats. The listeners added in Awake must match those removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PageStore : TweenPage
{
	public PageStoreContext pageStoreCtx;

	/// <summary>
	/// Local hour (0-23) of the last Mystical store data, set in Init and in GetStoreData; Update
	/// compares it with the current hour to detect a crossed refresh point.
	/// </summary>
	private int lastRefreshHourPoint;

	private int curRefreshHourPoint;

	public UIScrollView[] scrolViews;

	public UIGrid CenterGrid;

	/// <summary>
	/// Hours of the day at which the Mystical store refreshes, in ascending order; SetTopTimeTip
	/// relies on this order to pick the next one.
	/// </summary>
	private int[] refreshHourPoints = new int[]
	{
		9,
		12,
		18,
		21
	};

	/// <summary>
	/// Localization keys for the tab titles. This array and redPoints, requests and tabIcons are
	/// parallel and indexed by tab position 0-4, so each needs five entries because Init loops five
	/// times.
	/// </summary>
	private string[] titles = new string[]
	{
		"神秘商店",
		"黎明商店",
		"战队商店",
		"猎场商店",
		"王者商店"
	};

	/// <summary>
	/// Red point ID per tab; these are the same IDs GetStoreData checks for the matching store
	/// type.
	/// </summary>
	private int[] redPoints = new int[]
	{
		4,
		26,
		24,
		25,
		29
	};

	/// <summary>
	/// Request that OnClickTab sends for each tab; its reply comes back through the store data
	/// events.
	/// </summary>
	private string[] requests = new string[]
	{
		"3001",
		"2040",
		"7216",
		"7023",
		"2062"
	};

	/// <summary>
	/// Suffix appended to "teb_icon0", so "50" yields the sprite name "teb_icon050".
	/// </summary>
	private string[] tabIcons = new string[]
	{
		"50",
		"52",
		"53",
		"51",
		"54"
	};

	private StoreType mCurType;

	/// <summary>
	/// Server time from which Update checks whether a heartbeat time point has passed.
	/// </summary>
	private long lastRefreshTime;

	/// <summary>
	/// Set when Update sends the Mystical refresh request and cleared by GetStoreData when a reply
	/// has no "diam" field; while it is set, no further refresh request is sent.
	/// </summary>
	private bool sendRefreshPacket;

	/// <summary>
	/// Set when Update requests the refresh counts at hour 3 and cleared by the Mystical branch of
	/// GetRefreshTimes.
	/// </summary>
	private bool sendGetRefreshTimesPacket;

	/// <summary>
	/// Refreshes already used; ShowDiffStoreData subtracts it from totalRefreshTime for the
	/// remaining count and adds one to look up the next refresh's cost.
	/// </summary>
	private int refreshTime;

	private int totalRefreshTime;

	public StoreType curType
	{
		get
		{
			return this.mCurType;
		}
		set
		{
			this.mCurType = value;
		}
	}

	/// <summary>
	/// Listeners are registered before Init, so the page is subscribed before it registers itself
	/// with MainPageMgr.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.AddListener();
		this.Init();
	}

	private void AddListener()
	{
		// Many event names share the same two handlers; GetStoreData and GetRefreshTimes branch on
		// curType, so curType must already name the store whose reply arrives.
		Messenger<object>.AddListener("RefreshStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("GetStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("GetRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.AddListener("RefreshHunterStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("GetHunterStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("ResetHunterRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.AddListener("RefreshPVPStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("GetPVPStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("ResetPVPRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.AddListener("GetSocietyStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.AddListener("RefreshSocietyStoreData", new Action<object>(this.GetStoreData));
		Messenger.AddListener("ShowDiffStoreData", new Action(this.ShowDiffStoreData));
		Messenger<object>.AddListener("ResetSocietyRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.AddListener("GetGodPvpStoreData", new Action<object>(this.GetStoreData));
	}

	private void Init()
	{
		this.pageStoreCtx = MonoSingleton<MainPageMgr>.instance.Context.pageStoreCtx;
		MonoSingleton<MainPageMgr>.instance.Context.pageStore = this;
		// The starting hour becomes the baseline, so Update only reacts to refresh points crossed
		// after the page loads.
		this.lastRefreshHourPoint = this.ConvertIntDateTime(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		this.lastRefreshTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
		this.ClearTab();
		this.tabButtons = new List<TabButtonInfo>();
		for (int i = 0; i < 5; i++)
		{
			TabButtonInfo tabButtonInfo = new TabButtonInfo();
			tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue(this.titles[i]);
			tabButtonInfo.buttonIcon = "teb_icon0" + this.tabIcons[i];
			// The delegate binds OnClickTab by name; setting parameter 0 to i makes a click on tab
			// i call OnClickTab(i).
			EventDelegate eventDelegate = new EventDelegate(this, "OnClickTab");
			EventDelegate.Parameter[] parameters = eventDelegate.parameters;
			parameters[0].value = i;
			tabButtonInfo.eventDelegate = eventDelegate;
			tabButtonInfo.redPointData = new RedPointData();
			tabButtonInfo.redPointData.ID = this.redPoints[i];
			// Each tab gets its own lock check, which returns the reason text shown when the tab
			// is locked.
			if (i == 0)
			{
				tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClick1);
			}
			else if (i == 1)
			{
				tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClick2);
			}
			else if (i == 2)
			{
				tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClick3);
			}
			else if (i == 3)
			{
				tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClick4);
			}
			else if (i == 4)
			{
				tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClick5);
			}
			this.tabButtons.Add(tabButtonInfo);
		}
		this.CreateTab();
	}

	private void Update()
	{
		// Nothing is checked while the page is hidden.
		if (!base.IsShow)
		{
			return;
		}
		// When Tools.RefreshTimePoint reports that hour 5, 9, 18 or 21 has passed since
		// lastRefreshTime, a heartbeat is sent and the baseline moves to the current server time.
		if (Tools.RefreshTimePoint(this.lastRefreshTime, 5) || Tools.RefreshTimePoint(this.lastRefreshTime, 9) || Tools.RefreshTimePoint(this.lastRefreshTime, 18) || Tools.RefreshTimePoint(this.lastRefreshTime, 21))
		{
			this.lastRefreshTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
			MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
		}
		// The hourly refresh logic below applies to the Mystical store only.
		if (this.curType != StoreType.Mystical)
		{
			return;
		}
		this.curRefreshHourPoint = this.ConvertIntDateTime(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		for (int i = 0; i < this.refreshHourPoints.Length; i++)
		{
			// A point counts as crossed when the previous hour was below it and the current hour
			// is at or past it; for example, last 11 and current 12 crosses 12. The flag prevents
			// a second send in the same frame if several points are crossed at once.
			if (this.curRefreshHourPoint >= this.refreshHourPoints[i] && this.lastRefreshHourPoint < this.refreshHourPoints[i] && !this.sendRefreshPacket)
			{
				this.sendRefreshPacket = true;
				MonoSingleton<HttpRequestControl>.instance.SendRequest("3001", null, true);
			}
		}
		// The same crossing test for hour 3 fetches the refresh counts, for example last 2 and
		// current 3.
		if (this.curRefreshHourPoint >= 3 && this.lastRefreshHourPoint < 3 && !this.sendGetRefreshTimesPacket)
		{
			this.sendGetRefreshTimesPacket = true;
			MonoSingleton<HttpRequestControl>.instance.SendRequest("3003", null, true);
		}
	}

	/// <summary>
	/// Picks the first refresh hour above lastRefreshHourPoint; for example, 13 gives 18. From hour
	/// 21 on, no point remains and the fixed second message is used.
	/// </summary>
	private void SetTopTimeTip()
	{
		bool hasNextPoint = false;
		for (int i = 0; i < this.refreshHourPoints.Length; i++)
		{
			if (this.lastRefreshHourPoint < this.refreshHourPoints[i])
			{
				this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("下次自动刷新时间：今日{0}点", new object[]
				{
					this.refreshHourPoints[i]
				});
				hasNextPoint = true;
				break;
			}
		}
		if (!hasNextPoint)
		{
			this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("下次自动刷新时间：明日9点");
		}
	}

	/// <summary>
	/// Each removal builds a new delegate to the same method and target; C# delegate equality makes
	/// it match the one added in AddListener.
	/// </summary>
	private void OnDestroy()
	{
		Messenger<object>.RemoveListener("RefreshStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("GetStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("GetRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.RemoveListener("RefreshHunterStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("GetHunterStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("ResetHunterRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.RemoveListener("RefreshPVPStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("GetPVPStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("ResetPVPRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.RemoveListener("GetSocietyStoreData", new Action<object>(this.GetStoreData));
		Messenger<object>.RemoveListener("RefreshSocietyStoreData", new Action<object>(this.GetStoreData));
		Messenger.RemoveListener("ShowDiffStoreData", new Action(this.ShowDiffStoreData));
		Messenger<object>.RemoveListener("ResetSocietyRefreshTimes", new Action<object>(this.GetRefreshTimes));
		Messenger<object>.RemoveListener("GetGodPvpStoreData", new Action<object>(this.GetStoreData));
	}

	/// <summary>
	/// Closes both store pages; leaving the Society store also broadcasts an event so the guild
	/// hall refreshes.
	/// </summary>
	public override void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringStorePage(false, StoreType.Mystical);
		MonoSingleton<MainPageMgr>.instance.BringPageAllStore(false, StoreType.Mystical);
		if (this.curType == StoreType.Society)
		{
			Messenger.Broadcast("RefreshGuildHall");
		}
	}

	private void RefreshScrollViews()
	{
		UIScrollView[] views = this.scrolViews;
		for (int i = 0; i < views.Length; i++)
		{
			views[i].ResetPosition();
		}
	}

	/// <summary>
	/// Resets scroll positions and rebuilds each tab icon before the page appears, then lights the
	/// tab for curType.
	/// </summary>
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		this.RefreshScrollViews();
		for (int i = 0; i < this.tabButtons.Count; i++)
		{
			TabButtonInfo tabButtonInfo = this.tabButtons[i];
			tabButtonInfo.tabButton.MakeTabIcon(tabButtonInfo);
		}
		// Tabs are indexed by (int)curType, so tab i must correspond to StoreType value i.
		this.tabButtons[(int)this.curType].tabButton.LightTab();
	}

	protected override void OnBringIn()
	{
		base.OnBringIn();
		// The tutorial button hook runs after the page is shown, once the grid has its children.
		this.AddTeachButtonScr();
	}

	/// <summary>
	/// Only sends the request; the page content changes when the reply reaches GetStoreData.
	/// </summary>
	private void OnClickTab(int index)
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest(this.requests[index], null, true);
	}

	/// <summary>
	/// The lock reason starts empty and is returned as ModuleIsOpen leaves it; the method ignores
	/// ModuleIsOpen's bool result.
	/// </summary>
	private string CanClick1()
	{
		string lockReason = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&0", ref lockReason);
		return lockReason;
	}

	private string CanClick2()
	{
		string lockReason = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&2", ref lockReason);
		return lockReason;
	}

	/// <summary>
	/// A player with an empty guild name gets a localized reason directly; otherwise the guild
	/// module check decides.
	/// </summary>
	private string CanClick3()
	{
		string lockReason = string.Empty;
		if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
		{
			lockReason = DataSingleton<LocalizationMgr>.instance.GetValue("还未加入战队");
		}
		else
		{
			MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageCreateGuild", ref lockReason);
		}
		return lockReason;
	}

	private string CanClick4()
	{
		string lockReason = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&1", ref lockReason);
		return lockReason;
	}

	private string CanClick5()
	{
		string lockReason = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&4", ref lockReason);
		return lockReason;
	}

	/// <summary>
	/// Mystical reads used and maximum counts from the reply's "data" entry; the other stores read
	/// the used count from user data and keep totalRefreshTime as it was. All branches then redraw
	/// the header.
	/// </summary>
	private void GetRefreshTimes(object datas)
	{
		if (this.curType == StoreType.Mystical)
		{
			Dictionary<string, object> response = datas as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> pair in response)
			{
				if (pair.Key == "data")
				{
					Dictionary<string, object> data = (Dictionary<string, object>)pair.Value;
					this.refreshTime = int.Parse(data["refreshStoreCount"].ToString());
					this.totalRefreshTime = int.Parse(data["maxRefreshStoreCount"].ToString());
				}
			}
			// Clearing the flag allows another hour-3 request the next time that point is crossed.
			this.sendGetRefreshTimesPacket = false;
		}
		else if (this.curType == StoreType.Hunter)
		{
			this.refreshTime = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.refreshHuntStoreCount + string.Empty));
		}
		else if (this.curType == StoreType.PVP)
		{
			this.refreshTime = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.refreshAreanStoreCount + string.Empty));
		}
		else if (this.curType == StoreType.Society)
		{
			this.refreshTime = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.refreshGuildStoreCount + string.Empty));
		}
		this.ShowDiffStoreData();
	}

	/// <summary>
	/// Attaches the tutorial button script to the buy button of the fourth grid item, but only if
	/// the grid has at least four children.
	/// </summary>
	private void AddTeachButtonScr()
	{
		if (this.CenterGrid.GetChildList().Count >= 4)
		{
			TeachGUIButton teachGUIButton = this.CenterGrid.GetChild(3).FindChild("IsShow/NotVipLimit/btnBg").gameObject.AddComponent<TeachGUIButton>();
			teachGUIButton.buttonID = "pageStoreItem_btn";
		}
	}

	/// <summary>
	/// Hides every existing item first, then reuses item contexts by position and appends new ones
	/// when the reply has more items; leftover contexts stay hidden. Currency fields present in the
	/// reply are written to user data before item prices are checked against them.
	/// </summary>
	private void GetStoreData(object datas)
	{
		for (int i = 0; i < this.pageStoreCtx.StoreItemCollection.Count; i++)
		{
			this.pageStoreCtx.StoreItemCollection.GetItem(i).IsShow = false;
		}
		Dictionary<string, object> dictionary = datas as Dictionary<string, object>;
		foreach (KeyValuePair<string, object> current in dictionary)
		{
			if (current.Key == "data")
			{
				Dictionary<string, object> dictionary2 = (Dictionary<string, object>)current.Value;
				List<object> list = dictionary2["items"] as List<object>;
				// Guild level defaults to 0 when absent, so in the Society store any item with a
				// positive level requirement shows as locked.
				int num = 0;
				if (dictionary2.ContainsKey("huntCoin"))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.huntCoin.ToString(), dictionary2["huntCoin"].ToString(), true);
				}
				if (dictionary2.ContainsKey("coin"))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.coin.ToString(), dictionary2["coin"].ToString(), true);
				}
				if (dictionary2.ContainsKey("battleCoin"))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.battleCoin.ToString(), dictionary2["battleCoin"].ToString(), true);
				}
				if (dictionary2.ContainsKey("guildCoin"))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.guildCoin.ToString(), dictionary2["guildCoin"].ToString(), true);
				}
				if (dictionary2.ContainsKey("guildLv"))
				{
					num = int.Parse(dictionary2["guildLv"].ToString());
				}
				if (dictionary2.ContainsKey("diam"))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString(), dictionary2["diam"].ToString(), true);
				}
				else
				{
					// A reply without "diam" clears the Mystical refresh flag so Update can send
					// the next hourly request.
					this.sendRefreshPacket = false;
				}
				if (dictionary2.ContainsKey("res"))
				{
					Dictionary<string, object> dictionary3 = dictionary2["res"] as Dictionary<string, object>;
					DataSingleton<UserMgr>.instance.SetItemCtn("121997", int.Parse(dictionary3["121997"].ToString()));
				}
				for (int j = 0; j < list.Count; j++)
				{
					object obj = list[j];
					Dictionary<string, object> dictionary4 = obj as Dictionary<string, object>;
					string text = dictionary4["id"].ToString();
					StoreItemCtx storeItemCtx = null;
					if (j < this.pageStoreCtx.StoreItemCollection.Count)
					{
						storeItemCtx = this.pageStoreCtx.StoreItemCollection.GetItem(j);
					}
					else
					{
						storeItemCtx = new StoreItemCtx();
						this.pageStoreCtx.StoreItemCollection.Add(storeItemCtx);
					}
					storeItemCtx.IsShow = true;
					string text2 = dictionary4["item"].ToString();
					storeItemCtx.id = int.Parse(text);
					storeItemCtx.CID = text2;
					storeItemCtx.IsEquipOrProp = Tools.GetDataIdType(text2, false).Equals(DataIdType.Equip);
					// The store table's sale value is "priceType&price", so "2&100" gives
					// PriceType 2 and price 100.
					string[] array = DataSingleton<StoreMgr>.instance._GetValueByPropertyName(text, StoreKey.sale.ToString()).Split(new char[]
					{
						'&'
					});
					storeItemCtx.PriceType = int.Parse(array[0]);
					storeItemCtx.IsEnough = true;
					storeItemCtx.NowHave = "0";
					storeItemCtx.ShowHave = true;
					storeItemCtx.HaveProgress = false;
					// An id of "0" skips the type-specific owned count, stone progress and
					// equipment attributes, leaving the defaults set above.
					if (text != "0")
					{
						if (Tools.GetDataIdType(text2, true).Equals(DataIdType.Stone))
						{
							storeItemCtx.HaveProgress = true;
							BaseStoneContext baseStoneContext = new BaseStoneContext();
							baseStoneContext.CID = text2;
							storeItemCtx.StoneTex = baseStoneContext.HeroData.StoneTex;
							storeItemCtx.StoneProgressVal = baseStoneContext.HeroData.StoneProgressVal;
						}
						else if (Tools.GetDataIdType(text2, false).Equals(DataIdType.Prop))
						{
							storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetItemCtn(text2) + string.Empty;
						}
						else if (Tools.GetDataIdType(text2, false).Equals(DataIdType.Equip))
						{
							Dictionary<string, string> valuesById = DataSingleton<EquipMgr>.instance.GetValuesById(text2);
							DataSingleton<UserEquipMgr>.instance.SetEquipAttrs(text2, valuesById, storeItemCtx.AttrValues, storeItemCtx.RateAttriCollection);
						}
						else if (Tools.GetDataIdType(text2, false).Equals(DataIdType.Money))
						{
							storeItemCtx.NowHave = DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(text2, ResourcesKey.userField + string.Empty));
						}
						else if (Tools.GetDataIdType(text2, false).Equals(DataIdType.HeroSkin))
						{
							storeItemCtx.ShowHave = false;
						}
					}
					storeItemCtx.price = int.Parse(array[1]);
					storeItemCtx.PriceTex = storeItemCtx.price + string.Empty;
					// Price types 4 and 5 are never checked against the balance. For others, the
					// balance comes from the user field that the resources table maps to the price
					// type, so a balance of 80 against a price of 100 marks the item not
					// affordable.
					if (storeItemCtx.PriceType != 4 && storeItemCtx.PriceType != 5)
					{
						int num2 = int.Parse(DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(array[0], ResourcesKey.userField + string.Empty)));
						if (num2 < storeItemCtx.price)
						{
							storeItemCtx.IsEnough = false;
						}
					}
					storeItemCtx.PriceTypeIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(array[0], ResourcesKey.icon.ToString());
					// Each branch uses the same rule: a positive lock value gives state 3;
					// otherwise buy "1" gives state 1 with amount "0", and anything else gives
					// state 2 with the listed num. GodPvp locks by "division", which defaults to
					// 0.
					if (this.curType == StoreType.GodPvp)
					{
						storeItemCtx.IsDivision = true;
						int num3 = 0;
						if (dictionary4.ContainsKey("division"))
						{
							num3 = int.Parse(dictionary4["division"].ToString());
						}
						storeItemCtx.Amount = ((num3 <= 0) ? ((!(dictionary4["buy"].ToString() == "1")) ? dictionary4["num"].ToString() : "0") : dictionary4["num"].ToString());
						storeItemCtx.StoreItemState = ((num3 <= 0) ? ((!(dictionary4["buy"].ToString() == "1")) ? 2 : 1) : 3);
						storeItemCtx.OpenVipLevel = DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(num3 + string.Empty, DivisionKey.name + string.Empty);
					}
					else if (this.curType == StoreType.Society)
					{
						storeItemCtx.IsDivision = true;
						int num4 = int.Parse(DataSingleton<StoreMgr>.instance._GetValueByPropertyName(text, StoreKey.lverq.ToString()).Split(new char[]
						{
							'&'
						})[0]);
						storeItemCtx.Amount = ((num4 <= 0) ? ((!(dictionary4["buy"].ToString() == "1")) ? dictionary4["num"].ToString() : "0") : dictionary4["num"].ToString());
						// The Society state compares the table's level requirement with the guild
						// level; for example, requirement 5 with guild level 3 gives state 3, and
						// requirement 2 with guild level 3 and buy "0" gives state 2.
						storeItemCtx.StoreItemState = ((num4 <= num) ? ((!(dictionary4["buy"].ToString() == "1")) ? 2 : 1) : 3);
						storeItemCtx.OpenVipLevel = "战队" + num4 + "级";
					}
					else
					{
						storeItemCtx.IsDivision = false;
						int num5 = 0;
						// Other stores lock by the item's "vip" value, which defaults to 0 and is
						// shown as its plain number.
						if (dictionary4.ContainsKey("vip"))
						{
							num5 = int.Parse(dictionary4["vip"].ToString());
						}
						storeItemCtx.Amount = ((num5 <= 0) ? ((!(dictionary4["buy"].ToString() == "1")) ? dictionary4["num"].ToString() : "0") : dictionary4["num"].ToString());
						storeItemCtx.StoreItemState = ((num5 <= 0) ? ((!(dictionary4["buy"].ToString() == "1")) ? 2 : 1) : 3);
						storeItemCtx.OpenVipLevel = num5 + string.Empty;
					}
					storeItemCtx.IsDiscount = true;
					storeItemCtx.DiscountIcon = DataSingleton<StoreMgr>.instance._GetValueByPropertyName(text, StoreKey.priceoff.ToString());
					storeItemCtx.NameTex = storeItemCtx.Name + "X" + storeItemCtx.Amount;
				}
				// Refresh counts and the weekly top division are only updated when the reply
				// carries them.
				if (dictionary2.ContainsKey("refreshStoreCount"))
				{
					this.refreshTime = int.Parse(dictionary2["refreshStoreCount"].ToString());
				}
				if (dictionary2.ContainsKey("maxRefreshStoreCount"))
				{
					this.totalRefreshTime = int.Parse(dictionary2["maxRefreshStoreCount"].ToString());
				}
				if (dictionary2.ContainsKey("topDivision"))
				{
					this.pageStoreCtx.MaxDivision = DataSingleton<LocalizationMgr>.instance.GetValue("本周最高段位：{0}", new object[]
					{
						DataSingleton<DivisionMgr>.instance._GetValueByPropertyName(dictionary2["topDivision"].ToString(), DivisionKey.name + string.Empty)
					});
				}
			}
		}
		// If the current store's red point is still set, a heartbeat is sent. The Mystical store
		// also moves its hour baseline to now and updates the next-refresh tip.
		if (this.curType == StoreType.Mystical)
		{
			if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(4))
			{
				MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
			}
			this.lastRefreshHourPoint = this.ConvertIntDateTime(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
			this.SetTopTimeTip();
		}
		else if (this.curType == StoreType.PVP)
		{
			if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(26))
			{
				MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
			}
		}
		else if (this.curType == StoreType.Society)
		{
			if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(24))
			{
				MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
			}
		}
		else if (this.curType == StoreType.Hunter)
		{
			if (DataSingleton<UserMgr>.instance.redPointIDs.Contains(25))
			{
				MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
			}
		}
		else if (this.curType == StoreType.GodPvp && DataSingleton<UserMgr>.instance.redPointIDs.Contains(29))
		{
			MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
		}
		this.ShowDiffStoreData();
	}

	/// <summary>
	/// Recomputes only affordability after balances change, using the same rule as GetStoreData;
	/// PriceType is the same value as the first part of the sale string.
	/// </summary>
	public void UpdatePrice()
	{
		for (int i = 0; i < this.pageStoreCtx.StoreItemCollection.Count; i++)
		{
			StoreItemCtx item = this.pageStoreCtx.StoreItemCollection.GetItem(i);
			item.IsEnough = true;
			if (item.PriceType != 4 && item.PriceType != 5)
			{
				int num = int.Parse(DataSingleton<UserMgr>.instance.GetValue(DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(item.PriceType + string.Empty, ResourcesKey.userField + string.Empty)));
				if (num < item.price)
				{
					item.IsEnough = false;
				}
			}
		}
	}

	/// <summary>
	/// Treats d as milliseconds after 1970-01-01, shifted to the local time zone, and returns the
	/// hour of the day (0-23) that Update and SetTopTimeTip compare with refresh points.
	/// </summary>
	private int ConvertIntDateTime(double d)
	{
		DateTime dateTime = DateTime.MinValue;
		dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).AddMilliseconds(d);
		return dateTime.Hour;
	}

	/// <summary>
	/// With refreshes left, a shown ticket refreshes at once; otherwise a cost prompt for the next
	/// refresh calls ClickRefreshInner on confirmation. With none left, Society shows a message box
	/// and other stores show the refresh limit dialog.
	/// </summary>
	public void ClickRefresh()
	{
		if (this.pageStoreCtx.RemainRefreshTime != 0)
		{
			if (this.pageStoreCtx.IsShowTicket)
			{
				this.ClickRefreshInner();
			}
			else
			{
				MonoSingleton<CommonPageMgr>.instance.BringCostLimit((CommonPageMgr.CostLimitType)this.pageStoreCtx.AddRefreshTimePriceType, this.pageStoreCtx.AddRefreshTimePriceAmount, new Action(this.ClickRefreshInner), string.Empty);
			}
		}
		else if (this.curType != StoreType.Society)
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.refreshLimit, 0, null, string.Empty);
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("次数不足"), DataSingleton<LocalizationMgr>.instance.GetValue("刷新次数不足，提升战队等级可增加每日刷新次数"), null, "确定", true, true);
		}
	}

	/// <summary>
	/// Sends the refresh request for curType; GodPvp has no branch, so nothing is sent for it.
	/// </summary>
	private void ClickRefreshInner()
	{
		if (this.curType == StoreType.Mystical)
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("3000", null, true);
		}
		else if (this.curType == StoreType.Hunter)
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7025", null, true);
		}
		else if (this.curType == StoreType.PVP)
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2041", null, true);
		}
		else if (this.curType == StoreType.Society)
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7218", null, true);
		}
	}

	private void ShowDiffStoreData()
	{
		// Reset first so that only the GodPvp case leaves this flag true.
		this.pageStoreCtx.IsGodPvp = false;
		switch (this.curType)
		{
		case StoreType.Mystical:
			this.pageStoreCtx.Title = "label_shop01";
			// The ticket replaces the paid refresh only when at least one is held.
			this.pageStoreCtx.IsShowTicket = (DataSingleton<UserMgr>.instance.GetItemCtn("121997") > 0);
			this.pageStoreCtx.TicketAmount = DataSingleton<UserMgr>.instance.GetItemCtn("121997");
			this.pageStoreCtx.TicketIcon = "121997";
			this.pageStoreCtx.AddRefreshTimePriceType = 2;
			this.pageStoreCtx.AddRefreshTimePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.pageStoreCtx.AddRefreshTimePriceType + string.Empty, ResourcesKey.icon + string.Empty);
			// The cost table is keyed by the number of the next refresh, so with refreshTime 2 the
			// row "3" is read; remaining is total minus used, for example 5 - 2 = 3.
			this.pageStoreCtx.AddRefreshTimePriceAmount = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(this.refreshTime + 1 + string.Empty, BuyPowerKey.storeCost + string.Empty));
			this.pageStoreCtx.RemainRefreshTime = this.totalRefreshTime - this.refreshTime;
			this.pageStoreCtx.RefreshLabel = DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})", new object[]
			{
				this.totalRefreshTime - this.refreshTime
			});
			this.pageStoreCtx.IsShowMoney = false;
			this.SetTopTimeTip();
			break;
		case StoreType.Hunter:
			this.pageStoreCtx.Title = "label_shop03";
			this.pageStoreCtx.IsShowTicket = false;
			this.pageStoreCtx.AddRefreshTimePriceType = 14;
			this.pageStoreCtx.AddRefreshTimePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.pageStoreCtx.AddRefreshTimePriceType + string.Empty, ResourcesKey.icon + string.Empty);
			this.pageStoreCtx.AddRefreshTimePriceAmount = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(this.refreshTime + 1 + string.Empty, BuyPowerKey.huntStoreCost + string.Empty));
			this.pageStoreCtx.RemainRefreshTime = this.totalRefreshTime - this.refreshTime;
			this.pageStoreCtx.RefreshLabel = DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})", new object[]
			{
				this.totalRefreshTime - this.refreshTime
			});
			this.pageStoreCtx.IsShowMoney = true;
			this.pageStoreCtx.RemainMoney = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.huntCoin + string.Empty));
			this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("每日5点自动刷新");
			break;
		case StoreType.PVP:
			this.pageStoreCtx.Title = "label_shop02";
			this.pageStoreCtx.IsShowTicket = false;
			this.pageStoreCtx.AddRefreshTimePriceType = 10;
			this.pageStoreCtx.AddRefreshTimePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.pageStoreCtx.AddRefreshTimePriceType + string.Empty, ResourcesKey.icon + string.Empty);
			this.pageStoreCtx.AddRefreshTimePriceAmount = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(this.refreshTime + 1 + string.Empty, BuyPowerKey.pvpStoreCost + string.Empty));
			this.pageStoreCtx.RemainRefreshTime = this.totalRefreshTime - this.refreshTime;
			this.pageStoreCtx.RefreshLabel = DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})", new object[]
			{
				this.totalRefreshTime - this.refreshTime
			});
			this.pageStoreCtx.IsShowMoney = true;
			this.pageStoreCtx.RemainMoney = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.coin + string.Empty));
			this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("每日5点自动刷新");
			break;
		case StoreType.Society:
			this.pageStoreCtx.Title = "label_shop04";
			this.pageStoreCtx.IsShowTicket = false;
			this.pageStoreCtx.AddRefreshTimePriceType = 16;
			this.pageStoreCtx.AddRefreshTimePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.pageStoreCtx.AddRefreshTimePriceType + string.Empty, ResourcesKey.icon + string.Empty);
			this.pageStoreCtx.AddRefreshTimePriceAmount = int.Parse(DataSingleton<BuyPowerMgr>.instance._GetValueByPropertyName(this.refreshTime + 1 + string.Empty, BuyPowerKey.guildStoreCost + string.Empty));
			this.pageStoreCtx.RemainRefreshTime = this.totalRefreshTime - this.refreshTime;
			this.pageStoreCtx.RefreshLabel = DataSingleton<LocalizationMgr>.instance.GetValue("刷新({0})", new object[]
			{
				this.totalRefreshTime - this.refreshTime
			});
			this.pageStoreCtx.IsShowMoney = true;
			this.pageStoreCtx.RemainMoney = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildCoin + string.Empty));
			this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("每日5点自动刷新");
			break;
		case StoreType.GodPvp:
			// GodPvp leaves the refresh cost, remaining count and label with their previous
			// values.
			this.pageStoreCtx.IsGodPvp = true;
			this.pageStoreCtx.Title = "label_shop05";
			this.pageStoreCtx.IsShowTicket = false;
			this.pageStoreCtx.AddRefreshTimePriceType = 29;
			this.pageStoreCtx.AddRefreshTimePriceIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(this.pageStoreCtx.AddRefreshTimePriceType + string.Empty, ResourcesKey.icon + string.Empty);
			this.pageStoreCtx.IsShowMoney = true;
			this.pageStoreCtx.RemainMoney = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.battleCoin + string.Empty));
			this.pageStoreCtx.TimeTip = DataSingleton<LocalizationMgr>.instance.GetValue("每日5点自动刷新");
			break;
		}
	}

	/// <summary>
	/// Opens the item info page for the chosen item with the current store type.
	/// </summary>
	public void ClickBuy(StoreItemCtx sic)
	{
		MonoSingleton<MainPageMgr>.instance.BringStoreItemInfoPage(true, sic, this.curType, false, true);
	}

	public override string GetPageName()
	{
		return DataSingleton<LocalizationMgr>.instance.GetValue("商店");
	}
}
