/*
 * Drives the shop hub page with five store tabs. Before each showing, OnPreBringIn rebuilds the
 * tab buttons from three parallel arrays and the CanClick checks, then lights the tab at curIndex.
 * Clicking a tab sends that tab's request. While the page is shown, Update sends a heartbeat
 * whenever one of the refresh points is passed, and hiding the page resets curIndex to the first
 * tab.
 */
using EZData;
using System.Collections.Generic;

public class PageAllStore : TweenPage
{
	private long lastRefreshTime;

	/// <summary>
	/// titles, redPoints and requests are indexed by tab position and must keep five entries in the
	/// same order, matching the loop bound in OnPreBringIn and the CanClick chain.
	/// </summary>
	private string[] titles = new string[5]
	{
		"神秘商店",
		"猎场商店",
		"黎明商店",
		"战队商店",
		"王者商店"
	};

	private int[] redPoints = new int[5]
	{
		4,
		25,
		26,
		24,
		29
	};
	private string[] requests = new string[] {
		"3001", "7023", "2040", "7216", "2062"
	};

	public PageAllStoreContext context;
	public int curIndex;

	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageAllStore = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.allStoreContext;
		lastRefreshTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
	}

	protected override void OnPreBringOut()
	{
		curIndex = 0;
		base.OnPreBringOut();
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		ClearTab();
		tabButtons = new List<TabButtonInfo>();
		for (int i = 0; i < 5; i++)
		{
			TabButtonInfo tabButtonInfo = new TabButtonInfo();
			tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue(titles[i]);
			// NGUI's EventDelegate finds OnClickTab by name, so renaming that method breaks the
			// tabs. Each tab gets its own delegate, whose first parameter holds that tab's index.
			EventDelegate eventDelegate = new EventDelegate(this, "OnClickTab");
			EventDelegate.Parameter[] parameters = eventDelegate.parameters;
			parameters[0].value = i;
			tabButtonInfo.eventDelegate = eventDelegate;
			tabButtonInfo.redPointData = new RedPointData();
			tabButtonInfo.redPointData.ID = redPoints[i];
			if (i == 0)
			{
				tabButtonInfo.canClick = CanClick1;
			}
			else if (i == 1)
			{
				tabButtonInfo.canClick = CanClick2;
			}
			else if (i == 2)
			{
				tabButtonInfo.canClick = CanClick3;
			}
			else if (i == 3)
			{
				tabButtonInfo.canClick = CanClick4;
			}
			else if (i == 4)
			{
				tabButtonInfo.canClick = CanClick5;
			}
			tabButtons.Add(tabButtonInfo);
		}
		CreateTab();
		tabButtons[curIndex].tabButton.LightTab();
	}

	private void OnClickTab(int index)
	{
        MonoSingleton<HttpRequestControl>.instance.SendRequest(requests[index]);
	}

	/// <summary>
	/// Returns the tip that ModuleIsOpen writes; its bool result is dropped, so the tab receives
	/// only the text.
	/// </summary>
	private string CanClick1()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&0", ref result);
		return result;
	}

	private string CanClick2()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&1", ref result);
		return result;
	}

	private string CanClick3()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&2", ref result);
		return result;
	}

	private string CanClick4()
	{
		string result = string.Empty;
		// The guild tab shows the join-guild tip when the player has no guild name; otherwise it
		// uses the guild module's own check.
		if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())))
		{
			result = DataSingleton<LocalizationMgr>.instance.GetValue("请加入战队");
		}
		else
		{
			MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageCreateGuild", ref result);
		}
		return result;
	}

	private string CanClick5()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageStore&4", ref result);
		return result;
	}

	private void Update()
	{
		if (IsShow)
		{
			// Passing any of the points 5, 9, 18 or 21 since lastRefreshTime triggers a heartbeat.
			// Resetting lastRefreshTime right away stops it from firing again on the next frame.
			if (Tools.RefreshTimePoint(lastRefreshTime, 5) || Tools.RefreshTimePoint(lastRefreshTime, 9) || Tools.RefreshTimePoint(lastRefreshTime, 18) || Tools.RefreshTimePoint(lastRefreshTime, 21))
			{
				lastRefreshTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
				MonoSingleton<HttpRequestControl>.instance.SendHeartBeat();
			}
		}
	}

	public override void OnClickBack()
	{
		base.OnClickBack();
		MonoSingleton<MainPageMgr>.instance.BringPageAllStore(false, StoreType.Mystical);
	}

	public override string GetPageName()
	{
		return DataSingleton<LocalizationMgr>.instance.GetValue("商店");
	}
}
