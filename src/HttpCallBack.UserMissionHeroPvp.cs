/*
 * Handles server responses for user, hero, equipment, mission and arena requests as methods of the
 * partial HttpCallBack class. Each handler receives the parsed JSON response as an object and
 * casts it to a string-keyed dictionary. It reads the "data" payload and some top-level keys, then
 * writes the values into the shared DataSingleton and MonoSingleton managers, the static Constant
 * fields or PlayerPrefs. Most handlers then broadcast a Messenger event or open a main-page panel.
 * The stores are updated before the broadcast, so listeners already read the new values.
 */
using System;
using System.Collections.Generic; 
using UnityEngine; 

public partial class HttpCallBack
{
	//刷新用户，角色，数据，主页的名字，位置,钻石，体力。  
	
    public void UpdateUserData(object datas)
    {    
        // datas must be a Dictionary<string, object>; any other type makes dic null, and the first
        // ContainsKey call then throws.
        Dictionary<string , object> dic = datas as Dictionary<string , object >;       

        // Two passes read "data": this one sets the base user record and its fields, and the pass
        // further down sets roles, equips, checkpoints, skins and modules after the server
        // constants are set.
        if(dic.ContainsKey("data")){   
		   // ApplyDataBase takes a list of records, so the single user object is wrapped in a
		   // one-element list.
		   List<object> listObj = new List<object>();
		   listObj.Add(dic["data"]);
	       DataSingleton<UserMgr>.instance.ApplyDataBase(listObj);		
		   // The user record is applied first and then given the extra fields below, so these
		   // SetValue writes replace any matching keys from ApplyDataBase.
		   Dictionary<string , object > dataDic = dic["data"] as Dictionary<string , object >;   
			//更新lastFetchTime
	        if(dataDic.ContainsKey("lastFetchTime")){
               string timeStr = dataDic["lastFetchTime"].ToString();     
               DataSingleton<UserMgr>.instance.SetValue(UserKey.lastFetchTime.ToString() , timeStr , true);				
			}	        
            if (dataDic.ContainsKey ("activity")) {           
				// The activity block is only serialized back to JSON and logged; it is not stored
				// here.
				Debuger.Log("activity="+MiniJSON.Json.Serialize(dataDic["activity"]));
            }
            if (dataDic.ContainsKey ("fetchDays")) {                                               
				DataSingleton<UserMgr>.instance.SetValue(UserKey.fetchDays.ToString() , dataDic["fetchDays"].ToString() , true);					
            }
   			//装备获取记录
            if (dataDic.ContainsKey("equi_record")) {
				// The record is cleared before it is rebuilt, so it holds only the entries in this
				// response. Because the source is a dictionary, its keys are unique and the Add
				// calls below cannot collide.
				DataSingleton<UserEquipMgr>.instance.getEquipDic.Clear();
				Dictionary<string, object> eqList = dataDic ["equi_record"] as Dictionary<string, object>;
				foreach (KeyValuePair<string, object> kv in eqList) {
					DataSingleton<UserEquipMgr>.instance.getEquipDic.Add (kv.Key, kv.Value.ToString ());
				}
            }        
        }
		//token
		if(dic.ContainsKey("token")){
		   DataSingleton<UserMgr>.instance.token = dic["token"].ToString();  		         
		}
	    // pvp  cd  
		if(dic.ContainsKey("pvp_cd")){
                 // This and the other int.Parse calls below need the value to print as a whole
                 // number in int range. A value of 1.5 throws FormatException, and a value above
                 // 2147483647 throws OverflowException.
                 Constant.PvpCdTime = int.Parse(dic["pvp_cd"].ToString());
		}     
	    //体力恢复时间(随着竞技场的时间调配刷新)
		if(dic.ContainsKey("power_cd")){
                 Constant.PowerBackTime = int.Parse(dic["power_cd"].ToString());
		}
		//下一次免费传授技能的CD
		if(dic.ContainsKey("skill_point_cd")){
                 Constant.SkillPointCdTime = int.Parse(dic["skill_point_cd"].ToString());
		}
		//修改名字需要多少钻石
		if(dic.ContainsKey("modify_user_name_cost")){
                 // modify_user_name_cost is read twice: here as an int, and below as the raw
                 // string in Constant.modify_user_name_cost.
                 Constant.CorrectSummonerNameConsumpDia = int.Parse(dic["modify_user_name_cost"].ToString());
		}
        //战斗时长
        if(dic.ContainsKey("pvp_time_cost")){
            Constant.PvpTime = int.Parse(dic["pvp_time_cost"].ToString());
		}
        //心跳时长
        if (dic.ContainsKey("heart_beat")) {
            Constant.HeartBeatTime = int.Parse(dic["heart_beat"].ToString());
        }
        //漩涡战时长
		if(dic.ContainsKey("hunt_battle_time")){
            Constant.hunt_battle_time = int.Parse(dic["hunt_battle_time"].ToString());
		}
        //漩涡战的首次生成时间
		if(dic.ContainsKey("guild_battle_first_open_time")){
			// The key is built by concatenating the enum with an empty string, which gives the
			// same text as the ToString calls used elsewhere.
			DataSingleton<UserMgr>.instance.SetValue(UserKey.worldFightFirstOpenTime + string.Empty ,dic["guild_battle_first_open_time"].ToString() , true);
		}

		//酒馆
		if (dic.ContainsKey ("limit_friend_power")) {
			Constant.GetPowerLimit = int.Parse (dic ["limit_friend_power"].ToString ());
		}
		if (dic.ContainsKey ("limit_friend_count")) {
			Constant.MaxFriendCount = int.Parse (dic ["limit_friend_count"].ToString ());
		}
		if (dic.ContainsKey ("limit_blacklist_count")) {
			Constant.MaxBlackListCount = int.Parse (dic ["limit_blacklist_count"].ToString ());
		}
		// This flag is set on every call, whatever keys the response holds.
		DataSingleton<UserMgr>.instance.IsGetNewTexture = true;

		//改名和创建公会花费
		if (dic.ContainsKey ("modify_user_name_cost")) {
			Constant.modify_user_name_cost = dic ["modify_user_name_cost"].ToString ();
		}
		if (dic.ContainsKey ("create_guild_cost")) {
			Constant.create_guild_cost = dic ["create_guild_cost"].ToString ();
		}
		//修改公会名
		if (dic.ContainsKey ("modify_guildName_cost")) {
			Constant.modify_guildName_cost = dic ["modify_guildName_cost"].ToString ();
		}

		//fb扫荡的价钱
		if (dic.ContainsKey ("pve_sweep_diam_cost")) {
			Constant.pve_sweep_diam_cost = int.Parse (dic ["pve_sweep_diam_cost"].ToString ());
		}

		//公会boss等待时间
		if (dic.ContainsKey ("guild_boss_waitTime")) {
			Constant.guild_boss_waitTime = dic ["guild_boss_waitTime"].ToString ();
		}

		//公会boss 队长进入时间间隔
		if (dic.ContainsKey ("guild_into_interval")) {
			Constant.guild_into_interval = dic ["guild_into_interval"].ToString ();
		}



		// Each sub-list is applied only when its key is present, so a response without "roles"
		// leaves the role store as it was.
		if (dic.ContainsKey ("data")) {
			Dictionary<string , object> singleUserDataDic = dic["data"] as Dictionary<string , object >;
			if (singleUserDataDic.ContainsKey("roles")) {

				List<object> roleslist = singleUserDataDic ["roles"] as List<object>;
				DataSingleton<UserRolesMgr>.instance.ApplyDataBase (roleslist);
			}

			if(singleUserDataDic.ContainsKey ("equips")){
				List<object> equipslist = singleUserDataDic["equips"] as List<object>;
				DataSingleton<UserEquipMgr>.instance.ApplyDataBase(equipslist);
			}

			//主线关卡数据
			if(singleUserDataDic.ContainsKey ("ckpot")){
				List<object> ckpotlist = singleUserDataDic ["ckpot"] as List<object>;
				DataSingleton<UserCkpotMgr>.instance.ApplyDataBase (ckpotlist);
			}

			//皮肤
			if(singleUserDataDic.ContainsKey ("skins")){
				List<object> skinlist = singleUserDataDic ["skins"] as List<object>;
				DataSingleton<UserHeroSkinMgr>.instance.ApplyDataBase (skinlist);
				// Logs the whole skin store after applying, not just the incoming list.
				Debuger.Log ("Hero skins Data=" + MiniJSON.Json.Serialize (DataSingleton<UserHeroSkinMgr>.instance.IdDataDic));
			}
					
			//random skills的模块
			if (singleUserDataDic.ContainsKey ("modules")) {
				Dictionary<string, object> moduleDic = singleUserDataDic ["modules"] as Dictionary<string, object>;

				// Unlike the lists above, modules arrive as a dictionary and go through a separate
				// apply method.
				DataSingleton<UserModuleOpenMgr>.instance.ApplyModuleOpenData (moduleDic);
			}
		}

		if (dic.ContainsKey ("talent")) {//魔符
			List<object> pasivelist = dic ["talent"] as List<object>;
			DataSingleton<UserTalentMgr>.instance.ApplyDataBase (pasivelist);
		}

		// Both shop timing keys are deleted on every user refresh, so the next shop refresh counts
		// as the first one.
		if (PlayerPrefs.HasKey ("SelfPriceFirst")) {//如果重新登录游戏，把更新时间还原为没有更新过的
			PlayerPrefs.DeleteKey ("SelfPriceFirst");
		}
		if (PlayerPrefs.HasKey ("VipMallFirst")) {//如果重新登录游戏，把vip商店更新时间还原为没有更新过的
			PlayerPrefs.DeleteKey ("VipMallFirst");
		}

		if (dic.ContainsKey ("regtime")) {
			DataSingleton<UserMgr>.instance.SetValue(UserKey.regtime.ToString() , dic ["regtime"].ToString() , true);		
		}

		// Read after the user record was applied, so this logs the level from this response.
		string level=DataSingleton<UserMgr>.instance.GetLevel().ToString();
		Debuger.Log ("level="+level);

		//用于监测玩家是否在首次登录时登录游戏
		string isNewUser = string.Empty;
		// Only the presence of analysisData matters: it makes the flag "1", and otherwise the flag
		// stays empty.
		if (dic.ContainsKey ("analysisData")) {
			isNewUser = "1";
		}
		// Fills the SDK user report from the stores updated above, so it must run after the user,
		// VIP and guild data are applied.
		Vellatro.VellatroUserInfo extData = new Vellatro.VellatroUserInfo ();
		extData.typeid = "1";
		extData.sdkUid = MonoSingleton<FirstInitData>.instance.sdkUid;
		extData.sdkName = MonoSingleton<FirstInitData>.instance.sdkName;
		extData.roleId = DataSingleton<UserMgr>.instance.GetValue (UserKey.uid.ToString ());
		extData.roleName = DataSingleton<UserMgr>.instance.GetValue (UserKey.nickname.ToString ());
		extData.roleLevel = DataSingleton<UserMgr>.instance.GetLevel().ToString ();
		extData.zoneId = MonoSingleton<ServiceManager>.instance.currentServiceData.id;
		extData.zoneName = MonoSingleton<ServiceManager>.instance.currentServiceData.name;
		extData.balance = DataSingleton<UserMgr>.instance.GetValue (UserKey.diam.ToString ());
		extData.vip = DataSingleton<VipMgr>.instance.VipLevel ().ToString ();
		extData.partyName = DataSingleton<UserMgr>.instance.GetValue (UserKey.guildName.ToString ());
		if (dic.ContainsKey ("regtime")) {
			string regtimeErly = dic ["regtime"].ToString ();
			// Integer division by 1000 truncates, for example "1500000123456" becomes 1500000123.
			// long.Parse throws if regtime is not an integer string.
			long outData = long.Parse (regtimeErly) / 1000;
			extData.regtime = outData.ToString();
		}
		MonoSingleton<Vellatro.VellatroManager>.instance.SubmitUserInfo (extData);

		//透传参数createNew
		string createNew = string.Empty;
		if (dic.ContainsKey ("createNew")) {
			// Copied from the response when present, and left empty otherwise.
			createNew = dic ["createNew"].ToString ();
		}
		// Broadcast last, after every store above has been written.
		Messenger.Broadcast ("UpdateUserData");	
    }


