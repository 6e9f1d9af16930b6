/*
 * Drives the PVP arena page: it fills a shared page context with the ranking list, the player's
 * own entry, the top-three champion entries, the defence team icons, the challenge count, the
 * recovery countdown and the cooldown, and handles the challenge, buy and reset buttons. Awake
 * binds the page to the main page manager's context and subscribes to messenger events, which
 * OnDestroy unsubscribes one for one. Server replies come back through those events (log lists,
 * champion ranks, team changes, bought attempts) and trigger the matching refresh. OnPreBringIn
 * rebuilds everything, and Update recomputes the timers about once per second. RefreshItems must
 * run before DelayResetPos and RefreshTeam, because it sets myRankIndex and curItem.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PagePvp : TweenPage
{
	/// <summary>
	/// Page state shared with the main page manager and read by the UI; it is taken from the
	/// manager in Awake, so no other method may run before Awake.
	/// </summary>
	private PagePvpContext Context;
	public UIPlayTween infoTween, matchTween, championTween;
	public GameObject leftModel, rightModel;
	public UIGrid leftGrid, rightGrid;
	public UIPlayTween playTween;
    public UIScrollView scroll;
    public UIPlayTween logTween;
    public UIScrollView logScroll;
    /// <summary>
    /// True while the rank chest tween sits in its closed state; OpenRankChest plays the tween only
    /// when this flag changes.
    /// </summary>
    private bool OpenChest = true;
    /// <summary>
    /// One-based position of the player's entry in the order RefreshItems walked the ranking
    /// dictionary. It keeps its old value, initially 0, if the player is not found.
    /// </summary>
    private int myRankIndex;
    /// <summary>
    /// The player's own ranking item from the last RefreshItems, later updated by RefreshTeam.
    /// </summary>
    private PvpItem curItem;
    /// <summary>
    /// Time.time of the last timer refresh in Update.
    /// </summary>
    private float lastRefreshCdTime = 0;
    /// <summary>
    /// Cooldown seconds cached by SetCdTime and checked by OnClickPlay before it opens a fight.
    /// </summary>
    private int remainTime;

    /// <summary>
    /// Toggle used by ShowTeamInfo: it decides whether a show request copies a team or only flips
    /// the flag back.
    /// </summary>
    private bool LoadDataFirst = true;
	
	/// <summary>
	/// Plain record of hero id, fight value and hid, ordered by ChampionDataCompare.
	/// </summary>
	public class ChampionItemData
	{
		public string hid;
		public int id;
		public int fightVal;
	}

	/// <summary>
	/// Registers this page in the main page context, then subscribes handlers.
	/// "RefreshChampionTeam" carries a rank list and goes to the overload of RefreshChampionItems
	/// that takes one, while "RefreshChampionItems" goes to the overload without arguments.
	/// </summary>
	protected override void Awake()
	{
        base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pagePvp = this;
		Context = MonoSingleton<MainPageMgr>.instance.Context.pagePvpCtx;

		Messenger<PosType>.AddListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.AddListener("RefreshPvpTeam", RefreshTeam);
		Messenger<List<object>>.AddListener("RefreshChampionTeam", RefreshChampionItems);
		Messenger.AddListener("RefreshChampionItems", RefreshChampionItems);
		Messenger.AddListener("OnPvpBuyTimes", OnPvpBuyTimes);
		Messenger.AddListener("GetPvp50Reward", GetPvp50Reward);
		Messenger.AddListener("UpdateSummonerInformation", UpdateSummonerInformation);
        Messenger<List<object>>.AddListener("GetPvpLog", GetPvpLog);
        Messenger.AddListener("PvpFightFive", PvpFightFive);
	}

    /// <summary>
    /// Checks the stored pvpcount before sending request 2069 with the target uid under "tuid".
    /// With zero attempts it shows a tip and sends nothing.
    /// </summary>
    public void OnClickFightFive(string uid) {
        int curCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + "")); 
        if (curCount < 1) {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip("挑战次数不足！");
            return; 
        }
        Dictionary<string, object> requestData = new Dictionary<string, object>();
        requestData.Add("tuid", uid);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2069", requestData);
    }

    /// <summary>
    /// Sends a heartbeat with the flag set to true before the page leaves the screen.
    /// </summary>
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }

    /// <summary>
    /// Resets the log scroll and plays the log panel in, then wraps each received entry's ToString
    /// in a visible log item. Tools.CopyContextList then moves the whole batch into
    /// Context.LogList.
    /// </summary>
    private void GetPvpLog(List<object> list)
    {
        logScroll.ResetPosition();
        logTween.Play(true);

        List<GodPvpFightLogItem> tempList = new List<GodPvpFightLogItem>();
        for (int i = 0; i < list.Count; i++)
        {
            GodPvpFightLogItem temp = new GodPvpFightLogItem();
            temp.IsShow = true;
            temp.LContent = list[i].ToString();
            tempList.Add(temp);
        }

        Tools.CopyContextList(tempList, Context.LogList);
    }

    /// <summary>
    /// Plays the chest tween forward on open and backward on close, but only when the state
    /// actually changes, so repeated calls with the same argument do not replay it. A missing
    /// playTween just skips the animation, while the flag still changes.
    /// </summary>
    public void OpenRankChest(bool IsOpen)
    {
        if (IsOpen)
        {
            if (OpenChest)
            {
                OpenChest = false;

                if (playTween)
                {
                    playTween.Play(true);
                }
            }
        }
        else
        {
            if (!OpenChest)
            {
                OpenChest = true;

                if (playTween)
                {
                    playTween.Play(false);
                }
            }
        }
    }
	/// <summary>
	/// Loads the rule text from the "pvpRole.txt" config entry and builds one PvpRankReward per row
	/// of the rank reward table. Each reward is added to the collection first and its title,
	/// diamond, coin and gold strings are filled in afterwards.
	/// </summary>
	private void Start()
	{
		Context.pagePvpRuleContext.Content = MonoSingleton<FirstInitData>.instance.ConfigDatas["pvpRole.txt"].ToString();

		foreach(Dictionary<string, string> rewardDic in DataSingleton<RankRewardMgr>.instance.IdDataDic.Values)
		{
			PvpRankReward temp = new PvpRankReward();
			Context.pagePvpRuleContext.RankRewardCollection.Add(temp);
			temp.RankTitle = rewardDic[RankRewardKey.rankName.ToString()];
			temp.Diam = rewardDic[RankRewardKey.diam.ToString()];
			temp.Coin = rewardDic[RankRewardKey.coin.ToString()];
			temp.Gold = rewardDic[RankRewardKey.gold.ToString()];
		}
	}


    /// <summary>
    /// Handler for "PvpFightFive": rewrites the "current/max" attempts label, then rebuilds the
    /// ranking items so buttons and counts match the new pvpcount.
    /// </summary>
    private void PvpFightFive(){
        int curCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + "")); 

        Context.PvpCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + "") + "/" + DataSingleton<ConstantMgr>.instance.GetValue("pvp_maxCount");
        RefreshItems();
    }

	private void OnDestroy()
	{
        Messenger<PosType>.RemoveListener("ChangeHeroTeam", ChangeHeroTeam);
        Messenger.RemoveListener("RefreshPvpTeam", RefreshTeam);
		Messenger<List<object>>.RemoveListener("RefreshChampionTeam", RefreshChampionItems);
        Messenger.RemoveListener("RefreshChampionItems", RefreshChampionItems);
		Messenger.RemoveListener("OnPvpBuyTimes", OnPvpBuyTimes);
		Messenger.RemoveListener("GetPvp50Reward", GetPvp50Reward);
		Messenger.RemoveListener("UpdateSummonerInformation", UpdateSummonerInformation);
        Messenger<List<object>>.RemoveListener("GetPvpLog", GetPvpLog);
        Messenger.RemoveListener("PvpFightFive", PvpFightFive);
	}

	private void UpdateSummonerInformation()
	{
	}

	/// <summary>
	/// Clears the reward state once the top-50 reward has been taken.
	/// </summary>
	private void GetPvp50Reward()
	{
		Context.GetReweardState = false;
	}

	
	/// <summary>
	/// Sends request 2014 and marks Pvp50State as "2", the value that makes RefreshItems set
	/// GetReweardState to false.
	/// </summary>
	private void GetPvpEnemys()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2014");
		DataSingleton<RankRewardMgr>.instance.Pvp50State = "2";
	}

	/// <summary>
	/// Order matters here: RefreshItems sets myRankIndex and curItem before the champion and team
	/// views are filled, and DelayResetPos reads myRankIndex. If the tutorial's last step is
	/// "pvp_5", the "pvpStore_1" event is raised.
	/// </summary>
	protected override void OnPreBringIn()
	{
        base.OnPreBringIn();

        Debuger.Log("Pagepvp OnPreBringIn");

		RefreshItems();
		ShowChampionInfo();
		RefreshTeamIcons();
		RefreshChampionItems(DataSingleton<PvpUserRolesMgr>.instance.ranks);

		if(MonoSingleton<TeachManager>.instance.lastStepId == "pvp_5")
		{
			MonoSingleton<TeachManager>.instance.ReceiveEvent("pvpStore_1");
		}

       StartCoroutine(DelayResetPos());
	}

    /// <summary>
    /// Waits one frame, then scrolls the ranking toward the player. For myRankIndex 0 to 3 the move
    /// is a fixed -1931. For 4 to 14 it is -166*(14-index)-120; for example, index 10 gives
    /// -166*4-120 = -784. For index 15 and above only the reset happens.
    /// </summary>
    private IEnumerator DelayResetPos()
    {
        yield return null;
        scroll.ResetPosition();
        if (myRankIndex <= 3)
        {
            scroll.MoveRelative(new Vector3(0, -1931));
        }
        else if (myRankIndex < 15)
        {
            scroll.MoveRelative(new Vector3(0, -166 * (14 - myRankIndex) - 120));
        }
    }
    public void OnClickCloseLog()
    {
        logTween.Play(false);
    }

	/// <summary>
	/// Calls ShowTeamGrid with true and then false. Tracing ShowTeamInfo over the three champions
	/// leaves IsShowTeamInfo false, the team collection empty and LoadDataFirst true.
	/// </summary>
	protected override void OnBringIn()
	{
        base.OnBringIn();

		ShowTeamGrid(true);
		ShowTeamGrid(false);
	}

    /// <summary>
    /// Runs only while pvpcount is below the pvp_maxCount constant. The next recovery moment is the
    /// server's recoverTime in milliseconds after the local-time epoch plus pvp_recoveryTime
    /// seconds, and the label shows the time left to it against the server clock. Once that moment
    /// has passed, request 2068 is sent, on every tick until the data changes. At the cap the label
    /// is empty. Separately, the buy prompt shows only when the count is exactly 0.
    /// </summary>
    private void UpdateBackTime()
    {
        int curCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + ""));
        if (curCount < DataSingleton<ConstantMgr>.instance.GetValue("pvp_maxCount"))
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            long recoverTime = long.Parse(DataSingleton<PvpUserRolesMgr>.instance.recoverTime);
            DateTime recoverTimeD = startTime.AddMilliseconds(recoverTime).AddSeconds((double)DataSingleton<ConstantMgr>.instance.GetValue("pvp_recoveryTime"));
            DateTime curServerTime = startTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
            Context.PvpBackTime = "(" + Tools.GetTimeFormat(recoverTimeD, curServerTime) + ")";
            if (recoverTimeD < curServerTime)
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2068");
            }
        }
        else
        {
            Context.PvpBackTime = string.Empty;
        }

        if (curCount == 0)
        {
            Context.IsShowBuyNumber = true;
        }
        else
        {
            Context.IsShowBuyNumber = false;
        }
    }

    /// <summary>
    /// Rebuilds the ranking list from the PvpUserMgr dictionary, reusing existing PvpItems where
    /// possible and adding new ones only when a column runs short. Entries alternate between
    /// columns: entries 1, 3, 5 go left and 2, 4, 6 go right. Reward state and tip come from
    /// Pvp50State: "2" disables the reward, and "1" shows the claimable tip. The player's own entry
    /// is overwritten with local user data, and afterwards a tutorial button is attached near the
    /// player.
    /// </summary>
    public void RefreshItems()
    {
        Debuger.Log("RefreshItems");
        Context.PvpCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + "") + "/" + DataSingleton<ConstantMgr>.instance.GetValue("pvp_maxCount");
        Context.RankRewardList.Clear();

        if (DataSingleton<RankRewardMgr>.instance.Pvp50State == "2")
        {
            Context.GetReweardState = false;
        }
        else
        {
            Context.GetReweardState = true;
        }

        if (DataSingleton<RankRewardMgr>.instance.Pvp50State == "1")
        {
            Context.CangetRewardTip = DataSingleton<LocalizationMgr>.instance.GetValue("可领取");
        }
        else
        {
            Context.CangetRewardTip = DataSingleton<LocalizationMgr>.instance.GetValue("首次进入前50名可领取");
        }

        Dictionary<string, Dictionary<string, string>> roleDic = null;
        
        int count = 0;
        int leftCount = 0;
        int rightCount = 0;
        // Stays at int.MaxValue until the player's entry is reached, so ShowFive can only be true
        // for entries walked after the player that rank lower, that is, with a larger rank number.
        var seekRank=int.MaxValue;
        foreach (KeyValuePair<string, Dictionary<string, string>> idDataKV in DataSingleton<PvpUserMgr>.instance.IdDataDic)
        {
            Dictionary<string, string> idDataDic = idDataKV.Value;
            string uID = idDataDic[UserKey.uid + ""];
            PvpItem pvpItem = null;
            if (count % 2 == 0)
            {
                if (leftCount < Context.LeftCollection.Count)
                {
                    pvpItem = Context.LeftCollection.GetItem(leftCount);
                }
                else
                {
                    pvpItem = new PvpItem();
                    Context.LeftCollection.Add(pvpItem);
                }
                ++leftCount;
            }
            else
            {
                if (rightCount < Context.RightCollection.Count)
                {
                    pvpItem = Context.RightCollection.GetItem(rightCount);
                }
                else
                {
                    pvpItem = new PvpItem();
                    Context.RightCollection.Add(pvpItem);
                }
                ++rightCount;
            }
            ++count;

            pvpItem.IsMe = false;
            pvpItem.uid = uID;
            string heroModel = string.Empty;

            if (idDataDic.ContainsKey(UserKey.head + ""))
            {
                string idDataHeadValue = idDataDic[UserKey.head + ""];
                pvpItem.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(idDataHeadValue, HeroIconInfor.HeroIcon);
                pvpItem.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(idDataHeadValue, HeroIconInfor.HeroBg);
                pvpItem.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(idDataHeadValue, HeroIconInfor.HeroBox);
                if (idDataHeadValue.Contains("&"))
                {
                    heroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(idDataHeadValue.Split('&')[1], HeroSkinKey.model);
                }
                pvpItem.HeroModel = string.Empty;
                pvpItem.HeroModel = heroModel;
            }
            pvpItem.Rank = int.Parse(idDataDic[PvpUserKey.rank + ""]);
            // Uids below 10000000 take their displayed name from the rank reward table's robotName
            // entry for their rank instead of the nickname field.
            if (int.Parse(uID) < 10000000)
            {
                pvpItem.Name = DataSingleton<RankRewardMgr>.instance.GetRankingReward(pvpItem.Rank, RankRewardKey.robotName);
            }
            else
            {
                pvpItem.Name = idDataDic[UserKey.nickname + ""];
            }
            pvpItem.FightVal = idDataDic["pvpSword"];

            int exp = int.Parse(idDataDic[UserKey.exp + ""]);
            pvpItem.Level = "Lv." + DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
            // The quick-fight label shows min(pvpcount, 5), raised to 1 when the count is zero.
            // For example, 3 gives "战3次", and 0 or 7 give 1 and 5.
            var curCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + ""));
            var showTime = curCount<5?curCount:5;
            if (showTime == 0)
            {
                showTime = 1;
            }
            pvpItem.ShowFive =seekRank<pvpItem.Rank;
            pvpItem.FastFightNum = DataSingleton<LocalizationMgr>.instance.GetValue("战{0}次",showTime);
            pvpItem.ShowFightBtn = true;

            // Other players' heroes come from PvpUserRolesMgr; for the player's own entry this is
            // switched to UserRolesMgr below.
            roleDic=DataSingleton<PvpUserRolesMgr>.instance.IdDataDic;

            // The player's own entry is rebuilt from local data (nickname, defence fight value,
            // exp, max rank) and mirrored into Context.MyItem. The reward preview for the current
            // rank and, unless rank is 1, the next target rank is filled too, and the fight button
            // is hidden.
            if (uID == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + ""))
            {
                pvpItem.IsMe = true;
                curItem = pvpItem; 
                // count has already been incremented, so this is the one-based position.
                myRankIndex = count;
                Context.MyItem.uid = pvpItem.uid = uID;
                heroModel = string.Empty;
                if (idDataDic.ContainsKey(UserKey.head + ""))
                {
                    string pvpUserInfo = idDataDic[UserKey.head + ""];
                    pvpItem.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(pvpUserInfo, HeroIconInfor.HeroIcon);
                    pvpItem.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(pvpUserInfo, HeroIconInfor.HeroBg);
                    pvpItem.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(pvpUserInfo, HeroIconInfor.HeroBox);
                    if (pvpUserInfo.Contains("&"))
                    {
                        heroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(pvpUserInfo.Split('&')[1], HeroSkinKey.model);
                    }
                    pvpItem.HeroModel = string.Empty;
                    pvpItem.HeroModel = heroModel;
                }
                Context.MyItem.Name = pvpItem.Name = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname + "");
                Context.MyItem.FightVal = pvpItem.FightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos) + "";
                exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + ""));

                Context.MyItem.Level = pvpItem.Level = "Lv." + DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
                Context.MyItem.Rank = pvpItem.Rank = int.Parse(idDataDic[PvpUserKey.rank + ""]);
              seekRank = pvpItem.Rank;
                Context.MyItem.HighestRank = pvpItem.HighestRank = DataSingleton<UserMgr>.instance.GetValue(UserKey.maxrank + "");

                Context.MyItem.CGoldCoin = pvpItem.CGoldCoin = DataSingleton<RankRewardMgr>.instance.GetRankingReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.gold);
                Context.MyItem.CDiamous = pvpItem.CDiamous = DataSingleton<RankRewardMgr>.instance.GetRankingReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.diam);
                Context.MyItem.CWZB = pvpItem.CWZB = DataSingleton<RankRewardMgr>.instance.GetRankingReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.coin);

                Context.MyItem.HaveTargetReward = pvpItem.HaveTargetReward = pvpItem.Rank != 1;
                if (pvpItem.HaveTargetReward)
                {
                    Context.MyItem.TGoldCoin = pvpItem.TGoldCoin = DataSingleton<RankRewardMgr>.instance.GetTargetRankReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.gold);
                    Context.MyItem.TDiamous = pvpItem.TDiamous = DataSingleton<RankRewardMgr>.instance.GetTargetRankReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.diam);
                    Context.MyItem.TWZB = pvpItem.TWZB = DataSingleton<RankRewardMgr>.instance.GetTargetRankReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.coin);
                    
					Context.MyItem.TargetTip = pvpItem.TargetTip = DataSingleton<LocalizationMgr>.instance.GetValue(
						"到达{0}名可以获得以下奖励",
						DataSingleton<RankRewardMgr>.instance.GetTargetRankReward(int.Parse(idDataDic[PvpUserKey.rank + ""]), RankRewardKey.rank));
                }

                Context.MyItem.ShowFightBtn = pvpItem.ShowFightBtn = false;
                roleDic=DataSingleton<UserRolesMgr>.instance.IdDataDic;
            }

            // Hero icons are rebuilt from scratch each time. Every role whose uid matches becomes
            // one HeroBottomCtx, shared with MyItem when the entry is the player's.
            pvpItem.HeroItemCollection.Clear();
            if (pvpItem.IsMe)
            {
                Context.MyItem.HeroItemCollection.Clear();
            }
	        foreach (Dictionary<string, string> roleData in roleDic.Values)
	        {
                if (roleData[UserRolesKey.uid + ""] == uID)
                {
                    HeroBottomCtx hbc = new HeroBottomCtx();                    

                    NSetHeroItem(hbc, roleData);
                    pvpItem.HeroItemCollection.Add(hbc);
                    if (pvpItem.IsMe)
                    {
                        Context.MyItem.HeroItemCollection.Add(hbc);
                    }
                }
            }
        }


        UIGrid grid;
        // Picks the opposite column's grid and its child myRankIndex/2-1. In the alternating fill
        // this is the entry just before the player. For example, index 4 (right column) selects
        // left child 1, which is entry 3. Index 5 (left column) selects right child 1, which is
        // entry 4. Indexes below 2 are skipped, and a TeachGUIButton "pvp_tz1" is added only if
        // none exists yet.
        if (myRankIndex % 2 == 0)
        {
            grid = leftGrid;
        }
        else
        {
            grid = rightGrid;
        }
        if (grid != null && grid.transform.childCount > 0&&myRankIndex>=2)
        {
            var teach = grid.transform.GetChild((myRankIndex)/2-1);
            var ob=teach.GetComponentInChildren<NguiOnClickBinding>();
            if (ob != null)
            {
                if (ob.GetComponent<TeachGUIButton>() == null)
                {
                    var cmp = ob.gameObject.AddComponent<TeachGUIButton>();
                    cmp.buttonID = "pvp_tz1";
                }
                else
                {
                    Debuger.Log("已经存在teachGuiButton");
                }

            }
	    }

    }

    /// <summary>
    /// Shows the press tip above the item, keyed by its CID.
    /// </summary>
    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }

	/// <summary>
	/// More than one ranking entry shows the normal left model. With one entry or none, the right
	/// model is shown and the player's own head, level (user exp table) and nickname fill the
	/// champion fields.
	/// </summary>
	private void ShowChampionInfo()
	{
		if(DataSingleton<PvpUserMgr>.instance.IdDataDic.Count > 1)
		{
			Context.IsChampion = false;
			leftModel.SetActive(true);
			rightModel.SetActive(false);
		}
		else
		{
			rightModel.SetActive(true);
			leftModel.SetActive(false);

			Context.IsChampion = true;
			Context.ChampionIcon = DataSingleton<UserMgr>.instance.GetValue(UserKey.head + "");
			int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp + ""));
			int level = DataSingleton<ExpMgr>.instance.GetLevelByExp(exp, ExpKey.userExp);
			Context.ChampionLv = level + "";
			Context.ChampionName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname + "");
		}
	}

    /// <summary>
    /// Throttles UpdateBackTime and SetCdTime to roughly once per second.
    /// </summary>
    private void Update()
    {
        // The comparison is strict and lastRefreshCdTime starts at 0, so the first refresh waits
        // until Time.time passes 1 second.
        if (Time.time - lastRefreshCdTime > 1.0f)
        {
            lastRefreshCdTime = Time.time;
            UpdateBackTime();
            SetCdTime();
        }
    }

    /// <summary>
    /// Caches the cooldown in remainTime for OnClickPlay and formats it for the label. At zero the
    /// reset button hides. Otherwise it shows only when the VIP pvpCdOpen total is not "0"; in that
    /// case the flag keeps its previous value.
    /// </summary>
    private void SetCdTime()
    {
        remainTime = DataSingleton<UserMgr>.instance.GetPvpCD();
        Context.PvpCd = Tools.FormatSecond(remainTime);
        if (remainTime == 0)
        {
            Context.IsShowResetBtn = false;
        }
        else if (DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.pvpCdOpen) != "0")
        {
            Context.IsShowResetBtn = true;
        }



    }

	public override void OnClickBack()
	{
        MonoSingleton<MainPageMgr>.instance.BringPvpPage(false);
	}

	/// <summary>
	/// Runs only while the page is shown; it refreshes the defence icons and the player's ranking
	/// fight value.
	/// </summary>
	private void RefreshTeam()
	{
        if (IsShow)
        {
            RefreshTeamIcons();

            curItem.FightVal = DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos) + "";//战斗布局改变了，需要刷新排行榜战力值
        }
    }

    /// <summary>
    /// Gates a challenge in order: rank rule, attempts, cooldown. The rank rule blocks a target
    /// ranked 1 to 3 when the player is more than one place behind it. For example, player 5
    /// against 3 is blocked, player 4 against 3 is allowed, and player 10 against 8 is allowed.
    /// With no attempts the buy dialog opens instead, and with cooldown left the reset dialog opens
    /// instead.
    /// </summary>
    public void OnClickPlay(string uid)
    {
        int playUserRank = GetRank(uid);
        if (Context.MyItem.Rank - playUserRank > 1 && playUserRank < 4)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("荣耀之巅需要先达到第四名后依次挑战！"));
            return;
        }

        int curCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.pvpcount + ""));
        if (curCount <= 0)
        {
            OnClickBuyPvpTime();
            return;
        }
        if (remainTime > 0)
        {
            OnClickResetPvpCD();
            return;
        }
        MonoSingleton<MainPageMgr>.instance.BringPvpFightPage(true, PosType.defpos, GameType.PVP, uid);
    }

    /// <summary>
    /// Linear search of both columns by uid. It returns 0 when the uid is not listed, which
    /// OnClickPlay treats as a top-three rank.
    /// </summary>
    private int GetRank(string uid)
    {
        for (int i = 0; i < Context.LeftCollection.Count; ++i)
        {
            PvpItem item = Context.LeftCollection.GetItem(i);
            if (item.uid == uid)
            {
                return item.Rank;
            }
        }

        for (int i = 0; i < Context.RightCollection.Count; ++i)
        {
            PvpItem item = Context.RightCollection.GetItem(i);
            if (item.uid == uid)
            {
                return item.Rank;
            }
        }

        return 0;
    }

    public void OnClickInfo(bool isBringIn)
	{
        infoTween.Play(isBringIn);
	}

	/// <summary>
	/// Always leaves exactly three ChampionItems. It collects the player's roles at defence
	/// positions 1 to 3, passes them through Tools.GetHeroDefData, and fills one item per returned
	/// hero. Slots beyond the list are hidden with an empty model.
	/// </summary>
	public void RefreshChampionItems()
	{
		Context.ChampionItems.Clear();

		List<DefRankData> dataList = new List<DefRankData>();
		foreach(KeyValuePair<string, Dictionary<string, string>> idDataKV in DataSingleton<UserRolesMgr>.instance.IdDataDic)
		{
			if(idDataKV.Value[UserRolesKey.defpos.ToString()] == "1" || idDataKV.Value[UserRolesKey.defpos.ToString()] == "2" || idDataKV.Value[UserRolesKey.defpos.ToString()] == "3")
			{
				DefRankData roleData = new DefRankData();
				roleData.defpos = int.Parse(idDataKV.Value[UserRolesKey.defpos.ToString()]);
				roleData.HeroId = idDataKV.Value[UserRolesKey.id.ToString()];
				dataList.Add(roleData);
			}
		}
			
		dataList = Tools.GetHeroDefData(dataList);

		for (int i = 0; i < 3; ++i)
		{
			PvpItem tempItem = new PvpItem();
			if (dataList.Count > i)
			{
				string heroID = dataList[i].HeroId;
				string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroID, UserRolesKey.cid);
                tempItem.Name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + "");
				tempItem.Level = DataSingleton<UserRolesMgr>.instance.GetHeroLevel(heroID)+"";
				tempItem.IsShow = true;
                tempItem.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(cid, false, false);
			}
			else
			{
				tempItem.IsShow = false;
				tempItem.HeroModel = string.Empty;
			}


			Context.ChampionItems.Add(tempItem);
		}
	}

	/// <summary>
	/// First rebuilds the player's three ChampionItems. Then, for each ranking entry from the
	/// server, it writes name, fight value, head icons, level, rank sprite, up to three hero slots
	/// and a model into ChampionItem1 to 3. The slot is chosen by rank-1, so rank must be 1 to 3;
	/// any other value throws an ArgumentOutOfRangeException.
	/// </summary>
	public void RefreshChampionItems(List<object> rankList)
	{
		RefreshChampionItems();
		List<PvpItem> championItemList = new List<PvpItem>();
		championItemList.Add(Context.ChampionItem1);
		championItemList.Add(Context.ChampionItem2);
		championItemList.Add(Context.ChampionItem3);

		for (int i = 0; i < rankList.Count; ++i)
        {
            Dictionary<string, object> infoDic = rankList[i] as Dictionary<string, object>;
			string uid = infoDic["uid"].ToString();
			string name = infoDic["name"].ToString();
			string head = infoDic["head"].ToString();
			string level = infoDic["lv"].ToString();
			string fightVal = infoDic["sword"].ToString();
			List<object> heroList = infoDic["roles"] as List<object>;
			int rank = int.Parse(infoDic["rank"].ToString());

            PvpItem tempChampionItem = championItemList[rank - 1];
            tempChampionItem.Name = name;
			tempChampionItem.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力{0}", fightVal);
            tempChampionItem.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
            tempChampionItem.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
            tempChampionItem.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
            tempChampionItem.Level = "Lv" + level;
            tempChampionItem.Rank = rank;


            if (rank == 1)
            {
                tempChampionItem.RankSprite = "first";
            }
            else if (rank == 2)
            {
                tempChampionItem.RankSprite = "second";
            }
            else if (rank == 3)
            {
                tempChampionItem.RankSprite = "third";
            }


            // Picks the display hero: the role with the highest "sword" strictly above 0. A role
            // without "sword" is taken only if nothing has been picked yet, and then the loop
            // stops. For example, [A sword 100, B no sword] gives A, while [B no sword, A sword
            // 100] gives B.
            string dcid = string.Empty;
            int ccfv = 0;
            foreach (object data in heroList)
            {
                Dictionary<string, object> roleInfo = data as Dictionary<string, object>;
                if (roleInfo.ContainsKey("sword"))
                {
                    int cfv = int.Parse(roleInfo["sword"].ToString());
                    if (cfv > ccfv)
                    {
                        dcid = roleInfo["cid"].ToString();
                        ccfv = cfv;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(dcid))
                    {
                        dcid = roleInfo["cid"].ToString();
                        break;
                    }
                }
            }

            // Ensures three slots exist and hides them all, so an entry with fewer roles than
            // before does not keep stale heroes visible.
            if(tempChampionItem.HeroItemCollection.Count == 0)
            {
            	for(int k = 0; k < 3; ++k)
            	{
            		HeroBottomCtx hbc = new HeroBottomCtx();
		            tempChampionItem.HeroItemCollection.Add(hbc);
		            hbc.IsShow = false;
            	}
            }
            else
            {
            	for(int k = 0; k < 3; ++k)
            	{
            		HeroBottomCtx hbc = tempChampionItem.HeroItemCollection.GetItem(k);
		            hbc.IsShow = false;
            	}
            }

            for (int j = 0; j < heroList.Count && j < 3; ++j)
            {
		        HeroBottomCtx hbc = tempChampionItem.HeroItemCollection.GetItem(j);
                SetHeroItem(hbc, heroList[j] as Dictionary<string, object>);
                hbc.IsShow = true;
            }

            // A head value containing '&' sets the model from the skin id after the '&'; otherwise
            // the model comes from the display hero's default skin.
            if (head.Contains("&"))
            {
                tempChampionItem.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(head.Split('&')[1], HeroSkinKey.model);
            }
            else
            {
                tempChampionItem.HeroModel = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(dcid, false, false);
            }
		}
	}
	

    /// <summary>
    /// Shows or hides each champion's team in turn through the page registered in the main page
    /// context, which Awake set to this page.
    /// </summary>
    private void ShowTeamGrid(bool isShow)
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.ShowTeamInfo(Context.ChampionItem1, isShow);
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.ShowTeamInfo(Context.ChampionItem2, isShow);
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.ShowTeamInfo(Context.ChampionItem3, isShow);
    }

	/// <summary>
	/// Orders by fight value, highest first, then by id, lowest first. For example, (500, id 2)
	/// sorts before (400, id 1), and for equal values id 1 sorts before id 2.
	/// </summary>
	private int ChampionDataCompare(ChampionItemData data1, ChampionItemData data2)
	{
		if(data1.fightVal > data2.fightVal)
		{
			return -1;
		}
		else if(data1.fightVal < data2.fightVal)
		{
			return 1;
		}
		else
		{
			if(data1.id < data2.id)
			{
				return -1;
			}
			else if(data1.id > data2.id)
			{
				return 1;
			}
		}

		return 0;
	}

	/// <summary>
	/// Fills a hero slot from an object dictionary in the server's champion format. The skin icon
	/// id is "10" plus characters 2 to 4 of cid plus "1", so cid needs at least five characters.
	/// Star text comes from cid's last digit and the real node from node and proexp. The border
	/// comes from "star", and level is taken as given.
	/// </summary>
	private void SetHeroItem(HeroBottomCtx hbc, Dictionary<string, object> heroData)
	{
		string cid = heroData["cid"] + string.Empty;
		string iconName = cid.Substring(2, 3);
		hbc.IconName = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + iconName + "1");
		int starLevel = int.Parse(heroData["star"] + string.Empty);
        string realNode = Tools.GetRealNode(cid, int.Parse(heroData[UserRolesKey.node.ToString()].ToString()), int.Parse(heroData[UserRolesKey.proexp.ToString()].ToString()));
	    string starlevel = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(realNode));
        hbc.SetStarLv(starlevel);
		hbc.SetQuality(cid);
		hbc.StepBorder = Tools.GetHeroBoxByStarLv(starLevel);
		hbc.StepBg = "head_box01b";
        string level = heroData["lv"].ToString();
		hbc.Level = level;
		hbc.LevelLabel = "Lv" + level;
		
		hbc.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp.ToString());
	}

    /// <summary>
    /// String-dictionary variant for ranking roles: the icon comes from the role's skinId, the
    /// level is computed from exp with the hero exp table, and the slot is always made visible.
    /// </summary>
    private void NSetHeroItem(HeroBottomCtx hbc, Dictionary<string, string> heroData)
    {
        var cid = heroData["cid"] + string.Empty;
        hbc.IconName = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(heroData["skinId"].ToString(), HeroSkinKey.icon);
        var starLevel = int.Parse(heroData[UserRolesKey.starlv + ""].ToString());
        hbc.IsShow = true;

        string realNode = Tools.GetRealNode(cid, int.Parse(heroData[UserRolesKey.node + ""].ToString()), int.Parse(heroData[UserRolesKey.proexp + ""].ToString()));
        string starlevel = Tools.GetHeroStarByQualityAndNode(int.Parse(cid.Substring(cid.Length - 1, 1)), int.Parse(realNode));
        hbc.SetStarLv(starlevel);
        hbc.SetQuality(cid);
        hbc.StepBorder = Tools.GetHeroBoxByStarLv(starLevel);
        hbc.StepBg = "head_box01b";
        var level = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(heroData["exp"]),ExpKey.heroExp);
        hbc.Level = level.ToString();
        hbc.LevelLabel = "Lv" + level;

        hbc.Camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.camp + "");
    }
	
	/// <summary>
	/// Plays the match panel and the champion panel in opposite directions, so exactly one is
	/// brought in.
	/// </summary>
	public void BringMatchOrChampionPage(bool isMatch)
	{
		matchTween.Play(isMatch);
		championTween.Play(!isMatch);
	}

	/// <summary>
	/// Only a show request made while LoadDataFirst is true copies the given item's heroes into the
	/// shared team collection, and it clears the toggle. Any other call empties the collection and
	/// sets the toggle back to true. So consecutive show requests alternate between copying and
	/// clearing.
	/// </summary>
	public void ShowTeamInfo(PvpItem pvpItem, bool isShow)
	{
		//同步布局信息
		Context.IsShowTeamInfo = isShow;
		Context.HeroItemCollection.Clear();
		if(isShow && LoadDataFirst)
		{
			LoadDataFirst = false;
			for(int i = 0; i < pvpItem.HeroItemCollection.Count; ++i)
			{
				Context.HeroItemCollection.Add(pvpItem.HeroItemCollection.GetItem(i));
			}
		}
		else
		{
			LoadDataFirst = true;	
		}
	}

    /// <summary>
    /// Rebuilds the defence team bar: slots 1 to 3 go into HeroIconCollection and slots 4 to 5 into
    /// AddHeroIconCollection, both created lazily. Empty positions are hidden. Extra slot 1 unlocks
    /// when the mission whose id is the strikePos1OpenLv constant has been won. Extra slot 2
    /// unlocks once the user level reaches strikePos2OpenLv; for example, level 20 against 25 stays
    /// locked with the "{0}级解锁" text.
    /// </summary>
    private void RefreshTeamIcons()
    {
		Context.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.defpos));
        if (Context.HeroIconCollection.Count == 0)
        {
            for (int i = 0; i < 3; ++i)
            {
                Context.HeroIconCollection.Add(new HeroBottomCtx());
            }        
        }

        if (Context.AddHeroIconCollection.Count == 0)
        {
            for (int i = 0; i < 2; ++i)
            {
                Context.AddHeroIconCollection.Add(new HeroBottomCtx());
            }
        }

        for (int i = 0; i < 3; ++i)
        {
            string heroID = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.defpos);
            HeroBottomCtx hbc = Context.HeroIconCollection.GetItem(i);
            if (!string.IsNullOrEmpty(heroID))
            {
                hbc.SetHeroInfo(heroID, false);
                hbc.IsShow = true;
            }
            else
            {
                hbc.IsShow = false;
            }
        }

        for (int i = 3; i < 5; ++i)
        {
            string heroID = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i + 1, UserRolesKey.id.ToString(), PosType.defpos);
            HeroBottomCtx hbc = Context.AddHeroIconCollection.GetItem(i - 3);
            if (!string.IsNullOrEmpty(heroID))
            {
                hbc.SetHeroInfo(heroID, false);
                hbc.IsShow = true;
            }
            else
            {
                hbc.IsShow = false;
            }
        }

		int level = DataSingleton<UserMgr>.instance.GetLevel();
		int missionID1 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");

        UserMissionInfo userMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(missionID1 + "");
        Context.IsLockSuperise1 = !userMissionInfo.hasWin;
		if (Context.IsLockSuperise1) {
			Context.LockSuperise1 = DataSingleton<LocalizationMgr>.instance.GetValue("第二章解锁");
		}

		int missionID2 = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
		Context.IsLockSuperise2 = level < missionID2;
		if (Context.IsLockSuperise2) {
			Context.LockSuperise2 = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级解锁", missionID2);
		}

    }

    /// <summary>
    /// Only defence team changes affect this page.
    /// </summary>
    private void ChangeHeroTeam(PosType posType)
    {
        if (posType == PosType.defpos)
        {
            RefreshTeam();
        }
    }

    #region op
    
    /// <summary>
    /// Refuses once today's purchases reach the VIP pvpBuyLimit. Otherwise it prices purchase
    /// number curBuyCount+1 and shows the remaining count, for example 3/5 after 2 of 5. Confirming
    /// sends request 2019.
    /// </summary>
    public void OnClickBuyPvpTime()
    {
        int curBuyCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buypvpCount + ""));
        int totalCount = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.pvpBuyLimit));
        if (curBuyCount >= totalCount)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("挑战次数的购买今日已达到上限{0}次,请提升VIP等级增加购买次数", totalCount), null, "确定");
            return;
        }
        var cost = DataSingleton<BuyPowerMgr>.instance.GetCost(curBuyCount + 1, BuyPowerKey.pvpTimeCost);
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否购买挑战次数？\n还可购买{0}/{1}次", totalCount - curBuyCount, totalCount), delegate
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2019");
        }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"),null,DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", cost.ToString());
    }

    /// <summary>
    /// Reply to a successful purchase: rebuilds the items so the new count and buttons show, then
    /// displays the success tip.
    /// </summary>
    public void OnPvpBuyTimes()
    {
        RefreshItems();
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("购买挑战次数成功"));
    }

    /// <summary>
    /// The price is 5 diamonds per started 30-second block of cooldown. For example, 45 s gives 2
    /// blocks and costs 10, 60 s also costs 10, and 61 s costs 15. Confirming sends request 2020;
    /// with no cooldown nothing is shown.
    /// </summary>
    public void OnClickResetPvpCD()
    {
        int remainCdTime = DataSingleton<UserMgr>.instance.GetPvpCD();
        if (remainCdTime > 0)
        {
            int remianChallengeTime = 0;
            if (remainCdTime % 30 == 0)
            {
                remianChallengeTime = remainCdTime / 30;
            }
            else
            {
                remianChallengeTime = remainCdTime / 30 + 1;
            }
            int costDiam = remianChallengeTime * 5;
            MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否重置冷却时间？(Vip4永久无CD)"), delegate
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2020");
            }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"),null,DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2",costDiam.ToString());
        }
    }

    private void ResetPvpCD()
    {
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("重置冷却时间成功"));
    }

    #endregion op

}
