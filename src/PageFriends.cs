/*
 * Friends page with four tabs that rebuilds its row collections from UserFriendMgr data and sends
 * friend actions to the server. Awake registers the page and its context on MainPageMgr and
 * subscribes to the GetFriendsData and RequestAddFriend messages; OnDestroy removes both. A tab
 * click sets Context.TabState and calls GetFriendsData. UpdateDatas then filters the friend data
 * by that tab, builds new FriendItems, sorts them, and CopyList writes them into reused rows. Row
 * buttons on FriendItem call back into the handlers here, and each handler posts one request
 * through HttpRequestControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageFriends : TweenPage
{
    public PageFriendsContext Context;
    public UIPlayTween addFriendPanel;
	public UIInput input;
	public UIScrollView[] scrolViews;
	/// <summary>
	/// 1-based: OnPreBringIn clicks tabButtons[curTabState - 1], so the value must lie between 1
	/// and the number of tab buttons.
	/// </summary>
	public int curTabState = 1;

	protected override void Awake()
	{
		base.Awake();
        // FriendItem's click handlers find this page through this field, so it must be set before
        // any row is clicked.
        MonoSingleton<MainPageMgr>.instance.Context.pageFriends = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageFriendsCtx;
        Messenger<int, bool>.AddListener("GetFriendsData", GetFriendsData);
        Messenger<object>.AddListener("RequestAddFriend", RequestAddFriend);
	}

    void OnDestroy()
    {
        Messenger<int, bool>.RemoveListener("GetFriendsData", GetFriendsData);
        Messenger<object>.RemoveListener("RequestAddFriend", RequestAddFriend);
    }

    public void OnClickFriends()
    {
        // Clicking the active tab again returns early, so no reload and no scroll reset happen.
        if (Context.TabState == 1)
            return;
        Context.TabState = 1;
        GetFriendsData(1, true);
    }
    public void OnClickBlacks()
    {
        if (Context.TabState == 2)
            return;
        Context.TabState = 2;
        GetFriendsData(2, true);
    }
    public void OnClickRequest()
    {
        if (Context.TabState == 3)
            return;
        Context.TabState = 3;
        GetFriendsData(3, true);
    }
    public void OnClickRecommend()
    {
        if (Context.TabState == 4)
            return;
        Context.TabState = 4;
        GetFriendsData(4, true);
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
		// Triggers the tab button stored for curTabState. OnBringOut left TabState at 0, so none
		// of the tab handlers above returns early on this first click, and the tab always reloads
		// on entry.
		tabButtons[curTabState - 1].tabButton.OnClick();
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
        Context.TabState = 0;
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageFriends(false, 1);
    }

    void RefreshScrollViews()
    {
        foreach (UIScrollView item in scrolViews)
        {
            item.ResetPosition();
        }
    }

    /// <summary>
    /// The index chooses which collections are rebuilt. Which entries go into them is decided by
    /// Context.TabState inside UpdateDatas.
    /// </summary>
    public void GetFriendsData(int index, bool resetPos)
    {
        // Runs on every call, including when the messenger raises GetFriendsData.
        Messenger.Broadcast("RefreshRedPoints");
        if (index == 1)
        {
            UpdateDatas(Context.Friends, resetPos);
            UpdateDatas(Context.BlackLists, resetPos);
        }
        if (index == 2)
        {
            UpdateDatas(Context.BlackLists, resetPos);
        }
        if (index == 3)
        {
            UpdateDatas(Context.RequestAddFriends, resetPos);
            // CopyList sets HaveRequest during the UpdateDatas call just above, so the agree-all
            // and refuse-all flags follow the freshly built request list.
            if (Context.HaveRequest)
            { 
                Context.AgreeAll = true;
                Context.RefuseAll = true;
            }
            else
            { 
                Context.AgreeAll = false;
                Context.RefuseAll = false;
            }
        }
        if (index == 4)
        {
            UpdateDatas(Context.RecommendList, resetPos);
        }
    }
    void UpdateDatas(EZData.Collection<FriendItem> collection, bool resetPos)
    {
        if (resetPos)
        {
            RefreshScrollViews();
        }
        List<FriendItem> fis = new List<FriendItem>();
        for (int i = 0; i < collection.Count; i++)
        {
            // Every existing row is hidden first. CopyList re-shows only the rows it writes, so
            // rows past the new list length stay hidden.
            collection.GetItem(i).IsShow = false;
        }
        // The recommendations tab reads recommendList; every other tab reads IdDataDic.
        Dictionary<string, Dictionary<string, string>> friendData = Context.TabState == 4 ?
            DataSingleton<UserFriendMgr>.instance.recommendList :
            DataSingleton<UserFriendMgr>.instance.IdDataDic;
        foreach (var data in friendData)
        {
            Dictionary<string, string> pairs = data.Value;
            // Entries with a team key appear only on tabs 1 and 2: team "0" only on tab 1, "1"
            // only on tab 2, and any other team value on both. Entries without a team key appear
            // only on tabs 3 and 4. For example, team "1" with TabState 1 is skipped by the second
            // check.
            if (pairs.ContainsKey(UserFriendKey.team.ToString()))
            {
                if (Context.TabState == 3
                    || Context.TabState == 4)
                {
                    continue;
                }
                if(pairs[UserFriendKey.team.ToString()] == "0"
                    && Context.TabState != 1)
                {
                    continue;
                }
                if (pairs[UserFriendKey.team.ToString()] == "1"
                    && Context.TabState != 2)
                {
                    continue;
                }
            }
            else
            {
                if (Context.TabState != 3
                    && Context.TabState != 4)
                {
                    continue;
                }
            }

            FriendItem fi = new FriendItem();
            fi.IsShow = true;
            // From here, the uid, head, recharge, curSword, nickname, exp, userTitle, logintime1,
            // online and logintime entries are read with no ContainsKey check. An entry missing
            // any of them throws KeyNotFoundException.
            fi.ID = pairs[UserFriendKey.uid.ToString()].ToString();
            string headimgId = pairs[UserFriendKey.head.ToString()].ToString();
            fi.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headimgId, HeroIconInfor.HeroIcon);
            fi.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headimgId, HeroIconInfor.HeroBg);
            fi.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headimgId, HeroIconInfor.HeroBox);
            int vipLv = DataSingleton<VipMgr>.instance.VipLevel(pairs[UserFriendKey.recharge.ToString()].ToString());
            if (vipLv == 0)
            {
                fi.Vip = "VIPNO";
            }
            else
            {
                fi.Vip = vipLv <= 9 ? string.Format("vip0{0}", vipLv) : string.Format("vip{0}", vipLv);
            }
            fi.FightVal = pairs[UserFriendKey.curSword.ToString()].ToString();
            fi.UserName = pairs[UserFriendKey.nickname.ToString()].ToString();
            // Level text is "LV" followed by the level ExpMgr derives from the parsed exp value.
            fi.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(pairs[UserFriendKey.exp.ToString()].ToString())));
            fi.Socaity = DataSingleton<LocalizationMgr>.instance.GetValue("无");
            fi.State = Context.TabState;
            string userTitle = pairs[UserFriendKey.userTitle.ToString()].ToString();
            // A title id of "0" gives an empty title. Any other id is looked up in TitleMgr for
            // its name and through Tools for its color.
            if (userTitle != "0")
            {
                fi.title = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(userTitle, TitleKey.name);
                fi.TitleColor = Tools.GetTitleColorListByTitleId(userTitle);
            }
            else
                fi.title = string.Empty;
            if (pairs.ContainsKey(UserFriendKey.recedPower.ToString()))
            {
                fi.GetPowerState = int.Parse(pairs[UserFriendKey.recedPower.ToString()]);
                fi.SendPowerState = int.Parse(pairs[UserFriendKey.givePower.ToString()]);
            }
            fi.lastLoginTime = long.Parse(pairs[UserFriendKey.logintime1.ToString()].ToString());
            fi.IsOnline = pairs[UserFriendKey.online.ToString()].ToString() == "1";
            // Offline rows pass the logintime text as the format argument for the label, while
            // sorting uses the parsed logintime1.
            fi.LastOnlineTime = fi.IsOnline ? DataSingleton<LocalizationMgr>.instance.GetValue("在线") : DataSingleton<LocalizationMgr>.instance.GetValue("{0}登录", pairs[UserFriendKey.logintime.ToString()].ToString());
            fis.Add(fi);
        }
        fis.Sort(CompareFriendItem);
        CopyList(collection, fis);
    }

    /// <summary>
    /// Reuses existing rows by index and appends a new FriendItem only when the list is longer;
    /// rows are never removed. With 5 rows and 3 results, rows 0 to 2 are overwritten and rows 3
    /// and 4 stay hidden.
    /// </summary>
    void CopyList(EZData.Collection<FriendItem> collection, List<FriendItem> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            FriendItem item = null;
            if (i < collection.Count)
            {
                item = collection.GetItem(i);
            }
            else
            {
                item = new FriendItem();
                collection.Add(item);
            }
            Copy(list[i], item);
        }
        // Summary labels come from the list length, and only for the current TabState; tab 4 sets
        // none. On tab 1 the power text is GetPowerLimit minus the parsed curGetPowerCount, over
        // GetPowerLimit. With a limit of 10 and 3 used, it shows "7/10".
        if (Context.TabState == 1)
        {
            Context.FriendCount = string.Format("{0}/{1}", list.Count, Constant.MaxFriendCount);
            Context.TodayGetPowerTime = string.Format("{0}/{1}", Constant.GetPowerLimit - int.Parse(DataSingleton<UserFriendMgr>.instance.curGetPowerCount), Constant.GetPowerLimit);
            Context.HaveFriend = list.Count != 0;
        }
        if (Context.TabState == 2)
        {
            Context.HaveBlack = list.Count != 0;
            Context.BlackCount = string.Format("{0}/{1}", list.Count, Constant.MaxBlackListCount);
        }
        if (Context.TabState == 3)
        {
            Context.HaveRequest = list.Count != 0;
        }
    }

    /// <summary>
    /// Copies every bound value except Heros. IsShow is forced to true rather than copied.
    /// </summary>
    void Copy(FriendItem source, FriendItem target)
    {
        target.IsShow = true;
        target.IsOnline = source.IsOnline;
        target.lastLoginTime = source.lastLoginTime;
        target.LastOnlineTime = source.LastOnlineTime;
        target.GetPowerState = source.GetPowerState;
        target.SendPowerState = source.SendPowerState;
        target.ID = source.ID;
        target.Icon = source.Icon;
        target.Vip = source.Vip;
        target.FightVal = source.FightVal;
        target.UserName = source.UserName;
        target.Level = source.Level;
        target.Socaity = source.Socaity;
        target.State = source.State;
        target.HeroBg = source.HeroBg;
        target.HeroBox = source.HeroBox;
        target.title = source.title;
        target.TitleColor = source.TitleColor;
    }

    /// <summary>
    /// Online rows come first. Among online rows, higher FightVal comes first; among offline rows,
    /// later lastLoginTime comes first. Ties go to the smaller numeric ID. For example, two online
    /// rows with FightVal 500 and 800 put the 800 row first. ID must parse as an int whenever a tie
    /// reaches it.
    /// </summary>
    int CompareFriendItem(FriendItem fi1, FriendItem fi2)
    {
        if(fi1.IsOnline && !fi2.IsOnline)
        {
            return -1;
        }
        if (!fi1.IsOnline && fi2.IsOnline)
        {
            return 1;
        }
        if (fi1.IsOnline && fi2.IsOnline)
        {
            int fv1 = int.Parse(fi1.FightVal);
            int fv2 = int.Parse(fi2.FightVal);
            if (fv1 > fv2)
            {
                return -1;
            }
            else if (fv1 < fv2)
            {
                return 1;
            }
        }
        else
        {
            if (fi1.lastLoginTime > fi2.lastLoginTime)
            {
                return -1;
            }
            else if (fi1.lastLoginTime < fi2.lastLoginTime)
            {
                return 1;
            }
        }
        int id1 = int.Parse(fi1.ID);
        int id2 = int.Parse(fi2.ID);
        if (id1 < id2)
        {
            return -1;
        }
        else if (id1 > id2)
        {
            return 1;
        }
        return 0;
    }
    #region button event
    /// <summary>
    /// Listener for RequestAddFriend. It only logs and ignores the payload.
    /// </summary>
    public void RequestAddFriend(object datas)
    {
        Debuger.Log("请求加好友成功！");
    }
    /// <summary>
    /// Sends the panel's input text as searchText. OnClickRecomFriend reuses the same request code
    /// with a row ID instead.
    /// </summary>
    public void OnClickConfirmAddFriend()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("searchText", input.value);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7102", data, true);
    }

    public void OnClickCancelAddFriend()
    {
        addFriendPanel.Play(false);
    }

    public void OnClickShowAddFriendPanel()
    {
        addFriendPanel.Play(true);
    }

    /// <summary>
    /// The four power handlers share one request code and differ by type. Types "4" and "2" carry
    /// no target; types "3" and "1" add the row's targetUid.
    /// </summary>
    public void OnClickOneKeyGetPower()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", "4");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7106", data, true);
    }

    public void OnClickOneKeyGivePower()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", "2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7106", data, true);
    }

    public void OnClickGetPower(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        data.Add("type", "3");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7106", data, true);
    }

    public void OnClickSendPower(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        data.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7106", data, true);
    }

    public void OnClickLookInfo(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        data.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("好友信息"));
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", data, true);
    }

    /// <summary>
    /// Shares its request code with OnClickToBlackList; this handler sends type "2" and that one
    /// sends "1".
    /// </summary>
    public void OnClickRemoveBlackList(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        data.Add("type", "2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7105", data, true);
    }

    public void OnClickPrivateChat()
    {
        
    }
    public void OnClickRecomFriend(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("searchText", fi.ID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7102", data, true);
        // Called right after sending, without waiting for the response.
        DataSingleton<UserFriendMgr>.instance.HandleOneRecData(fi.ID);
    }

    public void OnClickDeleteFriend(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7109", data, true);
    }

    public void OnClickToBlackList(FriendItem fi)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", fi.ID);
        data.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7105", data, true);
    }

    /// <summary>
    /// Agree and refuse both set UserFriendMgr.targetUid to "1" before sending, then differ only in
    /// type: "1" here and "0" in OnClickRefuse.
    /// </summary>
    public void OnClickAgree(FriendItem fi)
    {
		DataSingleton<UserFriendMgr>.instance.targetUid = "1";
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("targetUid", fi.ID);
		data.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7103", data, true);
    }

    public void OnClickRefuse(FriendItem fi)
    {
        DataSingleton<UserFriendMgr>.instance.targetUid = "1";
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("targetUid", fi.ID);
		data.Add("type", "0");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7103", data, true);
    }
    #endregion

	public override string GetPageName ()
	{
		return DataSingleton<LocalizationMgr>.instance.GetValue ("好友");
	}
}