	/// <summary>
	/// Scans every top-level entry and acts only on "data". The direct cast throws
	/// InvalidCastException if that value is not a List&lt;object&gt;.
	/// </summary>
	public void UpdateUserRolesData(object datas){
		Dictionary<string, object> dic = datas as Dictionary<string, object>;  
		foreach (KeyValuePair <string, System.Object> e in dic) {
			if (e.Key == "data") {
				List<object> listObj = (List<object>)e.Value;
				DataSingleton<UserRolesMgr>.instance.ApplyDataBase (listObj);
			}
		}
	}
	
	//兑换码
	public void ExchangeCodeGetGoods(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;       
		if(dic.ContainsKey("data"))
		{   
			// The whole "data" object is passed on as the reward dictionary, and the success event
			// fires only when "data" is present.
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >;      
			DataSingleton<UserMgr>.instance.UpdateAndShowRewards(singleDataDic);
			Messenger.Broadcast("ExchangeCodeSuccess");	

		}        
	}

	//30天登录活动
	public void Get30Hero(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;       
		if(dic.ContainsKey("data"))
		{   
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >;       
			// With rewards, they are applied and shown. Without them, the stored fetchDays decides
			// whether a heartbeat is sent.
			if(singleDataDic.ContainsKey("rewards")){
				Dictionary<string , object > rewardsDic = singleDataDic["rewards"] as Dictionary<string , object >; 
				DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic ); 
			}else{
				// Worked cases: a stored fetchDays of "12" does nothing; "30" or an empty value
				// sends the heartbeat. A non-numeric, non-empty value makes int.Parse throw. The
				// lobby refresh below fires in every no-rewards case.
				if(!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30){                
	        }else{
	        	//在最后一天领取钻石后，重刷钻石
        		MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);  
	        }   
		        Messenger.Broadcast("RebrushLobbyData");

			}
							
