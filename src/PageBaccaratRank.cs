/*
 * Drives the baccarat ranking page. When the page is shown, it builds the two tabs, resets to page
 * 0 and fills the history list from ActivityRewardMgr's cached rows. Tab clicks and the context's
 * paging handlers send request "8924" with isGet (the tab id minus one), an index and a length of
 * 15. When "BaccaratUpdateHistory" or "BaccaratUpdateMyRecord" is broadcast, the matching handler
 * converts the cached rows into BigRewardHistoryInfor items. It trims surplus bound rows and
 * starts a coroutine that copies the new rows in. Awake registers this page on MainPageMgr, which
 * the context's paging handlers need.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageBaccaratRank : TweenPage
{
	/// <summary>
	/// Cached in Awake from MainPageMgr; every handler writes UI state through it.
	/// </summary>
	BaccaratRankContext baccaratRankContext;
	
	[HideInInspector]
	public string FunctionId = string.Empty;
	/// <summary>
	/// The page number as a string, with "0" for the first page. BaccaratRankContext parses it with
	/// int.Parse, so it must stay numeric.
	/// </summary>
	[HideInInspector]
	public string PageIndex = "0";

	protected override void Awake()
	{
		base.Awake();
		
		baccaratRankContext = MonoSingleton<MainPageMgr>.instance.Context.baccaratRankContext;
		MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank = this; 
		
		// Paired with the RemoveListener calls in OnDestroy so a destroyed page is not called
		// back.
		Messenger.AddListener("BaccaratUpdateHistory",BaccaratUpdateHistory);
		Messenger.AddListener("BaccaratUpdateMyRecord",BaccaratUpdateMyRecord);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener("BaccaratUpdateHistory",BaccaratUpdateHistory);
		Messenger.RemoveListener("BaccaratUpdateMyRecord",BaccaratUpdateMyRecord);
	}
	
	void BaccaratUpdateHistory()
	{
		// Both empty flags are cleared first; the one for this tab is set again once the rows are
		// built.
		baccaratRankContext.MyRecordEmpty = false;
		baccaratRankContext.RewardRecordEmpty = false;
		
		if(PageIndex == "0")
		{
			baccaratRankContext.PreBtn = false;
		}
		else
		{
			baccaratRankContext.PreBtn = true;
		}
		
		if(DataSingleton<ActivityRewardMgr>.instance.BaccratHasPage == "1")
		{
			baccaratRankContext.NextBtn = true;
		}
		else
		{
			baccaratRankContext.NextBtn = false;
		}
		
		baccaratRankContext.IsHistory = true;
		List<BigRewardHistoryInfor> Temp = new List<BigRewardHistoryInfor>();
		// Each cached row must be a Dictionary with "issue", "userName" and "item" keys. Otherwise
		// the cast yields null or the lookup throws.
		for(int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.BaccratHistory.Count; i ++)
		{
			Dictionary<string, object> Item = DataSingleton<ActivityRewardMgr>.instance.BaccratHistory[i] as Dictionary<string, object>;
			BigRewardHistoryInfor Infor = new BigRewardHistoryInfor();
			Infor.Period = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}局",Item["issue"].ToString());
			Infor.UserName = Item["userName"].ToString();
			string JsonItemInfor = Item["item"].ToString();
			// The item string is split on '&', and fields 1 and 2 fill the two placeholders. For
			// example, "x&50&200" gives 50 and 200. Fewer than three fields throws
			// IndexOutOfRangeException.
			Infor.GameNumber = DataSingleton<LocalizationMgr>.instance.GetValue("命中{0}%金钻大奖：获得{1}金钻",JsonItemInfor.Split('&')[1].ToString(),JsonItemInfor.Split('&')[2].ToString());
			Temp.Add(Infor);
		}
		if(Temp.Count > 0)
		{
			baccaratRankContext.RewardRecordEmpty = false;
		}
		else
		{
			baccaratRankContext.RewardRecordEmpty = true;
		}
		int count1 = Temp.Count;
		// Removes rows from the end down to the new count. With 20 bound rows and 15 new ones, it
		// removes indices 19 to 15 and leaves 15.
		if(baccaratRankContext.RewardHistory.Count > count1)
		{
			int OrgCount = baccaratRankContext.RewardHistory.Count;
			for(int i = OrgCount - 1; i > count1 - 1; i --)
			{
				baccaratRankContext.RewardHistory.Remove(baccaratRankContext.RewardHistory.GetItem(i));
			}
		}
		// Copying runs as a coroutine on this page, so it stops if the page's GameObject is
		// deactivated.
		this.StartCoroutine(Tools.DelayCopyContextList<BigRewardHistoryInfor>(Temp, baccaratRankContext.RewardHistory,0));
	}
	
	void BaccaratUpdateMyRecord()
	{
		baccaratRankContext.MyRecordEmpty = false;
		baccaratRankContext.RewardRecordEmpty = false;
		
		if(PageIndex == "0")
		{
			baccaratRankContext.PreBtn = false;
		}
		else
		{
			baccaratRankContext.PreBtn = true;
		}
		
		if(DataSingleton<ActivityRewardMgr>.instance.BaccratHasPage == "1")
		{
			baccaratRankContext.NextBtn = true;
		}
		else
		{
			baccaratRankContext.NextBtn = false;
		}
		
		baccaratRankContext.IsHistory = false;
		List<BigRewardHistoryInfor> Temp = new List<BigRewardHistoryInfor>();
		for(int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.BaccratMyRecord.Count; i ++)
		{
			Dictionary<string, object> Item = DataSingleton<ActivityRewardMgr>.instance.BaccratMyRecord[i] as Dictionary<string, object>;
			BigRewardHistoryInfor Infor = new BigRewardHistoryInfor();
			Infor.Period = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}次抽奖",Item["extractNum"].ToString());
			string JsonItemInfor = Item["item"].ToString();
			// Field 0 of the item string is an item id; id "17" turns the icon on.
			if(JsonItemInfor.Split('&')[0] == "17")
			{
				Infor.ShowIcon = true;
			}
			else
			{
				Infor.ShowIcon = false;
			}
			// Gold-diamond items read as a hit percentage (field 1), the item name and an amount
			// (field 2). Other items read as the name and " X " with field 1, so "5&3" gives
			// "<name>  X 3".
			if(DataSingleton<RaffleItemMgr>.instance.IsGoldDiamond(JsonItemInfor.Split('&')[0]))
			{
				Infor.GameNumber =  "命中" + JsonItemInfor.Split('&')[1] +"%"+ Tools.GetNameByDataId(JsonItemInfor.Split('&')[0]) + "大奖,获得" + JsonItemInfor.Split('&')[2] + "金钻";
			}
			else
			{
				Infor.GameNumber =   Tools.GetNameByDataId(JsonItemInfor.Split('&')[0]) + "  X " + JsonItemInfor.Split('&')[1];
			}
			Temp.Add(Infor);
		}
		if(Temp.Count > 0)
		{
			baccaratRankContext.MyRecordEmpty = false;
		}
		else
		{
			baccaratRankContext.MyRecordEmpty = true;
		}
		int count1 = Temp.Count;
		if(baccaratRankContext.MyRecord.Count > count1)
		{
			int OrgCount = baccaratRankContext.MyRecord.Count;
			for(int i = OrgCount - 1; i > count1 - 1; i --)
			{
				baccaratRankContext.MyRecord.Remove(baccaratRankContext.MyRecord.GetItem(i));
			}
		}
		this.StartCoroutine(Tools.DelayCopyContextList<BigRewardHistoryInfor>(Temp, baccaratRankContext.MyRecord,0));
	}
	
	/// <summary>
	/// Resets to page 0 and marks only the tag at position FunctionID minus one as active, so "2"
	/// activates index 1. Both branches send the same request and differ only in IsHistory.
	/// </summary>
	public void OnClickTag(string FunctionID)
	{
		PageIndex = "0";
		// PageIndex was just set to "0", so PreBtn always ends false here.
		if(PageIndex == "0")
		{
			baccaratRankContext.PreBtn = false;
		}
		else
		{
			baccaratRankContext.PreBtn = true;
		}
		for(int i = 0; i < baccaratRankContext.tagList.Count; i ++)
		{
			if((i + 1).ToString() == FunctionID)
			{
				baccaratRankContext.tagList.GetItem(i).CurrentState = true;
			}
			else
			{
				baccaratRankContext.tagList.GetItem(i).CurrentState = false;
			}
		}
		FunctionId = FunctionID;
		if(FunctionID == "1")
		{
			baccaratRankContext.IsHistory = true;
			Dictionary<string,object> NetData = new Dictionary<string, object>();
			NetData.Add("isGet",int.Parse(FunctionID)-1);
			// Sends the index as the string "0" here, while the paging handlers send an int.
			NetData.Add("index",PageIndex);
			NetData.Add("length","15");
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8924", NetData, true);
		}
		else
		{
			baccaratRankContext.IsHistory = false;
			Dictionary<string,object> NetData = new Dictionary<string, object>();
			NetData.Add("isGet",int.Parse(FunctionID)-1);
			NetData.Add("index",PageIndex);
			NetData.Add("length","15");
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8924", NetData, true);
		}
	}
	
	/// <summary>
	/// Runs before the page is shown. It rebuilds two tags with tag "1" active and fills only the
	/// history list; MyRecord keeps whatever rows it held.
	/// </summary>
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		
		baccaratRankContext.MyRecordEmpty = false;
		baccaratRankContext.RewardRecordEmpty = false;
		
		baccaratRankContext.tagList.Clear();
		PageIndex = "0";
		for(int i = 0; i < 2; i ++)
		{
			FunctionTag temp = new FunctionTag();
			
			temp.FunctionId = (i + 1).ToString();
			if(i == 0)
			{
				temp.CurrentState = true;
			}
			else
			{
				temp.CurrentState = false;
			}
			baccaratRankContext.tagList.Add(temp);
		}
		if(PageIndex == "0")
		{
			baccaratRankContext.PreBtn = false;
		}
		else
		{
			baccaratRankContext.PreBtn = true;
		}
		
		if(DataSingleton<ActivityRewardMgr>.instance.BaccratHasPage == "1")
		{
			baccaratRankContext.NextBtn = true;
		}
		else
		{
			baccaratRankContext.NextBtn = false;
		}
		
		baccaratRankContext.IsHistory = true;
		List<BigRewardHistoryInfor> Temp = new List<BigRewardHistoryInfor>();
		for(int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.BaccratHistory.Count; i ++)
		{
			Dictionary<string, object> Item = DataSingleton<ActivityRewardMgr>.instance.BaccratHistory[i] as Dictionary<string, object>;
			BigRewardHistoryInfor Infor = new BigRewardHistoryInfor();
			Infor.Period = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}局",Item["issue"].ToString());
			Infor.UserName = Item["userName"].ToString();
			string JsonItemInfor = Item["item"].ToString();
			Infor.GameNumber = DataSingleton<LocalizationMgr>.instance.GetValue("命中{0}%金钻大奖：获得{1}金钻",JsonItemInfor.Split('&')[1].ToString(),JsonItemInfor.Split('&')[2].ToString());
			Temp.Add(Infor);
		}
		if(Temp.Count > 0)
		{
			baccaratRankContext.RewardRecordEmpty = false;
		}
		else
		{
			baccaratRankContext.RewardRecordEmpty = true;
		}
		// Unlike the update handlers, no surplus rows are removed from RewardHistory before this
		// copy.
		this.StartCoroutine(Tools.DelayCopyContextList<BigRewardHistoryInfor>(Temp, baccaratRankContext.RewardHistory,0));
		// Sets FunctionId to match the tag marked active above; the context's paging reads it.
		FunctionId = "1";
		PageIndex = "0";
	}
}
