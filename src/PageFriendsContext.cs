/*
 * Holds the bindable state of the friends page. This covers the tab state, the count texts, four
 * FriendItem lists, and the boolean flags HaveFriend, HaveBlack, HaveRequest, AgreeAll and
 * RefuseAll. Each scalar is an EZData.Property exposed twice: as the property object for binding,
 * and as a plain get/set wrapper over GetValue and SetValue. Five click handlers forward to the
 * pageFriends object on MainPageMgr's context. The refresh, agree-all and refuse-all handlers
 * instead record state on UserFriendMgr and send a request through HttpRequestControl.
 */
using System.Collections.Generic;

public class PageFriendsContext : EZData.Context
{
	/// <summary>
	/// The backing stores are readonly, so bound views keep the same Property and Collection
	/// instances for the context's lifetime. Only their values and contents change.
	/// </summary>
	private readonly EZData.Property<int> _privateTabStateProperty = new EZData.Property<int>();

	private readonly EZData.Property<string> _privateFriendCountProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateTodayGetPowerTimeProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateBlackCountProperty = new EZData.Property<string>();

	/// <summary>
	/// The four collections have no setters, so callers must fill or clear these instances in
	/// place.
	/// </summary>
	private readonly EZData.Collection<FriendItem> _privateFriends = new EZData.Collection<FriendItem>(false);

	private readonly EZData.Collection<FriendItem> _privateBlackLists = new EZData.Collection<FriendItem>(false);

	private readonly EZData.Collection<FriendItem> _privateRequestAddFriends = new EZData.Collection<FriendItem>(false);

	private readonly EZData.Collection<FriendItem> _privateRecommendList = new EZData.Collection<FriendItem>(false);

	private readonly EZData.Property<bool> _privateHaveFriendProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateHaveBlackProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateHaveRequestProperty = new EZData.Property<bool>();

	/// <summary>
	/// AgreeAll and RefuseAll gate the matching click handlers below. When a flag is false, its
	/// handler only shows a text tip and sends nothing.
	/// </summary>
	private readonly EZData.Property<bool> _privateAgreeAllProperty = new EZData.Property<bool>();

	private readonly EZData.Property<bool> _privateRefuseAllProperty = new EZData.Property<bool>();

	/// <summary>
	/// This is the property object used for binding. The TabState wrapper reads and writes through
	/// it, so both ways of reaching the value stay in step.
	/// </summary>
	public EZData.Property<int> TabStateProperty
	{
		get
		{
			return _privateTabStateProperty;
		}
	}

	public int TabState
	{
		get
		{
			return TabStateProperty.GetValue();
		}
		set
		{
			TabStateProperty.SetValue(value);
		}
	}

	public EZData.Property<string> FriendCountProperty
	{
		get
		{
			return _privateFriendCountProperty;
		}
	}

	public string FriendCount
	{
		get
		{
			return FriendCountProperty.GetValue();
		}
		set
		{
			FriendCountProperty.SetValue(value);
		}
	}

	public EZData.Property<string> TodayGetPowerTimeProperty
	{
		get
		{
			return _privateTodayGetPowerTimeProperty;
		}
	}

	public string TodayGetPowerTime
	{
		get
		{
			return TodayGetPowerTimeProperty.GetValue();
		}
		set
		{
			TodayGetPowerTimeProperty.SetValue(value);
		}
	}

	public EZData.Property<string> BlackCountProperty
	{
		get
		{
			return _privateBlackCountProperty;
		}
	}

	public string BlackCount
	{
		get
		{
			return BlackCountProperty.GetValue();
		}
		set
		{
			BlackCountProperty.SetValue(value);
		}
	}

	public EZData.Collection<FriendItem> Friends
	{
		get
		{
			return _privateFriends;
		}
	}

	public EZData.Collection<FriendItem> BlackLists
	{
		get
		{
			return _privateBlackLists;
		}
	}

	public EZData.Collection<FriendItem> RequestAddFriends
	{
		get
		{
			return _privateRequestAddFriends;
		}
	}

	public EZData.Collection<FriendItem> RecommendList
	{
		get
		{
			return _privateRecommendList;
		}
	}

	public EZData.Property<bool> HaveFriendProperty
	{
		get
		{
			return _privateHaveFriendProperty;
		}
	}

