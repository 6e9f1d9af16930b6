/*
 * Holds the bindable state of a two-tab baccarat reward ranking page. It keeps the tab entries,
 * the shared history rows, the player's own rows, the flag for which tab shows, the paging-button
 * flags and the empty-list flags. The paging handlers read PageIndex and FunctionId from the
 * PageBaccaratRank instance registered on MainPageMgr. They send request "8924" for the adjacent
 * page and then step that index. PageBaccaratRank fills the row lists when its update messages
 * arrive. Both values are strings parsed with int.Parse, so a non-numeric value throws
 * FormatException.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class BaccaratRankContext : Context
{
	/// <summary>
	/// Tab entries; PageBaccaratRank clears this collection and rebuilds it with two tags each time
	/// the page is brought in.
	/// </summary>
	private readonly Collection<FunctionTag> _privatetagList = new Collection<FunctionTag>(false);
	
	public BaccaratRankContext()
	{
		
	}
	
	public Collection<FunctionTag> tagList
	{
		get
		{
			return _privatetagList;	
		}
	}
	
	/// <summary>
	/// Rows of the shared history tab, trimmed and refilled by PageBaccaratRank from
	/// ActivityRewardMgr's cached data.
	/// </summary>
	private readonly Collection<BigRewardHistoryInfor> _privateRewardHistory = new Collection<BigRewardHistoryInfor>(false);
	
	public Collection<BigRewardHistoryInfor> RewardHistory
	{
		get
		{
			return _privateRewardHistory;	
		}
	}
	
	private readonly Collection<BigRewardHistoryInfor> _privateMyRecord = new Collection<BigRewardHistoryInfor>(false);
	
	public Collection<BigRewardHistoryInfor> MyRecord
	{
		get
		{
			return _privateMyRecord;	
		}
	}
	
	/// <summary>
	/// True while the history tab (FunctionId "1") is active, false on the player's own record tab.
	/// </summary>
	private readonly Property<bool> _privateIsHistoryProperty = new Property<bool>();
	
	public Property<bool> IsHistoryProperty
	{
		get
		{
			return _privateIsHistoryProperty;
		}
	}
	
	public bool IsHistory
	{
		get
		{
			return IsHistoryProperty.GetValue();
		}
		set
		{
			IsHistoryProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privatePreBtnProperty = new Property<bool>();
	
	public Property<bool> PreBtnProperty
	{
		get
		{
			return _privatePreBtnProperty;
		}
	}
	
	public bool PreBtn
	{
		get
		{
			return PreBtnProperty.GetValue();
		}
		set
		{
			PreBtnProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateNextBtnProperty = new Property<bool>();
	
	public Property<bool> NextBtnProperty
	{
		get
		{
			return _privateNextBtnProperty;
		}
	}
	
	public bool NextBtn
	{
		get
		{
			return NextBtnProperty.GetValue();
		}
		set
		{
			NextBtnProperty.SetValue(value);
		}
	}
	
	/// <summary>
	/// Page 0 is the first page, so nothing is sent there. "isGet" is the tab id minus one, so tab
	/// "1" sends 0 and tab "2" sends 1. With PageIndex "3" this requests index 2 with length 15 and
	/// then stores "2".
	/// </summary>
	public void OnClickPre()
	{
		int PageIndex = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex);
		int FunctionId = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.FunctionId);
		if(PageIndex != 0)
		{
			Dictionary<string ,object> NetData = new Dictionary<string, object>();
			NetData.Add("isGet",FunctionId - 1);
			NetData.Add("index",PageIndex - 1);
			NetData.Add("length","15");
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8924", NetData, true);
			
			// The index is re-parsed and stored one lower right after sending, before any reply is
			// handled; PreBtn and NextBtn only refresh when an update message arrives.
			int PageIndex1 = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex);
			MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex = (PageIndex1 - 1).ToString();
		}
	}
	
	/// <summary>
	/// Proceeds only while ActivityRewardMgr reports BaccratHasPage as "1". From PageIndex "0" it
	/// requests index 1 and stores "1".
	/// </summary>
	public void OnClickNext()
	{
		int FunctionId = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.FunctionId);
		if(DataSingleton<ActivityRewardMgr>.instance.BaccratHasPage == "1")
		{
			int PageIndex = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex);
			Dictionary<string ,object> NetData = new Dictionary<string, object>();
			NetData.Add("isGet",FunctionId - 1);
			NetData.Add("index",PageIndex + 1);
			NetData.Add("length","15");
			MonoSingleton<HttpRequestControl>.instance.SendRequest("8924", NetData, true);
			
			int PageIndex1 = int.Parse(MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex);
			MonoSingleton<MainPageMgr>.instance.Context.pageBaccaratRank.PageIndex = (PageIndex1 + 1).ToString();
		}
	}
	
	/// <summary>
	/// Set true by PageBaccaratRank when the history data yields no rows, false otherwise.
	/// </summary>
	private readonly Property<bool> _privateRewardRecordEmptyProperty = new Property<bool>();	
		
	public Property<bool> RewardRecordEmptyProperty
	{
		get
		{
			return _privateRewardRecordEmptyProperty;
		}
	}
	
	public bool RewardRecordEmpty
	{
		get
		{
			return RewardRecordEmptyProperty.GetValue();
		}
		set
		{
			RewardRecordEmptyProperty.SetValue(value);
		}
	}
	
	private readonly Property<bool> _privateMyRecordEmptyProperty = new Property<bool>();	
		
	public Property<bool> MyRecordEmptyProperty
	{
		get
		{
			return _privateMyRecordEmptyProperty;
		}
	}
	
	public bool MyRecordEmpty
	{
		get
		{
			return MyRecordEmptyProperty.GetValue();
		}
		set
		{
			MyRecordEmptyProperty.SetValue(value);
		}
	}
}
