/*
 * Routes decoded server responses for god PvP ranking and matching, ship robbing, leagues,
 * world-fight crystal points, hero skins and several reward or event pages. Each handler casts the
 * response object to Dictionary<string, object> and reads its "data" payload, which is a
 * dictionary or a list depending on the handler. It then does some mix of three things: fills a
 * DataSingleton manager, brings up a page through MainPageMgr when that singleton exists, and
 * broadcasts a named Messenger event carrying the payload. Casts and indexers are unchecked, so a
 * missing key or a payload of another shape throws and skips every later step of that handler.
 * GameControl fields such as pvpUserId, godPvpEnemys and LordEnemyIds are shared state that the
 * rob and world-fight handlers overwrite.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 所有http请求的回调统一放在这个类中
/// </summary>
public partial class HttpCallBack 
{

	public void GetGodPvpRankData(object datas)
    {
        // The outer dictionary is the whole response, and only its "data" entry is used; the rank
        // list sits one level deeper under "rankData".
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        List<object> listData = (List<object>)dicDataTemp["rankData"];
        DataSingleton<GodPvpMgr>.instance.ApplyDatas(listData);
        // ToString followed by int.Parse accepts the value whether the JSON decoder produced a
        // number or a string, so 12 and "12" both give 12. A non-integer such as "12.5", or a
        // value outside int range, throws FormatException or OverflowException.
        DataSingleton<GodPvpMgr>.instance.UserRankOfDivision = int.Parse(dicDataTemp["mRankOfDivision"].ToString());
        // The manager is filled before the page is brought up, so the page call runs after
        // GodPvpMgr already holds the new rank list.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
          MonoSingleton<MainPageMgr>.instance.BringPageGodPvp(true);
        }
    }

	public void GetGodPvpUserData(object datas) {
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
		// "my_battle_team" must be a nested object. It is handed straight to the god PvP page
		// reached through MainPageMgr's Context.
		Dictionary<string,object> myTeam = (Dictionary<string, object>)dicDataTemp["my_battle_team"];
		MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp.SetPreTeam(myTeam);
	}
	public void RefreshPreTeamData(object datas) {
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
		Dictionary<string,object> myTeam = (Dictionary<string, object>)dicDataTemp["my_battle_team"];
		// Reads the same "my_battle_team" payload as GetGodPvpUserData, but sends it through the
		// "RefreshPreTeam" event rather than writing it into the page directly.
		Messenger<Dictionary<string,object>>.Broadcast("RefreshPreTeam", myTeam);
	}
	public void GodPvpRiseMatch(object datas){   
		// Receives the whole raw response, before any unpacking here, so it must parse the
		// envelope itself.
		DataSingleton<PvpUserMgr>.instance.GodPvpOnMatchData(datas);
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
		// The "data" dictionary itself is stored here, not a copy, so UserDailyTaskMgr and
		// anything else holding that dictionary share one object.
		DataSingleton<UserDailyTaskMgr>.instance.godPvpMatchData=dicDataTemp;
		// Both the key and the value become strings through concatenation with "": the enum
		// UserKey.battleCount becomes its member name, and a numeric battleCount becomes its
		// decimal text. If "battleCount" is missing, the indexer throws before the broadcast.
		DataSingleton<UserMgr>.instance.SetValue(UserKey.battleCount+"", dicDataTemp["battleCount"]+"", true);
		UnityEngine.Debug.Log("2157 is receive");
        // Broadcast last, after the PvP manager, the daily task manager and the user value have
        // all been updated.
        Messenger.Broadcast("GodPvpMatchEnd");
    }
	public void GetGodPvpRiseMatchData(object datas) {
		Dictionary<string, object> dicData = (Dictionary<string,object>)datas;
		// Here "data" is a list, not a dictionary, so this handler casts it directly.
		List<object> listData = (List<object>)dicData["data"];
		DataSingleton<GodPvpRiseMatchMgr>.instance.ApplyDatas(listData);
		Messenger.Broadcast("BringRiseMatchPage");
	}
	public void BuyGodPvpStoreItem(object datas) {
		// Forwards the raw response unchanged, so each listener of "BuyGodPvpStoreItem" must do
		// its own unpacking.
		Messenger<object>.Broadcast("BuyGodPvpStoreItem", datas);
	}


	/// 刷新船只数据
	public void RefreshShips(object datas){
		// Unpacks "data" and passes the whole dictionary to UserRobMgr, which reads the fields it
		// needs.
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];

		DataSingleton<UserRobMgr>.instance.RefreshShips(dicDataTemp);
	}
	
	public void GetHighScaleShips(object datas){
		// Same unpacking as RefreshShips; only the UserRobMgr method that receives the dictionary
		// differs.
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
        DataSingleton<UserRobMgr>.instance.GetHighScaleShips(dicDataTemp);
	}
	
	// 发船
	public void OutShip(object datas){
		// Passes the "data" dictionary to UserRobMgr.OutShip with no other processing.
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
		
		DataSingleton<UserRobMgr>.instance.OutShip(dicDataTemp);
	}

	// 拿所有船的信息
	public void GetShips(object datas){
		Dictionary<string,object> dicData = (Dictionary<string,object>)datas;
		Dictionary<string,object> dicDataTemp = (Dictionary<string,object>)dicData["data"];
		// The manager is filled first, then the rob page is brought up if MainPageMgr exists, and
		// the "GetShips" event fires in either case.
		DataSingleton<UserRobMgr>.instance.GetShips(dicDataTemp);
		
		if (MonoSingleton<MainPageMgr>.IsExist())
        {
          MonoSingleton<MainPageMgr>.instance.BringPageRob(true);
        }
        Messenger.Broadcast("GetShips");
	}

    // 刷新其他玩家船的信息
    public void RefreshOtherShips(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Other players' ships arrive in the same "data" dictionary shape and go to a separate
        // UserRobMgr method.
        DataSingleton<UserRobMgr>.instance.RefreshOtherShips(dicDataTemp);
    }

    // 抢船的回调
    public void RobShip(object datas)
    {
		// The raw response goes to PvpUserMgr.OnMatchData first. The god PvP rise match handler
		// calls GodPvpOnMatchData instead.
		DataSingleton<PvpUserMgr>.instance.OnMatchData(datas);
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        DataSingleton<UserRobMgr>.instance.RobShip(dicDataTemp);

        // "roles" must be a list of objects, each with an "id".
        List<object> list = (List<object>)dicDataTemp["roles"];
        // Clearing first means the list holds only this response's enemies. For example, roles
        // [{id:101},{id:102}] leaves godPvpEnemys as ["101","102"].
        MonoSingleton<GameControl>.instance.godPvpEnemys.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
            MonoSingleton<GameControl>.instance.godPvpEnemys.Add(dic["id"].ToString());
        }
        // enemyUid is kept as a string in the shared pvpUserId field, which WorldFightPutHeros
        // also writes from "tuid".
        MonoSingleton<GameControl>.instance.pvpUserId = dicDataTemp["enemyUid"].ToString();
    }

    // 抢船成功领取资源
    public void SuccessRobGetRes(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Without a "rewards" key the handler does nothing at all, so responses that lack rewards
        // are ignored silently.
        if (dicDataTemp.ContainsKey("rewards"))
        {
            DataSingleton<UserRobMgr>.instance.SuccessRobGetRes(dicDataTemp);
        }
    }

    // 获取劫船日志
    public void GetRobLog(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        // The log arrives as a list directly under "data".
        List<object> listData = (List<object>)dicData["data"];
        DataSingleton<UserRobMgr>.instance.GetRobLog(listData);
    }

    // 获取船只信息
    public void GetShipInfo(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Passes the "data" dictionary to UserRobMgr.GetShipInfo.
        DataSingleton<UserRobMgr>.instance.GetShipInfo(dicDataTemp);
    }

    // 获取船只资源
    public void GetShipRes(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Passes the "data" dictionary to UserRobMgr.GetShipRes.
        DataSingleton<UserRobMgr>.instance.GetShipRes(dicDataTemp);

    }

    // 刷新劫船资源
    public void RefreshRobResources(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The resource list is nested one level deeper, under "resData" inside "data".
        List<object> listData = (List<object>)dicDataTemp["resData"];
        DataSingleton<UserRobMgr>.instance.RefreshRobResources(listData);
    }

    public void AddRobShipData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // An empty "data" dictionary ends the handler before the "refreshShip" lookup. A non-empty
        // dictionary without that key still throws.
        if (dicDataTemp.Count==0)
        {
            return;
        }
        List<object> listData = (List<object>)dicDataTemp["refreshShip"];
        DataSingleton<UserRobMgr>.instance.AddRobShipData(listData);
    }

    #region 同盟逻辑
    public void LeagueInvite(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Comparing ToString() with "1" matches both a numeric 1 and the string "1". Any other
        // result shows no tip, but the broadcast below still fires.
        if (dicDataTemp["result"].ToString() == "1")
        {
            // The Chinese text is the lookup key passed to LocalizationMgr, and the value it
            // returns is shown as the tip.
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("邀请领主同盟成功！"));
        }
        Messenger.Broadcast("LeagueInviteSuccess");
    }

    public void LeagueSocietys(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        // "data" is a list and is broadcast as is under "LeagueSocietys".
        List<object> listData = (List<object>)dicData["data"];
        Messenger<List<object>>.Broadcast("LeagueSocietys", listData);
    }

    public void LeagueDismiss(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        // Dismissing broadcasts on the same "LeagueSocietys" event as fetching the list, so one
        // listener receives the updated society list in both cases.
        List<object> listData = (List<object>)dicData["data"];
        Messenger<List<object>>.Broadcast("LeagueSocietys", listData);
    }
    public void LeagueInviteReply(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Same result check as LeagueInvite. The "LeagueInviteReply" event fires whether or not
        // the result is "1".
        if (dicDataTemp["result"].ToString() == "1")
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("加入领主同盟成功！"));
        }
        Messenger.Broadcast("LeagueInviteReply");
    }
    public void LeagueQuit(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        // Quitting also reuses the "LeagueSocietys" event to deliver the returned list.
        List<object> listData = (List<object>)dicData["data"];
        Messenger<List<object>>.Broadcast("LeagueSocietys", listData);
    }
    #endregion

    /// <summary>
    /// 世界争霸的数据接口
    /// </summary>
    public void GetWorldFightData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The payload reaches the page only through BringPageWorldFight. If MainPageMgr does not
        // exist, the data goes nowhere.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFight(true, dicDataTemp);
        }
    }

    public void GetWorldFightRank(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            // The page is brought up only when MainPageMgr exists, but the rank data is broadcast
            // either way.
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightRank(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetWorldFightRank", dicDataTemp);
    }

    public void UpCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // UpCrystal, FightForCrystal, AttakCrystal, ReplaceCrystal, DownCrystal and HoldOurCrystal
        // all broadcast their payload on "LookDetailCrystal", the same event LookDetailCrystal
        // uses, so one detail listener receives each of these results.
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
    }
    public void FightForCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
        // Along with the broadcast, FightForCrystal and AttakCrystal set IsSettleDateBack on
        // LevelManager, but only when that singleton exists.
        if (MonoSingleton<LevelManager>.IsExist())
        {
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
        }
    }

    public void AttakCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Same steps as FightForCrystal: broadcast the point details, then set IsSettleDateBack if
        // a LevelManager exists.
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
        if (MonoSingleton<LevelManager>.IsExist())
        {
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
        }
    }

    public void ReplaceCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts on the shared "LookDetailCrystal" event and touches no other state.
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
    }
    public void DownCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts on the shared "LookDetailCrystal" event and touches no other state.
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
    }
    public void HoldOurCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts on the shared "LookDetailCrystal" event and touches no other state.
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
    }
    public void LookDetailCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The point page call comes before the broadcast. When MainPageMgr is absent, the event
        // still fires with no page brought up.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightPoint(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("LookDetailCrystal", dicDataTemp);
    }
    public void LookAllCrystal(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Same pattern as LookDetailCrystal, but it brings up the field page and uses the
        // "LookAllCrystal" event.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightField(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("LookAllCrystal", dicDataTemp);
    }
    public void WorldFightPointHeros(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Only the "heros" list inside "data" is broadcast; other fields of the payload are
        // dropped.
        List<object> listData = (List<object>)dicDataTemp["heros"];
        Messenger<List<object>>.Broadcast("WorldFightPointHeros", listData);
    }
    public void WorldFightGoHomeHeros(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts the whole "data" dictionary under "WorldFightGoHomeHeros".
        Messenger<Dictionary<string, object>>.Broadcast("WorldFightGoHomeHeros", dicDataTemp);
    }

    public void WorldFightBeginRecovery(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts the whole "data" dictionary under "WorldFightBeginRecovery".
        Messenger<Dictionary<string, object>>.Broadcast("WorldFightBeginRecovery", dicDataTemp);
    }

    public void WorldFightAtonceRecovery(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // User properties are updated from the same dictionary before the broadcast, so UserMgr
        // has already applied them when the call to Broadcast is made.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(dicDataTemp);
        Messenger<Dictionary<string, object>>.Broadcast("WorldFightAtonceRecovery", dicDataTemp);
    }
    public void WorldFightRewardList(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Broadcasts the whole "data" dictionary under "WorldFightRewardList".
        Messenger<Dictionary<string, object>>.Broadcast("WorldFightRewardList", dicDataTemp);
    }
    public void WorldFightRewardAssign(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The event carries no payload and fires only when result is "1". Any other result
        // produces nothing.
        if (dicDataTemp["result"].ToString() == "1")
        {
            Messenger.Broadcast("WorldFightRewardAssign");

        }
    }
    public void RecoveryCrystalBlood(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // UpdateUserProperty runs before hp and maxHp are parsed, so a bad hp value throws after
        // the user properties have already changed.
        DataSingleton<UserMgr>.instance.UpdateUserProperty(dicDataTemp);
        int nHp = int.Parse(dicDataTemp["hp"].ToString());
        int nMaxHp = int.Parse(dicDataTemp["maxHp"].ToString());

        // For example, hp 350 and maxHp 1000 broadcast (350, 1000). Non-integer or out-of-range
        // values throw during the parse above.
        Messenger<int,int>.Broadcast("RecoveryCrystalBlood",nHp,nMaxHp);
    }
    public void WorldFightLog(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // "records" is read before the page check, so a missing key throws before any page is
        // brought up.
        List<object> listData = (List<object>)dicDataTemp["records"];
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageWorldFightLog(true);
        }
        Messenger<List<object>>.Broadcast("WorldFightLog", listData);
    }
    public void WorldFightHistory(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Only the "hornours" list is broadcast.
        List<object> listData = (List<object>)dicDataTemp["hornours"];
        Messenger<List<object>>.Broadcast("WorldFightHistory", listData);
    }
    public void WorldFightEnd(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The end event fires only when isOver is "1". Any other value means no broadcast and no
        // other effect.
        if (dicDataTemp["isOver"].ToString()=="1")
        {
            Messenger<Dictionary<string, object>>.Broadcast("WorldFightEnd",dicDataTemp);
        }
    }
    #region
    //首通
    public void FirstPassReward(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // "rewards" must be a dictionary. UserMgr both applies and displays it.
        Dictionary<string, object> rewards = (Dictionary<string, object>)dicDataTemp["rewards"];
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
        string sLevelID = dicDataTemp["id"].ToString();
        // The level id is sent as a string, converted from whatever type the decoder produced.
        Messenger<string>.Broadcast("FirstPassReward", sLevelID);
        // "ckpot" is optional. When present, it is applied after the Broadcast call has returned.
        if (dicDataTemp.ContainsKey("ckpot"))
        {
            DataSingleton<UserCkpotMgr>.instance.ApplyOneData((Dictionary<string, object>)dicDataTemp["ckpot"]);
        }

    }
    //世界争霸放船
    public void WorldFightPutHeros(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        // Without "data", the handler skips all GameControl updates and only fires
        // "WorldFightPutHeros".
        if (dicData.ContainsKey("data"))
        {
            Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
            // guildLv and myGuildLv are parsed as integers. A missing key or a non-integer value
            // throws before LordEnemyIds is touched.
            MonoSingleton<GameControl>.instance.Lord_GuildLevel = int.Parse(dicDataTemp["guildLv"].ToString());
            MonoSingleton<GameControl>.instance.Lord_MyGuildLevel= int.Parse(dicDataTemp["myGuildLv"].ToString());
            MonoSingleton<GameControl>.instance.pvpUserId = dicDataTemp["tuid"].ToString();
            // LordEnemyIds is cleared even when "roles" is absent, so ids from an earlier response
            // cannot linger.
            MonoSingleton<GameControl>.instance.LordEnemyIds.Clear();
            if (dicDataTemp.ContainsKey("roles"))
            {
                List<object> list = (List<object>)dicDataTemp["roles"];
                for (int i = 0; i < list.Count; i++)
                {
                    Dictionary<string, object> dic = (Dictionary<string, object>)list[i];
                    MonoSingleton<GameControl>.instance.LordEnemyIds.Add(dic["id"].ToString());
                }
                // The whole raw response goes to OnMatchData, but only when "roles" is present.
                DataSingleton<PvpUserMgr>.instance.OnMatchData(datas);

            }
        }
        // Fires whether or not "data" was present.
        Messenger.Broadcast("WorldFightPutHeros");
    }

    //世界争霸联盟排名接口
    public void WorldFightGuildList(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        List<object> listData = (List<object>)dicData["data"];
        // Re-keys the guild list by guild id string. For example, [{id:7,…},{id:9,…}] becomes
        // {"7":…, "9":…}. GuildKey.id + "" uses the enum member name as the field key.
        Dictionary<string, object> temGuildListdata = new Dictionary<string, object>();
        for (int i = 0; i < listData.Count; i++)
        {
            Dictionary<string, object> guildData = listData[i] as Dictionary<string, object>;
            // Dictionary.Add throws ArgumentException on a repeated guild id. An entry that is not
            // a dictionary makes the "as" cast yield null, and the indexer then throws.
            temGuildListdata.Add(guildData[GuildKey.id + ""].ToString(), listData[i]);
        }
        Messenger<Dictionary<string, object>>.Broadcast("WorldFightGuildList", temGuildListdata);
    }

    // 获取所有的英雄皮肤数据
    public void GetAllHeroSkinData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        List<object> listData = (List<object>)dicData["data"];
        // After the list is applied, the skin manager's IdDataDic is serialized to JSON and
        // logged. The serialization runs on every call.
        DataSingleton<UserHeroSkinMgr>.instance.ApplyDataBase(listData);
        Debuger.Log("AAAA Data=" + MiniJSON.Json.Serialize(DataSingleton<UserHeroSkinMgr>.instance.IdDataDic));
    }

    // 使用皮肤
    public void UseHeroSkin(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Passes the "data" dictionary to UserHeroSkinMgr.UseHeroSkin.
        DataSingleton<UserHeroSkinMgr>.instance.UseHeroSkin(dicDataTemp);
    }
   
    // 获取首充数据
    public void GetNewFirstPayData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp=(Dictionary<string, object>)dicData["data"];
        // Two response shapes share this handler. With "list", the page is brought up and only the
        // list is broadcast. Without it, the whole dictionary goes out on "GetNewFirstRewards".
        if (dicDataTemp.ContainsKey("list"))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageNewFirstPay(true);
            }
            List<object> listData = (List<object>)dicDataTemp["list"];
            Messenger<List<object>>.Broadcast("GetNewFirstPayData", listData);
        }
        else
        {
            Messenger<Dictionary<string, object>>.Broadcast("GetNewFirstRewards", dicDataTemp);
        }
        
    }

    // 获取在线礼品数据
    public void GetOnlineGift(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Like GetNewFirstPayData, the "list" key picks the branch, but both branches broadcast
        // the whole dictionary, under different event names.
        if (dicDataTemp.ContainsKey("list"))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageOnlineGift(true);
            }
            Messenger<Dictionary<string, object>>.Broadcast("GetOnlineGift", dicDataTemp);
        }
        else
        {
            Messenger<Dictionary<string, object>>.Broadcast("GetOnlineGiftReward", dicDataTemp);
        }

    }

    // 获取功能开放奖励数据
    public void GetModuleOpenReward(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // "list" decides only whether the page is brought up. The "GetModuleOpenReward" broadcast
        // happens in every case.
        if (dicDataTemp.ContainsKey("list"))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageModuleOpenReward(true);
            }
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetModuleOpenReward", dicDataTemp);
    }

    // 获取积分幸运数据
    public void GetIntegralLucky(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The page is brought up only when "rewards" is absent. The same event carries the
        // dictionary either way.
        if (!dicDataTemp.ContainsKey("rewards"))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageIntegralLucky(true);
            }
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetIntegralLucky", dicDataTemp);
    }

    // 刷新积分商店
    public void RefreshIntegralStore(object datas)
    {

    }

    // 获取积分商店数据
    public void GetIntegralStoreData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Brings up the store page when MainPageMgr exists, then broadcasts the store data
        // regardless.
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageIntegralStore(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetIntegralStoreData", dicDataTemp);
    }

    // 购买积分商店数据
    public void BuyIntegralStoreData(object datas)
    {
        // Forwards the raw response unchanged, like BuyGodPvpStoreItem.
        Messenger<object>.Broadcast("BuyIntegralStoreData", datas);
    }

    public void GetTimeLuckyData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // Brings up the page when possible, then broadcasts the "data" dictionary under
        // "GetTimeLuckyData".
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageTimeLucky(true);
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetTimeLuckyData", dicDataTemp);
    }

    public void GetResFindData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // "list" is read before the page check, so a missing key throws before the page is brought
        // up.
        List<object> listDataTemp = (List<object>)dicDataTemp["list"];
        if (MonoSingleton<MainPageMgr>.IsExist())
        {
            MonoSingleton<MainPageMgr>.instance.BringPageResFind(true);
        }
        Messenger<List<object>>.Broadcast("GetResFindData", listDataTemp);
    }

    public void BuyResFindData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // "rewards" is applied and shown first. The refreshed list is then sent on
        // "GetResFindData", the same event GetResFindData uses.
        Dictionary<string, object> dicRewards = (Dictionary<string, object>)dicDataTemp["rewards"];
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(dicRewards);
        List<object> listDataTemp = (List<object>)dicDataTemp["list"];
        Messenger<List<object>>.Broadcast("GetResFindData", listDataTemp);
    }

    public void GetXuYuanChiData(object datas)
    {
        Dictionary<string, object> dicData = (Dictionary<string, object>)datas;
        Dictionary<string, object> dicDataTemp = (Dictionary<string, object>)dicData["data"];
        // The page is brought up only when "getDiam" is absent. The broadcast carries the
        // dictionary in both cases.
        if (!dicDataTemp.ContainsKey("getDiam"))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                MonoSingleton<MainPageMgr>.instance.BringPageXuYuanChi(true);
            }
        }
        Messenger<Dictionary<string, object>>.Broadcast("GetXuYuanChiData", dicDataTemp);
    }


    #endregion
}
