/*
 * Response handlers for world-boss integral robbing, guild and world auctions, hero skins,
 * combined activities, titles, friend invites and the light battle mode, each receiving the
 * decoded response as an object. Most cast it to a string-keyed dictionary and read its "data"
 * map. Each then stores values in DataSingleton or MonoSingleton managers, opens a page through
 * MainPageMgr, or fills a model, and finally broadcasts a Messenger event for listeners. The
 * handlers above the invite section index "data" and their required keys directly, so a missing
 * key throws. The invite and light battle handlers check ContainsKey first and broadcast nothing
 * when "data" is absent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class HttpCallBack
{
	/// <summary>
	/// Fills WorldBossRankMgr with cdTime, the user list and roles, and passes the whole response
	/// object (not just its data map) to PvpUserMgr. All of this happens before BringUserRobPage is
	/// broadcast, so listeners find the stored state already in place.
	/// </summary>
	public void GetWorldBossIntegralRank(object datas)
    {
        Dictionary<string,object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		List<object> users = data["users"] as List<object>;
		DataSingleton<WorldBossRankMgr>.instance.robProtectTime = data["cdTime"] as Dictionary<string, object>;
		DataSingleton<WorldBossRankMgr>.instance.ApplyRobIntegralUserDatas(users);
		DataSingleton<WorldBossRankMgr>.instance.robUserRoleData = data["roles"] as List<object>;
		DataSingleton<PvpUserMgr>.instance.WorldBossRobOnMatchData(datas);
		Messenger.Broadcast("BringUserRobPage");
	}

	/// <summary>
	/// The response body is ignored; its arrival alone triggers loading of the rob fight scenes.
	/// </summary>
	public void StartWorldBossRobIntegral(object datas)
    {
		Messenger.Broadcast("LoadWorldBossRobFightScenes");
	}

	public void WorldBossRobIntegralSettle(object datas)
    {
		Dictionary<string,object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		// Branches are checked in order. When isEnd is present the boss is flagged finished and
		// hurtPoint is left untouched, even if myData also exists. Otherwise myData.vPoint becomes
		// hurtPoint, e.g. "350" gives 350. With neither key, hurtPoint is reset to 0.
		if(data.ContainsKey("isEnd"))
        {
			MonoSingleton<LevelManager>.instance.WorldBossIsEnd = true;
		}
        else if(data.ContainsKey("myData"))
        {
			Dictionary<string,object> myData = data["myData"] as Dictionary<string,object>;
			MonoSingleton<GameControl>.instance.hurtPoint = int.Parse(myData["vPoint"].ToString());
		}
        else
        {
			MonoSingleton<GameControl>.instance.hurtPoint = 0;
		}
		// This flag is raised in every branch, so it is already true when
		// ShowBossUserRobFightSettlement runs.
		MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		MonoSingleton<LevelManager>.instance.ShowBossUserRobFightSettlement ();
	}

	public void GetGuildAuctionProductData(object datas)
    {
        Dictionary<string, object> dicJson = datas as Dictionary<string, object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		List<object> lData = data["goods"] as List<object>;
		// The page number is passed as the broadcast argument after the goods are applied. A
		// non-numeric value throws FormatException.
		int index = int.Parse (data["page"].ToString());

        DataSingleton<AuctionProductMgr>.instance.totalSize = int.Parse(data["totalSize"].ToString());

		// sharedDiam is optional; when it is absent the previous ParticipationProfit stays as it
		// was.
		if(data.ContainsKey("sharedDiam"))
        {
            DataSingleton<AuctionProductMgr>.instance.ParticipationProfit = data["sharedDiam"].ToString();
		}
		DataSingleton<AuctionProductMgr>.instance.ApplyGuildProductsDatas (lData);
        Messenger<int>.Broadcast("BringGuildProductListData",index);
		// A heartbeat with true is sent only while the guild auction red point is still listed;
		// RefreshRedPoints is broadcast in either case.
		if(DataSingleton<UserMgr>.instance.redPointIDs.Contains(ActivityType.activity_auction))
        {
			MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
		}
		Messenger.Broadcast("RefreshRedPoints");
	}

	public void GetWorldAuctionProductData(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string, object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
        // Same flow as the guild handler but without sharedDiam. totalSize is the same
        // AuctionProductMgr field the guild list writes, so whichever response arrives last wins.
        DataSingleton<AuctionProductMgr>.instance.totalSize = int.Parse(data["totalSize"].ToString());
		List<object> lData = data["goods"] as List<object>;
		DataSingleton<AuctionProductMgr>.instance.ApplyWorldProductsDatas (lData);
		int index = int.Parse (data ["page"].ToString ());
		Messenger<int>.Broadcast ("BringWorldProductListData", index);
		// Checks the world auction red point rather than the guild one.
		if(DataSingleton<UserMgr>.instance.redPointIDs.Contains(ActivityType.activity_worldAuction))
        {
			MonoSingleton<HttpRequestControl>.instance.SendHeartBeat (true);
		}
		Messenger.Broadcast("RefreshRedPoints");
	}

	public void AuctionBuyProduct(object datas)
    {
        Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		// diam and sharedDiam are optional, so the user's diamonds and the profit text change only
		// when the server sends them.
		if(data.ContainsKey("diam"))
        {
			DataSingleton<UserMgr>.instance.SetValue(UserKey.diam,data["diam"].ToString(),true);
		}
		if(data.ContainsKey("sharedDiam"))
        {
			DataSingleton<AuctionProductMgr>.instance.ParticipationProfit = data["sharedDiam"].ToString();
		}
		// isRefresh and isDown are required. When both equal 1, the page is told the good is sold
		// with GoodIsSale(2) and goods is never read. Any other pair, e.g. isRefresh 1 and isDown
		// 0, passes goods and both flags to RefreshCurItem.
		int IsRefresh = int.Parse(data["isRefresh"].ToString());
		int IsDown = int.Parse(data["isDown"].ToString());
		if(IsRefresh == 1 && IsDown == 1)
        {
			MonoSingleton<MainPageMgr>.instance.Context.pageAuction.GoodIsSale(2);
            return;
		}
		Dictionary<string,object> dicData = data ["goods"] as Dictionary<string,object>;
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.RefreshCurItem(dicData,IsDown,IsRefresh);
	}

	public void GetAuctionRecord(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string, object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		List<object> logList = data ["logs"] as List<object>;
		DataSingleton<AuctionProductMgr>.instance.ApplyAuctionRecordDatas (logList);
		// The broadcast carries the manager's AuctionRecordDatas as they stand after
		// ApplyAuctionRecordDatas, not the raw logs list.
		Messenger<List<Dictionary<string,object>>>.Broadcast ("LoadRecordListData", DataSingleton<AuctionProductMgr>.instance.AuctionRecordDatas);
	}

	public void MakeHeroSkin(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
        // The whole data map is treated as the reward payload; OnUpdateHeroInfo is broadcast only
        // after the rewards are applied.
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(data);
		Messenger.Broadcast("OnUpdateHeroInfo");
	}

	public void GetCombineActivityData(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		// The page opens only when MainPageMgr exists, but the data broadcast happens regardless,
		// so any listeners already present still receive it.
		if(MonoSingleton<MainPageMgr>.IsExist())
        {
			MonoSingleton<MainPageMgr>.instance.BringPageCombineActivity(true);
		}
        Messenger<Dictionary<string, object>>.Broadcast("GetCombineActivityData", data);

	}

	public void GetTitleData(object datas)
    {
        Dictionary<string, object> dicJson = datas as Dictionary<string, object>;
        Dictionary<string, object> data = dicJson["data"] as Dictionary<string, object>;
		// Keys come from TitleKey member names via ToString, so those names must match the
		// response field names. Both values are stored as strings before the title page is opened.
		DataSingleton<TitleMgr>.instance.ObtainTitleList = data[TitleKey.obtainTitles.ToString()].ToString();
		DataSingleton<TitleMgr>.instance.CurTitle = data[TitleKey.wearTitleId.ToString()].ToString();
		MonoSingleton<MainPageMgr>.instance.BringPageTitle(true);
	}

	public void ChangeCurTitle(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		DataSingleton<TitleMgr>.instance.CurTitle = data[TitleKey.wearTitleId.ToString()].ToString();
		// The new wearTitleId is mirrored into UserMgr's titleId, so both stores hold the same
		// value before the two refresh events fire.
		DataSingleton<UserMgr>.instance.SetValue(UserKey.titleId,DataSingleton<TitleMgr>.instance.CurTitle,true);
		Messenger.Broadcast("RefreshWearTitle");
		Messenger.Broadcast("UpdateSummonerInformation");
	}

	public void OpenTitlePage(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		// The daily task page is opened with argument 1 when it does not exist yet, or when it
		// exists but is hidden. If it is already showing, only the ShowTitile event is sent.
		if(MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask != null && MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.IsShow == false)
        {
			MonoSingleton<MainPageMgr>.instance.BringDailyTaskPage(true,1);
		}
        else if(MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask == null)
        {
			MonoSingleton<MainPageMgr>.instance.BringDailyTaskPage(true,1);
		}
		Messenger<Dictionary<string,object>>.Broadcast("ShowTitile",data);
	}

    public void OpenCombineExchange(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		if(MonoSingleton<MainPageMgr>.IsExist())
        {
			MonoSingleton<MainPageMgr>.instance.BringPageCombineExchange(true);
		}
        Messenger<Dictionary<string, object>>.Broadcast("GetCombineExchangeData", data);
	}

    /// <summary>
    /// Buying and fetching the exchange both end in the same UpdateCombineExchangeData event
    /// carrying the raw data map.
    /// </summary>
    public void BuyCombineExchange(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		Messenger<Dictionary<string, object>>.Broadcast("UpdateCombineExchangeData", data);
	}

    public void GetCombineExchange(object datas)
    {
		Dictionary<string, object> dicJson = datas as Dictionary<string,object>;
		Dictionary<string,object> data = dicJson["data"] as Dictionary<string,object>;
		Messenger<Dictionary<string, object>>.Broadcast("UpdateCombineExchangeData", data);
	}

	/// <summary>
	/// Unlike the others, this handler hands the raw response object straight to GuildPvpMgr
	/// without unwrapping data.
	/// </summary>
	public void GetGuildPvpData(object data)
    {
		DataSingleton<GuildPvpMgr>.instance.ApplyGuildPvpData (data);
	}

    public void GetInviteCdkInfo(object datas)
    {
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		// Nothing is broadcast when data is missing. Otherwise each optional field that is present
		// is copied as a string into a fresh PageInviteModel.
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			PageInviteModel model = new PageInviteModel();
			if(json.ContainsKey("rewardsRecords")){
				Dictionary<object,object> record = json["rewardsRecords"] as Dictionary<object,object>;
				if(record != null && record.Count > 0)
                {
					foreach(object key in record)
                    {
						model.rewardsRecords.Add(key.ToString(),record[key].ToString());
					}
				}
                else
                {
					model.rewardsRecords = null;
				}
			}
			if(json.ContainsKey("usedInvitedCode"))
            {
				model.usedInvitedCode = json["usedInvitedCode"].ToString();
			}
			if(json.ContainsKey("invitedCode"))
            {
				model.invitedCode = json["invitedCode"].ToString();
			}
			if(json.ContainsKey("usedCode"))
            {
				model.usedCode = json["usedCode"].ToString();
			}
			if(json.ContainsKey("functionId"))
            {
				model.functionId = json["functionId"].ToString();
			}
			if(json.ContainsKey("targetNickname"))
            {
				model.targetNickname = json["targetNickname"].ToString();
			}
			if(json.ContainsKey("rewardsRecords"))
            {
				model.rewardsRecords = json["rewardsRecords"] as Dictionary<string, object>;
			}
			if(json.ContainsKey("usedCount"))
            {
				model.usedCount = json["usedCount"].ToString();
			}
			// The invite page is opened, if MainPageMgr exists, before RefreshFriendInvite is
			// broadcast.
			if(MonoSingleton<MainPageMgr>.IsExist())
            {
				MonoSingleton<MainPageMgr>.instance.BringPageFriendInvite(true);
			}
			// cmd tells the RefreshFriendInvite listener which response produced the model: 1
			// here, 3 for GetInviteReward and 2 for GetFriendCDKCallBack.
			model.cmd = "1";
			Messenger<PageInviteModel>.Broadcast("RefreshFriendInvite",model);
		}
	}

    public void GetInviteReward(object datas)
    {
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data")){
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			PageInviteModel model = new PageInviteModel();
			if(json.ContainsKey("usedInvitedCode")){
				model.usedInvitedCode = json["usedInvitedCode"].ToString();
			}
			if(json.ContainsKey("functionId")){
				model.functionId = json["functionId"].ToString();
			}
			if(json.ContainsKey("invitedCode")){
				model.invitedCode = json["invitedCode"].ToString();
			}
			if(json.ContainsKey("targetNickname")){
				model.targetNickname = json["targetNickname"].ToString();
			}
			// Rewards are applied and shown through UserMgr right away rather than being carried
			// in the model.
			if(json.ContainsKey("rewards")){
				Dictionary<string, object> rewards = json["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
			}
			if(json.ContainsKey("rewardsRecords")){
				model.rewardsRecords = json["rewardsRecords"] as Dictionary<string, object>;
			}
			if(json.ContainsKey("usedCount")){
				model.usedCount = json["usedCount"].ToString();
			}
			model.cmd = "3";
			Messenger<PageInviteModel>.Broadcast("RefreshFriendInvite",model);
		}
	}

    public void GetFriendCDKCallBack(object datas)
    {
		// The model is created before the data check, but without data nothing is broadcast.
		PageInviteModel model = new PageInviteModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			if(json.ContainsKey("usedInvitedCode"))
            {
				model.usedInvitedCode = json["usedInvitedCode"].ToString();
			}
			if(json.ContainsKey("invitedCode"))
            {
				model.invitedCode = json["invitedCode"].ToString();
			}
			if(json.ContainsKey("targetNickname"))
            {
				model.targetNickname = json["targetNickname"].ToString();
			}
			if(json.ContainsKey("rewards"))
            {
				Dictionary<string, object> rewards = json["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
			}
			model.cmd = "2";
			Messenger<PageInviteModel>.Broadcast("RefreshFriendInvite",model);
		}
	}

	//匹配
	public void LightBattleMatchPlayer(object datas)
    {
		// A missing roles, talents or users key leaves that model field at LightBattleModel's
		// default before MatchCallBack is sent.
		LightBattleModel model = new LightBattleModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if (data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			if (json.ContainsKey("roles"))
            {
				model.roles = json["roles"] as List<object>;
			}
			if (json.ContainsKey("talents"))
            {
				model.talents = json["talents"] as List<object>;
			}
			if (json.ContainsKey("users"))
            {
				model.users = json["users"] as List<object>;
			}
			Messenger<LightBattleModel>.Broadcast("MatchCallBack", model);
		}
	}
    
    //获取奖励
    public void LighBattleRewards(object datas)
    {
		// Only rewardRecord is carried over; the model goes out on the same RefreshRewardRecord
		// event that LightBattleGetReward uses.
		LightBattleModel model = new LightBattleModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if (data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			if (json.ContainsKey("rewardRecord"))
            {
				model.rewardRecord  = json["rewardRecord"] as Dictionary<string, object>;
			}
			Messenger<LightBattleModel>.Broadcast("RefreshRewardRecord", model);
		}
	}

	//结束对战
	public void LightBattleSettle(object datas)
    {
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			// The scores are only logged; the sole state change is IsSettleDateBack, set whenever
			// data is present.
			if(json.ContainsKey("rewardScore"))
            {
				Debug.Log("rewardScore=" + json["rewardScore"]);
			}
			if(json.ContainsKey("score"))
            {
				Debug.Log("score=" + json["score"]);
			}
			MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		}
	}

    //领取奖励
    public void LightBattleGetReward(object datas)
    {
		LightBattleModel model = new LightBattleModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			if (json.ContainsKey("rewards"))
            {
				// Rewards are applied through UserMgr first; rewardScore and rewardRecord then
				// travel in the model to the RefreshRewardRecord listeners.
				Dictionary<string, object> rewards = json["rewards"] as Dictionary<string, object>;
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
			}
			if (json.ContainsKey("rewardScore"))
            {
				model.rewardScore = json["rewardScore"].ToString();
			}
			if (json.ContainsKey("rewardRecord"))
            {
				model.rewardRecord = json["rewardRecord"] as Dictionary<string, object>;
			}
			Messenger<LightBattleModel>.Broadcast("RefreshRewardRecord", model);
		}
	}

    //领取排行数据
	public void LightBattleOpenInfo(object datas)
    {
        LightBattleModel model = new LightBattleModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			// Each optional key fills its model field, and mRank is kept as a string. The page is
			// opened before RefreshMainView is broadcast.
			if(json.ContainsKey("rankData"))
            {
				model.rankData = (json)["rankData"] as List<object>;
                Debug.Log("有排名:" + model.rankData.Count);
			}
			if(json.ContainsKey("mData"))
            {
				model.mData = json["mData"] as Dictionary<string,object>;
			}
			if(json.ContainsKey("mRank"))
            {
				model.mRank = json["mRank"].ToString();
			}
			if(json.ContainsKey("rewardRecord"))
            {
				model.rewardRecord = json["rewardRecord"] as Dictionary<string,object>;
			}
			if(MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageLightBattle(true);
			}
            Messenger<LightBattleModel>.Broadcast("RefreshMainView",model);
		}
	}

    //获取排行数据
    public void LightBattleRankData(object datas)
    {
        LightBattleModel model = new LightBattleModel();
		Dictionary<string, object> data = datas as Dictionary<string, object>;
		if(data.ContainsKey("data"))
        {
			Dictionary<string, object> json = data["data"] as Dictionary<string, object>;
			if(json.ContainsKey("rankData"))
            {
                // rankData is converted from List<object> into a list of dictionaries. The count
                // is kept: three entries in give three out. An element that is not a string-keyed
                // dictionary becomes a null entry because of the as cast.
                List<object> tmpDatas = (json)["rankData"] as List<object>;
                List<Dictionary<string, object>> tmpRankData = new List<Dictionary<string, object>>();
				for(int i=0; i<tmpDatas.Count; i++)
                {
                    Dictionary<string,object> tmp =  tmpDatas[i] as Dictionary<string,object>;
                    tmpRankData.Add(tmp);
                }
                // The list is stored on LeaderboardMgr before the ranking page is opened with "7".
                // Without rankData, neither step runs.
                MonoSingleton<LeaderboardMgr>.instance.lightBattleData = tmpRankData;
                MonoSingleton<MainPageMgr>.instance.BringPageRanking(true, "7");
			}
		}
	}
}