	public bool HaveFriend
	{
		get
		{
			return HaveFriendProperty.GetValue();
		}
		set
		{
			HaveFriendProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> HaveBlackProperty
	{
		get
		{
			return _privateHaveBlackProperty;
		}
	}

	public bool HaveBlack
	{
		get
		{
			return HaveBlackProperty.GetValue();
		}
		set
		{
			HaveBlackProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> HaveRequestProperty
	{
		get
		{
			return _privateHaveRequestProperty;
		}
	}

	public bool HaveRequest
	{
		get
		{
			return HaveRequestProperty.GetValue();
		}
		set
		{
			HaveRequestProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> AgreeAllProperty
	{
		get
		{
			return _privateAgreeAllProperty;
		}
	}

	public bool AgreeAll
	{
		get
		{
			return AgreeAllProperty.GetValue();
		}
		set
		{
			AgreeAllProperty.SetValue(value);
		}
	}

	public EZData.Property<bool> RefuseAllProperty
	{
		get
		{
			return _privateRefuseAllProperty;
		}
	}

	public bool RefuseAll
	{
		get
		{
			return RefuseAllProperty.GetValue();
		}
		set
		{
			RefuseAllProperty.SetValue(value);
		}
	}

	/// <summary>
	/// These five handlers hold no logic of their own and forward to the friends page object on
	/// MainPageMgr's context. That object must exist when a click arrives.
	/// </summary>
	public void OnClickConfirmAddFriend()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickConfirmAddFriend();
	}

	public void OnClickCancelAddFriend()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickCancelAddFriend();
	}

	public void OnClickShowAddFriendPanel()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickShowAddFriendPanel();
	}

	public void OnClickOneKeyGetPower()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickOneKeyGetPower();
	}

	public void OnClickOneKeyGivePower()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageFriends.OnClickOneKeyGivePower();
	}

	/// <summary>
	/// Sends the refresh count as it was before the increment. For example, with curRefreshTimes 0
	/// the request carries refreshCount 0 and UserFriendMgr is left at 1.
	/// </summary>
	public void OnClickRefreshRecommend()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		UserFriendMgr userFriendMgr = DataSingleton<UserFriendMgr>.instance;
		int curRefreshTimes = userFriendMgr.curRefreshTimes;
		userFriendMgr.curRefreshTimes = curRefreshTimes + 1;
		dictionary.Add("refreshCount", curRefreshTimes);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7110", dictionary, true);
	}

	public void OnClickAgreeAll()
	{
		// The agree-all request uses targetUid -1 and type 1. The same values are stored as
		// strings on UserFriendMgr before SendRequest is called.
		if (AgreeAll)
		{
			DataSingleton<UserFriendMgr>.instance.targetUid = "-1";
			DataSingleton<UserFriendMgr>.instance.AllType = "1";
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("targetUid", -1);
			dictionary.Add("type", 1);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7103", dictionary, true);
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip("你目前没有任何玩家申请你为好友！");
		}
	}

	public void OnClickRefuseAll()
	{
		if (RefuseAll)
		{
			// refuseIds is reset only when there is at least one request. With an empty list, ids
			// from an earlier call stay in place.
			if (RequestAddFriends.Count >= 1)
			{
				DataSingleton<UserFriendMgr>.instance.refuseIds.Clear();
			}
			for (int i = 0; i < RequestAddFriends.Count; i++)
			{
				FriendItem item = RequestAddFriends.GetItem(i);
				// Only shown requests with a non-empty ID are collected, so hidden entries stay
				// out of refuseIds.
				if (item.IsShow && !string.IsNullOrEmpty(item.ID))
				{
					DataSingleton<UserFriendMgr>.instance.refuseIds.Add(item.ID);
				}
			}
			DataSingleton<UserFriendMgr>.instance.targetUid = "-1";
			// Refuse-all differs from agree-all only in using type 0 and in filling refuseIds
			// first.
			DataSingleton<UserFriendMgr>.instance.AllType = "0";
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("targetUid", -1);
			dictionary.Add("type", 0);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7103", dictionary, true);
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip("你目前没有任何玩家申请你为好友！");
		}
	}
}
