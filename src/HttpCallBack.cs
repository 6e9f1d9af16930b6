/*
 * Handles decoded server responses, each method taking a dictionary whose "data" entry holds the
 * payload and pushing its contents into shared MonoSingleton and DataSingleton managers or onto
 * the Messenger event bus. Each handler runs independently, and most return quietly when "data" is
 * absent; GetAllLoadingPacket is the exception, since its second half reads "data" regardless.
 * Several handlers write the same shared state, such as UserMgr.saveSteps, FirstInitData.datas1013
 * and FirstInitData.sdkLoginData, so the most recent response wins. Within a handler, data is
 * applied to managers before flags are set or events broadcast, so listeners see the updated
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using Vellatro;

//http请求回调

public partial class HttpCallBack
{
	static Action TIME = null;
	public HttpCallBack() {
	
	}
	
	/// <summary>
	/// Applies the role, hot and full server lists to ServiceManager, then clears clickShowServers,
	/// marks hasGetServiceData and broadcasts DestroyXQLoginBtn; a response without "data" leaves
	/// every flag untouched.
	/// </summary>
	public void GetServiceList(object datas)
	{		
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	
		
			// All three lists are applied before the flags and the broadcast, so anything reacting
			// to DestroyXQLoginBtn or hasGetServiceData already finds the server data in place.
			MonoSingleton<ServiceManager>.instance.ApplyRoleServices(full_dict["roleServer"] as List<object>);
			MonoSingleton<ServiceManager>.instance.ApplyHotServices(full_dict["hotServer"] as List<object>);
			MonoSingleton<ServiceManager>.instance.ApplyServiceDatas(full_dict["serverList"] as List<object>);
			MonoSingleton<FirstInitData>.instance.clickShowServers = false;
			MonoSingleton<ServiceManager>.instance.hasGetServiceData = true;
			Messenger.Broadcast("DestroyXQLoginBtn");
		}
	}
	
	/// <summary>
	/// The "loginData" value is itself JSON text. It is parsed here only to copy channelId into
	/// VellatroManager when present, and the original unparsed string is what gets broadcast.
	/// </summary>
	public void OnLogin(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	

			string json = full_dict["loginData"].ToString();

			Dictionary<string, object> jsonData = Json.Deserialize(json) as Dictionary<string, object>;
			if (jsonData.ContainsKey("channelId")) {
				MonoSingleton<VellatroManager>.instance.channelId = jsonData["channelId"].ToString();
				Debuger.Log("Vellatro OnLogin --------------- " + MonoSingleton<VellatroManager>.instance.channelId);
			}

			// Listeners of OnLoginCallback receive the raw loginData JSON, not the parsed
			// dictionary, and must deserialize it themselves.
			Messenger<string>.Broadcast ("OnLoginCallback", json);
		}
	}

	/// <summary>
	/// Checks "data", "rewards" and "noEnforceGuilds" independently, so a response may carry any
	/// combination; the guide id is forwarded as text via the UpdateTeachStep event.
	/// </summary>
	public void UpdateTeachStep(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data")) 
		{
			string guideId = dict["data"].ToString();
			Messenger<string>.Broadcast("UpdateTeachStep",guideId);
		}

		if (dict.ContainsKey ("rewards"))
		{
			Dictionary<string,object> dic = dict["rewards"] as Dictionary<string,object>;
			DataSingleton<UserMgr>.instance.UpdateUserProperty(dic);
		}

		if (dict.ContainsKey("noEnforceGuilds"))
		{
			// "noEnforceGuilds" arrives as a JSON string, not a list, so it is deserialized first.
			// saveSteps is cleared before refilling so it mirrors the server exactly, e.g.
			// ["101","102"] leaves saveSteps holding "101" and "102" and nothing else.
			List<object> json_data = Json.Deserialize(dict["noEnforceGuilds"].ToString()) as List<object>;
			DataSingleton<UserMgr>.instance.saveSteps.Clear();
			for(int i=0;i<json_data.Count;i++)
			{
				DataSingleton<UserMgr>.instance.saveSteps.Add(json_data[i].ToString());
			}
		}
	}

	public void GetModuleOpenData(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data"))
		{
			Dictionary<string,object> full_dic = dict["data"] as Dictionary<string,object>;
			DataSingleton<UserModuleOpenMgr>.instance.ApplyModuleOpenData(full_dic);
		}
	}

	public void InduigeLogin(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data"))
		{
			Messenger.Broadcast("InduigeLoginSuccess");
		}
	}

	/// <summary>
	/// Module-open updates use exactly the same payload shape and handling as the initial fetch.
	/// </summary>
	public void UpdateModuleOpenData(object datas)
	{
		GetModuleOpenData(datas);
	}

	public void GetLobbyPlayersInfo(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data")) 
		{
			MonoSingleton<FirstInitData>.instance.datas1013 = dict["data"] as List<object>;			
		}
	}
	
	/// <summary>
	/// Loads the large login bundle: optional profile fields and guide steps first, then the
	/// group-purchase reminder flag, then a fixed set of sections (purchases, tasks, hall users,
	/// sign-in, activities, friends) and finally optional broadcast notices.
	/// </summary>
	public void GetAllLoadingPacket(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;

			if (full_dict.ContainsKey("guildName"))
			{
				// The final true argument is passed through to UserMgr.SetValue for both guildName
				// and titleId.
				DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(),full_dict["guildName"].ToString(),true);
			}
			if(full_dict.ContainsKey("titleId"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.titleId.ToString(),full_dict["titleId"].ToString(),true);
			}

			if (full_dict.ContainsKey("loginPopId"))
			{
				MonoSingleton<FirstInitData>.instance.loginPopId = full_dict["loginPopId"].ToString();
			}

			if (full_dict.ContainsKey("activityId"))
			{
				MonoSingleton<FirstInitData>.instance.activityId = full_dict["activityId"].ToString();
			}
	
			if (full_dict.ContainsKey("noEnforceGuilds"))
			{
				List<object> json_data = Json.Deserialize(full_dict["noEnforceGuilds"].ToString()) as List<object>;
				DataSingleton<UserMgr>.instance.saveSteps.Clear();
				for(int i=0;i<json_data.Count;i++)
				{
					DataSingleton<UserMgr>.instance.saveSteps.Add(json_data[i].ToString());
				}
			}

			// Decides the reminder flag stored under key "18" in pagePayActivityCheckIsFristSgin:
			// true as soon as any entry qualifies, false only after the last entry has been
			// checked with none qualifying. An empty list runs neither branch and leaves the
			// existing flag as it was.
			if(full_dict.ContainsKey("groupRewardInfos"))
			{
				List<object> grouplist = full_dict["groupRewardInfos"] as List<object>;
				Debug.Log("listcount:"+grouplist.Count);
				for(int i= 0; i<grouplist.Count;i++)
				{
					Dictionary<string, object> tuan = grouplist[i] as Dictionary<string, object>;
					Debug.Log("dicxount:"+tuan.Count);
					// An entry qualifies when state is exactly "0" or fetchState contains a "0"
					// anywhere. For entries
					// [{state:"1",fetchState:"1"},{state:"0",fetchState:"1"}], i=0 fails and is
					// not last, then i=1 matches, so the flag becomes true and the loop breaks.
					if(tuan["state"].ToString().Equals("0")||tuan["fetchState"].ToString().Contains("0"))
					{
						if(GlobalStaticData.pagePayActivityCheckIsFristSgin.ContainsKey("18")==false)
						{
							GlobalStaticData.pagePayActivityCheckIsFristSgin.Add("18",true);
						}
						else
						{
							GlobalStaticData.pagePayActivityCheckIsFristSgin["18"] = true;
						}
						Debug.Log("团购需要提醒");
						break;
					}
					else if(i == grouplist.Count-1)
					{
						if(GlobalStaticData.pagePayActivityCheckIsFristSgin.ContainsKey("18")==false)
						{
							GlobalStaticData.pagePayActivityCheckIsFristSgin.Add("18", false);
						}
						else
						{
							GlobalStaticData.pagePayActivityCheckIsFristSgin["18"] = false;
						}
						Debug.Log("团购不需要提醒");
					}
				}
			}
		}
		
		// From here on the keys purchase, tasks, bountytask, hallUsers, thirtyDailySign,
		// activitys, friendList, friendRequestList and recommendFriendList are read by indexer
		// without ContainsKey checks, so the payload must carry each of them.
		Dictionary<string, object> dd = dict["data"] as Dictionary<string, object>;
		List<object> json = dd["purchase"] as List<object>;
		
		DataSingleton<UserIAPMgr>.instance.ApplyDataBase(json);
		
		json = dd["tasks"] as List<object>;
		DataSingleton<UserDailyTaskMgr>.instance.ApplyDataBase(json);
		DataSingleton<UserDailyTaskMgr>.instance.ApplyBountyData(dd["bountytask"] as Dictionary<string, object>);

		// Writes the same datas1013 field that GetLobbyPlayersInfo sets, so whichever response
		// arrives later determines its value.
		MonoSingleton<FirstInitData>.instance.datas1013 = dd["hallUsers"] as List<object>;
		
		DataSingleton<SignIn30DayMgr>.instance.SetData(dd["thirtyDailySign"] as  Dictionary<string, object>);
		DataSingleton<UserPayActivityMgr>.instance.ApplyData(dd["activitys"] as List<object>, true);
		json = dd["friendList"] as List<object>;
		// The same ApplyDataBase call is used for confirmed friends (true) and pending requests
		// (false); the boolean selects which collection inside UserFriendMgr is filled.
		DataSingleton<UserFriendMgr>.instance.ApplyDataBase(json,true);
		json = dd["friendRequestList"] as List<object>;
		DataSingleton<UserFriendMgr>.instance.ApplyDataBase(json,false);
		json = dd["recommendFriendList"] as List<object>;
		DataSingleton<UserFriendMgr>.instance.ApplyRecommendDatas(json);
		// Incremented once per call, so each login-bundle load counts as one refresh.
		DataSingleton<UserFriendMgr>.instance.curRefreshTimes++;

		// Each broadcast entry is converted into a NoticeMgr.NoticeData, with rangeTime mapped to
		// offsetTime and repeat mapped to loopTimes, and the whole batch is handed to NoticeMgr in
		// one AddData call.
		if (dd.ContainsKey("broadCastInfos")) {
			List<object> broadCastInfos = dd["broadCastInfos"] as List<object>;
			List<NoticeMgr.NoticeData> noticeList = new List<NoticeMgr.NoticeData>();
			for (int i = 0; i < broadCastInfos.Count; i++) {
				Dictionary<string, object> broadCastInfo = broadCastInfos[i] as Dictionary<string, object>;
				NoticeMgr.NoticeData notice = new NoticeMgr.NoticeData();
				// Numeric fields are parsed from their string form, so a server value of 3 or "3"
				// both give 3; startTime is parsed as long rather than int.
				notice.level = int.Parse(broadCastInfo["level"].ToString());
				notice.content = broadCastInfo["content"].ToString();
				notice.id = int.Parse(broadCastInfo["id"].ToString());
				notice.offsetTime = int.Parse(broadCastInfo["rangeTime"].ToString());
				notice.beginTime = long.Parse(broadCastInfo["startTime"].ToString());
				notice.loopTimes = int.Parse(broadCastInfo["repeat"].ToString());
				noticeList.Add(notice);
			}
			DataSingleton<NoticeMgr>.instance.AddData(noticeList);
		}
	}

	/// <summary>
	/// Stores level rankings in LeaderboardMgr and then opens the ranking page on tab "2";
	/// GerPowerRankingData does the same for power with tab "1".
	/// </summary>
	public void GetLevelRankingData(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data"))
		{
			List<object> json = dict["data"] as List<object>;
			MonoSingleton<LeaderboardMgr>.instance.AppLevelDatas(json);
			MonoSingleton<MainPageMgr>.instance.BringPageRanking(true, "2");
		}
	}
	
	public void GerPowerRankingData(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;
		if (dict.ContainsKey ("data"))
		{
			List<object> json = dict["data"] as List<object>;
			MonoSingleton<LeaderboardMgr>.instance.ApplyPowerDatas(json);
			// The raw power list is also kept in ThreePowerData alongside the processed copy held
			// by ApplyPowerDatas.
			MonoSingleton<LeaderboardMgr>.instance.ThreePowerData = json;
			MonoSingleton<MainPageMgr>.instance.BringPageRanking(true, "1");
		}
	}

	public void SetFightVal(object datas)
	{
		Debuger.Log("提交战斗力成功");
	}
	
	/// <summary>
	/// Applies battle settlement results: user record, role experience, new roles and equipment,
	/// tutorial step and first-pass data, checkpoint, hero, defeat compensation and skins, each
	/// only when its key is present.
	/// </summary>
	public void UpdateUserGetEquipments(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;
			
			// UserMgr.ApplyDataBase takes a list, so the single user dictionary is wrapped in a
			// one-element list.
			List<object> json = new List<object>();
			if (full_dict.ContainsKey("user"))
			{
				json.Add(full_dict["user"]);
				DataSingleton<UserMgr>.instance.ApplyDataBase(json);
			}
			if (full_dict.ContainsKey("upRoles"))
			{
				Dictionary<string,object> roleDic= full_dict["upRoles"] as Dictionary<string,object>;		
				
				// upRoles maps role id to new experience. The value is stringified, parsed as an
				// integer and stored back as text under the exp key, so 120 and "120" both become
				// "120"; a non-integer value makes int.Parse throw.
				foreach(KeyValuePair<string,object> values in roleDic)
				{
					string id = values.Key;
					string exp = values.Value+string.Empty;
					Dictionary<string,string> hero = DataSingleton<UserRolesMgr>.instance.GetValuesById(id);
					
					hero[UserRolesKey.exp.ToString()+string.Empty] = (int.Parse(exp))+string.Empty;
					
				}
			}
			if (full_dict.ContainsKey("roles"))
			{
				List<object> roles = full_dict["roles"]  as List<object>;				
				DataSingleton<UserRolesMgr>.instance.ApplyDataBaseNoClear(roles);
			}
			if (full_dict.ContainsKey("equis"))
			{
				List<object> equis = full_dict["equis"] as List<object>;				
				DataSingleton<UserEquipMgr>.instance.ApplyDataBaseNoClear(equis);
			}

			// The tutorial step is saved only while the current mission has not been won.
			// resultType 1 selects winTeachId, 2 selects loseTeachId, and any other value leaves
			// teachId empty so nothing is saved.
			string missionId = MonoSingleton<GameControl>.instance.missionId;
			UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
			if (!info.hasWin)
			{
				string teachId = string.Empty;
				if (MonoSingleton<LevelManager>.instance.resultType == 1)
				{
					teachId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.winTeachId);
				}
				else if (MonoSingleton<LevelManager>.instance.resultType == 2)
				{
					teachId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.loseTeachId);
				}
				if (!string.IsNullOrEmpty(teachId))
				{
					Debuger.Log("GameOver ==== "+ teachId);
					MonoSingleton<TeachManager>.instance.SaveStep(teachId);
				}
				if (full_dict.ContainsKey("firstStone"))
				{
					MonoSingleton<LevelManager>.instance.firstPassData = full_dict["firstStone"] as Dictionary<string, object>;
				}
			}
			if (full_dict.ContainsKey("ckpot"))
			{
				DataSingleton<UserCkpotMgr>.instance.ApplyOneData(full_dict["ckpot"] as Dictionary<string,object>);
			}
			if (full_dict.ContainsKey("hero"))
			{
				DataSingleton<UserRolesMgr>.instance.ApplyOneData(full_dict["hero"] as Dictionary<string,object>);
				DataSingleton<UserMgr>.instance.SetFightVal();
			}
			if (full_dict.ContainsKey("defeatGive"))
			{
				Dictionary<string,object> d = full_dict["defeatGive"] as Dictionary<string,object>;
				DataSingleton<UserMgr>.instance.UpdateUserProperty(d);
				// IsGiveDefeat is set only when defeat compensation was actually delivered and
				// applied to the user properties.
				MonoSingleton<LevelManager>.instance.IsGiveDefeat = true;
			}
			if (full_dict.ContainsKey("skins"))
			{
				List<object> skins = full_dict["skins"] as List<object>;
				DataSingleton<UserHeroSkinMgr>.instance.AddSkin(skins);

			}
			// Set last, after every section has been applied, so code waiting on IsSettleDateBack
			// sees complete settlement data.
			MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		}
	}
	
	/// <summary>
	/// Same settlement flow as UpdateUserGetEquipments, with these differences: "roles" here is the
	/// id-to-experience map rather than a list of new roles, there is no defeatGive, and "rewards"
	/// are applied to the user and also handed to InitPlayer.
	/// </summary>
	public void UpdateActivityGetEquipments(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;
			
			List<object> json = new List<object>();
			if (full_dict.ContainsKey("user"))
			{
				json.Add(full_dict["user"]);
				DataSingleton<UserMgr>.instance.ApplyDataBase(json);
			}
		
			if (full_dict.ContainsKey("roles"))
			{
				// Handled exactly like upRoles above: each value must be integer text and is
				// written as a string into the role's exp field.
				Dictionary<string,object> roleDic= full_dict["roles"] as Dictionary<string,object>;		
				
				foreach(KeyValuePair<string,object> values in roleDic)
				{
					string id = values.Key;
					string exp = values.Value+string.Empty;
					Dictionary<string,string> hero = DataSingleton<UserRolesMgr>.instance.GetValuesById(id);
					
					hero[UserRolesKey.exp.ToString()+string.Empty] = (int.Parse(exp))+string.Empty;
					
				}
			}
			if (full_dict.ContainsKey("equis"))
			{
				List<object> equis = full_dict["equis"] as List<object>;				
				DataSingleton<UserEquipMgr>.instance.ApplyDataBaseNoClear(equis);
			}
			
			string missionId = MonoSingleton<GameControl>.instance.missionId;
			UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
			if (!info.hasWin)
			{
				string teachId = string.Empty;
				if (MonoSingleton<LevelManager>.instance.resultType == 1)
				{
					teachId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.winTeachId);
				}
				else if (MonoSingleton<LevelManager>.instance.resultType == 2)
				{
					teachId = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId,SceneTypeKey.loseTeachId);
				}
				if (!string.IsNullOrEmpty(teachId))
				{
					Debuger.Log("GameOver ==== "+ teachId);
					MonoSingleton<TeachManager>.instance.SaveStep(teachId);
				}
				if (full_dict.ContainsKey("firstStone"))
				{
					MonoSingleton<LevelManager>.instance.firstPassData = full_dict["firstStone"] as Dictionary<string, object>;
				}
			}
			if (full_dict.ContainsKey("ckpot"))
			{
				DataSingleton<UserCkpotMgr>.instance.ApplyOneData(full_dict["ckpot"] as Dictionary<string,object>);
			}
			if (full_dict.ContainsKey("hero"))
			{
				DataSingleton<UserRolesMgr>.instance.ApplyOneData(full_dict["hero"] as Dictionary<string,object>);
				DataSingleton<UserMgr>.instance.SetFightVal();
			}
			if(full_dict.ContainsKey("rewards"))
			{
				Dictionary<string,object> rewards = full_dict["rewards"] as Dictionary<string,object>;
				DataSingleton<UserMgr>.instance.UpdateUserProperty(rewards);
				// InitPlayer receives the rewards only if that singleton already exists, so
				// settlement works even when no player scene is loaded.
				if(MonoSingleton<InitPlayer>.IsExist())
					MonoSingleton<InitPlayer>.instance.SettleMentObjects = rewards;
			}

			if (full_dict.ContainsKey("skins"))
			{
				List<object> skins = full_dict["skins"] as List<object>;
				DataSingleton<UserHeroSkinMgr>.instance.AddSkin(skins);
				
			}

			MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		}
	}
	
	/// <summary>
	/// Rebuilds a credentials dictionary from whichever of account, password, platformId, sign,
	/// device and time are present, always adds the channel id from server settings, and stores it
	/// as JSON in sdkLoginData for the later login step.
	/// </summary>
	public void sysLogin(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	
			Dictionary<string, object> dic = new Dictionary<string, object>();
			if (full_dict.ContainsKey("account"))
			{
				dic.Add("account", full_dict["account"]);
			}
			if (full_dict.ContainsKey("password"))
			{
				dic.Add("password", full_dict["password"]);
			}
			if (full_dict.ContainsKey("platformId"))
			{
				dic.Add("platformId", full_dict["platformId"]);
				// platformId is kept separately as sdkUid in addition to being copied into the
				// credentials.
				MonoSingleton<FirstInitData>.instance.sdkUid = full_dict["platformId"].ToString();
			}
			if (full_dict.ContainsKey("sign"))
			{
				dic.Add("sign", full_dict["sign"]);
			}				
			if (full_dict.ContainsKey("device"))
			{
				dic.Add("device", full_dict["device"]);
			}
			if (full_dict.ContainsKey("time"))
			{
				dic.Add("time", full_dict["time"]);
			}		
			// channelId comes from the local serverSetting rather than the response, and the Add
			// cannot collide because channelId is never copied from the payload.
			dic.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
			string json = Json.Serialize(dic);

			Debug.Log ("998 ios 登录11111");
			MonoSingleton<FirstInitData>.instance.sdkLoginData = json;
			// account and password are read here without a presence check. With account "abc" and
			// password "xyz" the event carries "abc&xyz" and mode "1"; register, bind and password
			// change send "2", "3" and "4".
			Messenger<string,string>.Broadcast("sysSaveUserName", full_dict["account"].ToString()+"&"+full_dict["password"].ToString(), "1");
		}
	}

	/// <summary>
	/// Same credential rebuild as sysLogin, broadcasting sysSaveUserName with mode "2".
	/// </summary>
	public void sysRegister(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	
			Dictionary<string, object> dic = new Dictionary<string, object>();
			if (full_dict.ContainsKey("account"))
			{
				dic.Add("account", full_dict["account"]);
			}
			if (full_dict.ContainsKey("password"))
			{
				dic.Add("password", full_dict["password"]);
			}
			if (full_dict.ContainsKey("platformId"))
			{
				dic.Add("platformId", full_dict["platformId"]);
				MonoSingleton<FirstInitData>.instance.sdkUid = full_dict["platformId"].ToString();
			}
			if (full_dict.ContainsKey("device"))
			{
				dic.Add("device", full_dict["device"]);
			}
			if (full_dict.ContainsKey("sign"))
			{
				dic.Add("sign", full_dict["sign"]);
			}				
			if (full_dict.ContainsKey("time"))
			{
				dic.Add("time", full_dict["time"]);
			}		
			dic.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
			string json = Json.Serialize(dic);

			Debug.Log ("997 ios 注册222222");
			MonoSingleton<FirstInitData>.instance.sdkLoginData = json;
			
			Messenger<string,string>.Broadcast("sysSaveUserName", full_dict["account"].ToString()+"&"+full_dict["password"].ToString(), "2");
		}
	}

	/// <summary>
	/// Same credential rebuild as sysLogin, broadcasting sysSaveUserName with mode "3".
	/// </summary>
	public void sysBindTelephoneAnUser(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		
		if (dict.ContainsKey ("data"))
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	
			Dictionary<string, object> dic = new Dictionary<string, object>();
			if (full_dict.ContainsKey("account"))
			{
				dic.Add("account", full_dict["account"]);
			}
			if (full_dict.ContainsKey("password"))
			{
				dic.Add("password", full_dict["password"]);
			}
			if (full_dict.ContainsKey("platformId"))
			{
				dic.Add("platformId", full_dict["platformId"]);
				MonoSingleton<FirstInitData>.instance.sdkUid = full_dict["platformId"].ToString();
			}
			if (full_dict.ContainsKey("device"))
			{
				dic.Add("device", full_dict["device"]);
			}
			if (full_dict.ContainsKey("sign"))
			{
				dic.Add("sign", full_dict["sign"]);
			}				
			if (full_dict.ContainsKey("time"))
			{
				dic.Add("time", full_dict["time"]);
			}		
			dic.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
			string json = Json.Serialize(dic);		
		
			Debug.Log ("996 ios BindTelephone 222222");
			MonoSingleton<FirstInitData>.instance.sdkLoginData = json;
			
			Messenger<string,string>.Broadcast("sysSaveUserName", full_dict["account"].ToString()+"&"+full_dict["password"].ToString(), "3");
		}
	}

	/// <summary>
	/// Same credential rebuild as sysLogin, broadcasting sysSaveUserName with mode "4".
	/// </summary>
	public void sysCorrectPassword(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;		
		
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;	
			Dictionary<string, object> dic = new Dictionary<string, object>();
			if (full_dict.ContainsKey("account"))
			{
				dic.Add("account", full_dict["account"]);
			}
			if (full_dict.ContainsKey("password"))
			{
				dic.Add("password", full_dict["password"]);
			}
			if (full_dict.ContainsKey("platformId"))
			{
				dic.Add("platformId", full_dict["platformId"]);
				MonoSingleton<FirstInitData>.instance.sdkUid = full_dict["platformId"].ToString();
			}
			if (full_dict.ContainsKey("device"))
			{
				dic.Add("device", full_dict["device"]);
			}
			if (full_dict.ContainsKey("sign"))
			{
				dic.Add("sign", full_dict["sign"]);
			}				
			if (full_dict.ContainsKey("time"))
			{
				dic.Add("time", full_dict["time"]);
			}		
			dic.Add("channelId", MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.ios_ChannelId);
			string json = Json.Serialize(dic);
			
			Debug.Log ("996 ios sysCorrectPassword 222222");
			MonoSingleton<FirstInitData>.instance.sdkLoginData = json;
			
			Messenger<string,string>.Broadcast("sysSaveUserName", full_dict["account"].ToString()+"&"+full_dict["password"].ToString(), "4");
		}
	}

	/// <summary>
	/// A result of "1" broadcasts SendTelephoneCode; any other value shows a text tip; a missing
	/// result does nothing.
	/// </summary>
	public void sysSendTelephoneMessage(object datas)
	{
		Dictionary<string, object> dict = datas as Dictionary<string, object>;			
		if (dict.ContainsKey ("data")) 
		{
			Dictionary<string,object> full_dict = dict["data"] as Dictionary<string,object>;
			if (full_dict.ContainsKey("result"))
			{
				if (full_dict["result"].ToString() == "1")
				{
					Messenger.Broadcast("SendTelephoneCode");
				}
				else
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip("手机已经绑定或者其他原因，没有发送成功！");
				}
			}
		}
	}
}