			// The server's fetchDays replaces the stored value, and the same string goes to the
			// panel's Dates.
			if(singleDataDic.ContainsKey("fetchDays")){
				DataSingleton<UserMgr>.instance.SetValue(UserKey.fetchDays.ToString() , singleDataDic["fetchDays"].ToString() , true);   
				// Outside the main scene the panel is CommonPageMgr's.
				Page30GetHero page30 = MonoSingleton<MainPageMgr>.IsExist() ? MonoSingleton<MainPageMgr>.instance.Context.page30GetHero : (Page30GetHero)MonoSingleton<CommonPageMgr>.instance.page30GetHero;
				page30.Dates=singleDataDic["fetchDays"].ToString ();
			}
			//如果领取有了转换成功时间
	        if(singleDataDic.ContainsKey("lastFetchTime")){

	        	// The 30-day panel refresh event fires only when the response carries
	        	// lastFetchTime.
	        	DataSingleton<UserMgr>.instance.SetValue(UserKey.lastFetchTime.ToString() , singleDataDic["lastFetchTime"].ToString() , true);	
                Messenger.Broadcast("Rebrush30GetHero");   
			}
		}        
	}

	//主线影分身
	public void GetUserMissionInfo(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		   // "data" is expected to be a list of checkpoint records, which replace the checkpoint
		   // store through ApplyDataBase.
		   List<object> lisObj = dic["data"] as List<object >;   
		   DataSingleton<UserCkpotMgr>.instance.ApplyDataBase(lisObj);         
		}          
	}
  
	//公会对战
	public void GetGuildNamesData(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		  Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >;
		  if(singleDataDic.ContainsKey("name")){//工会名字
		  	  // The guild fight page opens only while the main page manager exists; elsewhere only
		  	  // the name is stored.
		  	  DataSingleton<UserMgr>.instance.GuildNames = singleDataDic["name"].ToString();
		  	  if(MonoSingleton<MainPageMgr>.IsExist()){
				  MonoSingleton<MainPageMgr>.instance.BringPageGuildFight(true);
		  	  }	     
		  }
		}          
	}

	//每个章节获取奖励状态
	public void GetMissionChapterReward(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		  Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;

		  // Rewards and chapter state are applied separately, and the refresh event fires only
		  // when "info" is present.
		  if(singDataDic.ContainsKey("obtains")){
		  	 Dictionary<string , object > rewardsDic = singDataDic["obtains"] as Dictionary<string , object >; 
		     DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardsDic);
		  }    
		  if(singDataDic.ContainsKey("info")){
		  	  Dictionary<string , object > getDataDic = singDataDic["info"]as Dictionary<string , object >; 
		  	  // A single chapter record is applied through ApplyOneData rather than a full list
		  	  // replace.
		  	  DataSingleton<UserCkstarRewardMgr>.instance.ApplyOneData(getDataDic);
		  	  Messenger.Broadcast("OnGetMissionChapterReward");
		  }           
		}                   
	}
	//获取数据
	public void GetUserMissionChapterReward(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		  // Replaces the chapter reward store with the full list from the server.
		  List<object> listObj = dic["data"] as List<object >;
		  DataSingleton<UserCkstarRewardMgr>.instance.ApplyDataBase(listObj);
		}                   
	}
  

 //重置精英关卡次数
	public void OnResetElitMission(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		  Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;
		  // The diamond count is the server's new total, written as is.
		  if(singDataDic.ContainsKey("diam")){
		  	DataSingleton<UserMgr>.instance.SetValue(UserKey.diam.ToString() , singDataDic["diam"].ToString() , true);
		  }  
		  if(singDataDic.ContainsKey("info")){
		  	// The reset mission record is applied alone, and the event fires only after it is
		  	// stored.
		  	DataSingleton<UserCkpotMgr>.instance.ApplyOneData(singDataDic["info"] as Dictionary<string , object >);
		  	Messenger.Broadcast("OnResetElitMission");
		  }          
		}        
	}
	
	//快速卖装备
	public void OnQuickSellEquip(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		  Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;
	      

		  // "gold" and "equipIds" are read with the indexer, so a "data" without either throws
		  // KeyNotFoundException.
		  string gold = singDataDic["gold"].ToString();
		  DataSingleton<UserMgr>.instance.SetValue(UserKey.gold.ToString() , gold , true);
	        
		  List<object> equipIds = singDataDic["equipIds"] as List<object>;
		  // Each sold id is converted to a string to match the store's keys; ids not in the store
		  // are skipped.
		  foreach(object oid in equipIds){
			 if(DataSingleton<UserEquipMgr>.instance.IdDataDic.ContainsKey(oid.ToString())){	
				  DataSingleton<UserEquipMgr>.instance.IdDataDic.Remove(oid.ToString());
			 }
		  }
		  // Broadcast after the gold total and every removal are done.
		  Messenger.Broadcast("OnQuickSellEquip");
		}        
	}
  
	//装备吞噬
	public void OnEquipAddSoul(object datas)
	{
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
		   Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;
		   string resultStr = singDataDic["result"].ToString();
           // Only the exact string "1" counts as success; any other value, such as "0", is a
           // failure.
           bool isSuccess = resultStr == "1" ;         
		   //更新玩家属性值更新金币的值
		   DataSingleton<UserMgr>.instance.UpdateUserProperty(singDataDic);   
		   string modifyEquipId = null;
		   if(singDataDic.ContainsKey("equis")){
			   List<object> equisList = singDataDic["equis"] as List<object >;
			   // Only the first entry of "equis" is read for the id, and an empty list throws
			   // ArgumentOutOfRangeException. Without "equis", the event carries a null id.
			   Dictionary<string , object >  equisDic =  equisList[0] as Dictionary<string , object >;
			   modifyEquipId = equisDic[UserEquipKey.id.ToString()].ToString();   
		   }    
			Messenger<string , bool>.Broadcast("OnEquipAddSoul" , modifyEquipId , isSuccess);    
		}        
	}

	//user/equip/list
	public void UpdateUserEquipsData(object datas){
		//       接口返回值
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
		// Same pattern as UpdateUserRolesData, but it replaces the equipment store.
		foreach (KeyValuePair <string, System.Object> e in dic) {
			if (e.Key == "data") {
				List<object> listObj = (List<object>)e.Value;
				DataSingleton<UserEquipMgr>.instance.ApplyDataBase (listObj);
			}
		}
	}

	//user/role/equip
	public void SendUserRolesEquiptData(object datas){

		// No state is updated for this response; it is only logged.
		Debuger.Log ("SendUserRolesEquiptData successfull");
		
	}

	//user/role/update
	public void SendUserRolesData(object datas){
		Debuger.Log ("SendUserRolesData successfull");
	}      
	

	//一键换装
	public void OneKeyEquip(object datas){
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
		foreach (KeyValuePair <string, System.Object> e in dic) {
			if (e.Key == "data") {
				// "roles" and "equis" are both read with the indexer and cast directly, so each
				// must be present and be a list.
				Dictionary<string ,object > singleDataDic = (Dictionary<string , object >)e.Value;
				object objRoles = singleDataDic["roles"];
				object objItems = singleDataDic["equis"];
				// CorrectDataBase is used here instead of ApplyDataBase, for both roles and
				// equips.
				DataSingleton<UserRolesMgr>.instance.CorrectDataBase((List<object>)objRoles);
				DataSingleton<UserEquipMgr>.instance.CorrectDataBase((List<object>)objItems);
				// Both events fire once both stores are corrected.
				Messenger.Broadcast("OneKeyEquipSuccess");
				Messenger.Broadcast("RefeshEquip");
			}
		}
	}

	//quality/upgrade
	public void HeroQualityUpgrade(object datas){
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
		foreach (KeyValuePair <string, System.Object> e in dic) {
			if (e.Key == "data") {
				//旧属性
				string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
				// The star level is stored as a string and must parse as an int.
				int heroStar = int.Parse (DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (heroId, UserRolesKey.starlv + string.Empty));
				DataSingleton<UserRolesMgr>.instance.OldAttrData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAllStarLv (heroId, heroStar, false, string.Empty);

				Dictionary<string , object > singleDataDic = (Dictionary<string , object >)e.Value;
				object role = singleDataDic ["role"];
				Dictionary<string,string > curValueDic = new Dictionary<string, string>();
				foreach (KeyValuePair <string, System.Object> re in (Dictionary<string , object>)role) {
					// Each role value becomes a string; a null value becomes an empty string. Add
					// cannot collide because the source keys are unique.
					curValueDic.Add(re.Key,re.Value+ string.Empty);

				}
				DataSingleton<UserRolesMgr>.instance.ApplyOneData(curValueDic);
				//新战斗例
				DataSingleton<UserMgr>.instance.SetFightVal();

				object user = singleDataDic["user"];
				List<object> lisObj=new List<object>();
				// Wrapped in a one-element list because ApplyDataBase takes a list of records.
				lisObj.Add(user);
				DataSingleton<UserMgr>.instance.ApplyDataBase(lisObj);

				//更新玩家属性值
				Dictionary<string, object> obtainswards = singleDataDic ["obtains"] as Dictionary<string, object>;
				// "obtains" is cast with as, so a missing or non-dictionary value passes null to
				// UpdateUserProperty.
				DataSingleton<UserMgr>.instance.UpdateUserProperty(obtainswards);
				Messenger.Broadcast("OnHeroQualityUpgrade");
			}
		}
	}

	public void SendQualityExp(object datas){

		//品质升级蓝药
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
		if (dic.ContainsKey ("data")) {
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >;

			//旧属性
			string heroId = MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId;
			int heroStar = int.Parse (DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName (heroId, UserRolesKey.starlv + string.Empty));
			DataSingleton<UserRolesMgr>.instance.OldAttrData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAllStarLv (heroId, heroStar, false, string.Empty);

			if (singleDataDic.ContainsKey ("result")) {
				Debuger.Log ("SendQualityExp " + singleDataDic ["result"].ToString ());
			}
			if (singleDataDic.ContainsKey ("role")) {//角色属性更新
				object role = singleDataDic ["role"];
				List<object> lisObj=new List<object>();
				lisObj.Add(role);
				// ApplyDataBaseNoClear merges the single role record without clearing the other
				// roles.
				DataSingleton<UserRolesMgr>.instance.ApplyDataBaseNoClear(lisObj);
			}
		}
		// spar is read from the top level of the response, not from "data".
		if(dic.ContainsKey("spar")){
			DataSingleton<UserMgr>.instance.SetValue(UserKey.spar.ToString() , dic["spar"].ToString() , true);
		}
	    // Broadcast whether or not "data" or "spar" was present.
	    Messenger.Broadcast("UpdateHeroInjectData");

	}
	
    private void UpdateUserAndRole(object datas){
        Dictionary<string , object> dic = datas as Dictionary<string , object >;
        if(dic.ContainsKey("data"))
        {   
            // Shared by OnUpStar and OnUpLevel. It applies the user record and merges the role
            // fields into the role's stored values.
            Dictionary<string, object> singleDataDic = dic["data"] as Dictionary<string , object >;
            if(singleDataDic.ContainsKey("user")){
				List<object> lisObj=new List<object>();
				lisObj.Add(singleDataDic["user"]);
	            DataSingleton<UserMgr>.instance.ApplyDataBase(lisObj);
            }
            if(singleDataDic.ContainsKey("role")){
                Dictionary<string, object> roleDic = singleDataDic["role"]as Dictionary<string , object >;
                // The hero id comes from the role's own id field; a missing id throws
                // KeyNotFoundException.
                string heroId = roleDic[RoleKey.id + string.Empty] + string.Empty;
                Dictionary<string ,string> upDic = DataSingleton<UserRolesMgr>.instance.GetValuesById(heroId);
                foreach(KeyValuePair<string, object> kd in roleDic){
                    // Each incoming field overwrites or adds its key in the dictionary returned
                    // for that id, stored as a string. A field absent from the response keeps its
                    // old value.
                    upDic[kd.Key] = kd.Value + string.Empty ;
                }
            }

        }
    }

    public void OnUpStar(object datas){
        Debuger.Log("OnUpStar");
        // Role data is merged before the broadcast and the success page, so both see the new star
        // level.
        UpdateUserAndRole(datas);
        Messenger.Broadcast("OnUpdateHeroInfo");
        if(MonoSingleton<MainPageMgr>.IsExist()){
            MonoSingleton<MainPageMgr>.instance.BringPageStarUpSuccess(true);
            
        }
    }

    /// <summary>
    /// Same update as OnUpStar but without the success page.
    /// </summary>
    public void OnUpLevel(object datas){
        UpdateUserAndRole(datas);
        Messenger.Broadcast("OnUpdateHeroInfo");
    }

    //竞技场复活时间
    public void GetPvpRecoverTime(object datas)
    {
        Dictionary<string, object> dic = datas as Dictionary<string, object>;
        if (dic.ContainsKey("data"))
        {
            Dictionary<string, object> singleDataDic = dic["data"] as Dictionary<string, object>;
            if (singleDataDic.ContainsKey("pvpCount"))
            {
                // The response key "pvpCount" is stored under the lowercase UserKey.pvpcount.
                DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcount.ToString(), singleDataDic["pvpCount"].ToString(), true);
            }		
			if(singleDataDic.ContainsKey("recoverTime")){
				DataSingleton<PvpUserRolesMgr>.instance.recoverTime = singleDataDic["recoverTime"].ToString();
			}
        }
    }


	//开启匹配，竞技场


	public void OnMatchPvp(object datas){
		// pvpCount and recoverTime are read from the top level here, unlike GetPvpRecoverTime,
		// which reads them from "data".
		Dictionary<string, object> dic = datas as Dictionary<string , object >;  	
		if (dic.ContainsKey ("pvpCount")) {
			DataSingleton<UserMgr>.instance.SetValue (UserKey.pvpcount.ToString (), dic ["pvpCount"].ToString (), true);	
		}
		if (dic.ContainsKey ("recoverTime")) {
			DataSingleton<PvpUserRolesMgr>.instance.recoverTime = dic ["recoverTime"].ToString();
		}
		// The whole response goes to PvpUserMgr before the role and rank fields below are applied.
		DataSingleton<PvpUserMgr>.instance.OnMatchData(datas);
		if(dic.ContainsKey("data"))
		{   
			Dictionary<string, object> singleDataDic = dic["data"] as Dictionary<string , object >;
			if(singleDataDic.ContainsKey("firstPassFifth")){
				
				DataSingleton<RankRewardMgr>.instance.Pvp50State = singleDataDic["firstPassFifth"].ToString();
			}
			if(singleDataDic.ContainsKey("pvpRoles")){
				List<object> missonList = singleDataDic ["pvpRoles"] as List<object>;
				foreach (object item in missonList) {
					
					// Each arena role needs "id" and "defpos", and the id must already be in the
					// role store, or the indexer throws KeyNotFoundException.
					Dictionary<string, object> dic1 = item as Dictionary<string, object>;
					string roleId = dic1 ["id"].ToString ();//id
					string defpos = dic1 ["defpos"].ToString ();;//pos
					// Writes only the defence position into the existing role record; other fields
					// keep their values.
					DataSingleton<UserRolesMgr>.instance.IdDataDic [roleId] [UserRolesKey.defpos.ToString ()] = defpos;
				}
			}
			if (singleDataDic.ContainsKey ("maxrank")) {
				//更新我的最高天梯排名
				string index = singleDataDic ["maxrank"].ToString ();
				DataSingleton<UserMgr>.instance.SetValue (UserKey.maxrank.ToString (), index, true);	
			}
			if (MonoSingleton<MainPageMgr>.IsExist ()) {
				// The arena page opens only when "data" is present and the main page manager
				// exists.
				MonoSingleton<MainPageMgr>.instance.BringPvpPage (true);
			}
		}
		if (dic.ContainsKey ("ranks")) {
			List<object> charList = dic ["ranks"] as List<object>;
			// The list is stored as it arrives, without copying its entries.
			DataSingleton<PvpUserRolesMgr>.instance.ranks = charList;
		}
	}

	//排行榜领取奖励
	public  void GetPvp50Reward(object datas){
		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data"))
		{   
			Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;
			if(singDataDic.ContainsKey("rewards")){
				Dictionary<string, object> roleDic = singDataDic["rewards"]as Dictionary<string , object >;
				// Rewards are applied and shown before the event, so listeners see the updated
				// totals.
				DataSingleton<UserMgr>.instance.UpdateAndShowRewards(roleDic);
				Messenger.Broadcast("GetPvp50Reward");
			}

		}                   
	}



	//pvp对战结束后的消息返回
	public void PvpGameOver(object datas){

		Dictionary<string , object> dic = datas as Dictionary<string , object >;
		if(dic.ContainsKey("data")){
			Dictionary<string , object > singDataDic = dic["data"] as Dictionary<string , object >;
			// oldRank, newRank and result are read with the indexer and must be present. The ranks
			// must parse as ints.
			int oldRank = int.Parse(singDataDic["oldRank"] + string.Empty);
			int newRank = int.Parse(singDataDic["newRank"] + string.Empty);

			int addDiam = 0 ;
			if(singDataDic.ContainsKey("diam")){
				string nowDia = singDataDic["diam"] + string.Empty; 
				// The gain is the server total minus the stored total, taken before the stored
				// value is overwritten. For example, 100 stored and "150" received gives addDiam
				// 50. Without "diam", addDiam stays 0.
				addDiam = int.Parse(nowDia) - int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam + string.Empty)); 
				DataSingleton<UserMgr>.instance.SetValue(UserKey.diam + string.Empty , nowDia , true);
			}

			if(singDataDic.ContainsKey("pvpcd")){
				string nowPvpCD = singDataDic["pvpcd"] + string.Empty; 
				DataSingleton<UserMgr>.instance.SetValue(UserKey.pvpcd + string.Empty , nowPvpCD , true);
			}

			// Read before the max rank can be updated below, so the callback data carries the
			// value from before this match.
			int oldMaxRank = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.maxrank.ToString()));
			if(singDataDic.ContainsKey("maxRank")){
				int curMaxRank = int.Parse(singDataDic["maxRank"].ToString());
				//玩家打败的名次没有超过历史的名次
				if(newRank < curMaxRank){ 
					DataSingleton<UserMgr>.instance.SetValue(UserKey.maxrank.ToString() , newRank + string.Empty , true);
				} 
			}

			PvpCallBackData pvpCallBackData = new PvpCallBackData();
			// Only "1" counts as a win.
			pvpCallBackData.isWin = singDataDic["result"].ToString()  == "1";
			pvpCallBackData.oldRank = oldRank;
			pvpCallBackData.newRank = newRank;
			pvpCallBackData.addDiam = addDiam;
			pvpCallBackData.oldMaxRank = oldMaxRank;

			if(singDataDic.ContainsKey("rewards")){ 
				// GetRewardList turns the reward dictionary into a list for the result screen;
				// without "rewards" the field keeps its default.
				pvpCallBackData.rewards = DataSingleton<UserMgr>.instance.GetRewardList(singDataDic["rewards"] as Dictionary<string , object> );
			}		
		
			// One event carries all the match results, after the diamond, cooldown and max-rank
			// stores are written.
			Messenger<PvpCallBackData>.Broadcast("PvpOver" , pvpCallBackData);
		}
	}


	/// <summary>
	/// 獲取富豪榜
	/// </summary>
	/// <param name="datas">Datas.</param>
	public void PvpLeaderboard(object datas){
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
			if (dic.ContainsKey ("data")) {
				List<object> leaderList = dic ["data"] as List<object>;
				// The leaderboard manager gets the list before the ranking page opens, and the
				// page opens only when the main page manager exists.
				MonoSingleton<LeaderboardMgr>.instance.ApplyDatas (leaderList);		
				if(MonoSingleton<MainPageMgr>.IsExist()){
					MonoSingleton<MainPageMgr>.instance.BringPageRanking(true , "3") ;
				}
		
		}
	}  



	/// <summary>
	/// 减少体力成功
	/// </summary>
	/// <param name="datas">Datas.</param>
	public void ReducePowerSuccess(object datas) {
		Dictionary<string, object> dic = datas as Dictionary<string, object>;
		if (dic.ContainsKey ("missionId")) {		
			// The mission id is broadcast before "data" is applied, so its listeners still see the
			// old power and pass counts.
			Messenger<string>.Broadcast ("ReducePowerSuccessMissionId", dic ["missionId"].ToString ());
		}
		
		if (dic.ContainsKey ("data")) {
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >; 

			// powtims and power are the server's values after the deduction, written over the
			// local ones.
			if (singleDataDic.ContainsKey ("powtims")) {//购买活动次数
				DataSingleton<UserMgr>.instance.SetValue (UserKey.powtims.ToString (), singleDataDic ["powtims"].ToString (), true);
			}
			if (singleDataDic.ContainsKey ("power")) {//已经从服务器扣除体力
				DataSingleton<UserMgr>.instance.SetValue (UserKey.power.ToString (), singleDataDic ["power"].ToString (), true);
			}
			if (singleDataDic.ContainsKey ("elitPassCount1")) {
				DataSingleton<ActivityFbMgr>.instance.elitPassCount1=singleDataDic ["elitPassCount1"].ToString();
			}
			if (singleDataDic.ContainsKey ("elitPassCount2")) {
				DataSingleton<ActivityFbMgr>.instance.elitPassCount2=singleDataDic ["elitPassCount2"].ToString();
			}	
			if(singleDataDic.ContainsKey("nightmarePassCount1")){
				// nightmarePassCount1 is stored in the field named nightMareCount4.
				DataSingleton<ActivityFbMgr>.instance.nightMareCount4=singleDataDic ["nightmarePassCount1"].ToString();
			}
		}
        // Fires with true at the end, whether or not "data" was present.
        Messenger<bool>.Broadcast("ReducePowerSuccess", true);
	}

	//有增加体力和减去体力的地方都会用到
	public void UpdatePowerCallBack(object datas){
		Dictionary<string, object> dic = datas as Dictionary<string , object >; 
		       
		if (dic.ContainsKey ("data")) {
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >; 
			// Same power fields as ReducePowerSuccess, without the mission and pass counts.
			if (singleDataDic.ContainsKey ("powtims")) {//购买活动次数
                DataSingleton<UserMgr>.instance.SetValue (UserKey.powtims.ToString (), singleDataDic ["powtims"].ToString (), true);
			}
			if (singleDataDic.ContainsKey ("power")) {//已经从服务器扣除体力
                DataSingleton<UserMgr>.instance.SetValue (UserKey.power.ToString (), singleDataDic ["power"].ToString (), true);

			}
			// The tower refresh event fires only when "data" is present and the current game type
			// is Climb_Tower.
			if(MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower){
				Messenger.Broadcast("ClimbTowerUpdatePower");
			}
		}
	}

	//爬塔返回
	public void GetClimbRewards(object datas){
		Dictionary<string , object> dic = datas as Dictionary<string , object >; 
		if (dic.ContainsKey ("data")) {
			Dictionary<string , object > singleDataDic = dic["data"] as Dictionary<string , object >;
			if (singleDataDic.ContainsKey ("rewards")) {
				Dictionary<string, object> roleDic = singleDataDic["rewards"]as Dictionary<string , object >; 
				// Climb rewards go through UpdateUserProperty rather than the UpdateAndShowRewards
				// call that other reward handlers use.
				DataSingleton<UserMgr>.instance.UpdateUserProperty(roleDic);
				Messenger.Broadcast("UpdateClimbRewards");
			}	
			if(singleDataDic.ContainsKey("validateToken")){
				// The validate token from each response replaces the stored one.
				DataSingleton<climbTowerMgr>.instance.validateToken =singleDataDic["validateToken"].ToString();
			}
		}
	}
}
