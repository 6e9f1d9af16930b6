/*
 * Handles server replies for guild actions, guild boss fights and the Protoss loot mode, one
 * public method per reply. Each method casts its argument to a string-keyed dictionary, does
 * nothing unless a "data" entry exists, and copies the fields it finds into shared singleton
 * stores such as UserMgr, GuildMgr, GuildMemberMgr, Guild_fbMgr and the Pvp managers. After the
 * stores are updated, it either opens a page through MainPageMgr or broadcasts a named Messenger
 * event, so listeners read the values already written. Settlement handlers set
 * LevelManager.IsSettleDateBack as their last step, after the result fields on GameControl.
 */
using System.Collections.Generic;

public partial class HttpCallBack
{	
	public void ExitGuild (object datas)
	{
		// If datas is not a Dictionary<string, object>, the as-cast yields null and the
		// ContainsKey call below throws; every handler in this class follows the same pattern.
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey ("data"))
		{
			
			// Leaving the guild clears both the Id-keyed and plain tables of the two guild boss
			// stores, so no boss or dek state carries over into a later guild.
			DataSingleton<Guild_fb_dekMgr>.instance.IdDataDic.Clear();
			DataSingleton<Guild_fbMgr>.instance.DataDic.Clear();
			DataSingleton<Guild_fbMgr>.instance.IdDataDic.Clear();
			DataSingleton<Guild_fb_dekMgr>.instance.DataDic.Clear();
			// The guild name is emptied both before and after the guild page is toggled off, so
			// any code that runs during BringPageGuild(false) already sees no guild.
			DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty, true);
			MonoSingleton<MainPageMgr>.instance.BringPageGuild(false);
			DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty, true);
		}
		
	}

	public void ExChangeGuildPost(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey("data"))
		{
			// The payload is a list of per-member entries, each normally carrying a "uid" and a
			// "job".
			List<object> acts = datasDic["data"] as List<object>;
			List<string> uids = new List<string>();
			List<string> jobs = new List<string>();
			// The uid and job of each entry go into separate lists in entry order, so the i-th uid
			// lines up with the i-th job only when every entry carries both keys.
			for (int i=0; i < acts.Count; i++)
			{
				Dictionary<string, object> temp = acts[i] as Dictionary<string, object>;
				if (temp.ContainsKey("uid"))
				{
					uids.Add(temp["uid"].ToString());
				}
				if (temp.ContainsKey("job"))
				{
					jobs.Add(temp["job"].ToString());
				}
			}
			DataSingleton<GuildMemberMgr>.instance.SetValues(uids, jobs, GuildMemberKey.job);

			// The local player's post is read back after the update, so it already reflects this
			// change. A value of 1 raises DowngradeStaff and any other value raises
			// ExChangeGuildPost. RefreshGuildHall follows in both cases.
			int job = DataSingleton<GuildMemberMgr>.instance.GetPost();
			if (job == 1)
				Messenger.Broadcast("DowngradeStaff");
			else
				Messenger.Broadcast("ExChangeGuildPost");

			Messenger.Broadcast("RefreshGuildHall");
		}
	}
	public void ExpulsionGuild(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey("data"))
		{
			// Only the expelled member's uid under "target" is used; without it nothing is deleted
			// and no event is raised.
			Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;
			if (acts.ContainsKey("target"))
			{
				string uid = acts["target"].ToString();
				
				DataSingleton<GuildMemberMgr>.instance.DeleteMember(uid);

				Messenger.Broadcast("ExpulsionGuild");	
				Messenger.Broadcast("RefreshGuildHall");
			}
			
		}
	}

	public void GuilLogList(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey("data"))
		{
			List<object> acts = datasDic["data"] as List<object>;
			// The log store is filled before the page opens, so the page reads the new entries
			// when it builds.
			DataSingleton<GuildLogMgr>.instance.ApplyDataBase(acts);
			MonoSingleton<MainPageMgr>.instance.BringPageGuildLog(true);
		}
	}

	public void GuildPray(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey("data"))
		{
			Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;
			// Currency fields are gathered into parallel key and value lists and written in one
			// SetValues call, which runs only when at least one of gold, diam or guildCoin was
			// present.
			List<string> uKeys = new List<string>();
			List<string> uVlaues = new List<string>();
			if (acts.ContainsKey("gold"))
			{
				uKeys.Add(UserKey.gold.ToString());
				uVlaues.Add(acts["gold"].ToString());
			}
			if (acts.ContainsKey("diam"))
			{
				uKeys.Add(UserKey.diam.ToString());
				uVlaues.Add(acts["diam"].ToString());
			}
			if (acts.ContainsKey("rewardProgress"))
			{
				// The reward progress string is stored as received, without parsing.
				DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards = acts["rewardProgress"].ToString();
			}
			
			if (acts.ContainsKey("progress"))
			{
				DataSingleton<GuildMgr>.instance.GuildSetValue(GuildKey.blessProgress.ToString(), acts["progress"].ToString());
			}
			if (acts.ContainsKey("guildCoin"))
			{				
				uKeys.Add(UserKey.guildCoin.ToString());
				uVlaues.Add(acts["guildCoin"].ToString());					
			}
			if (uKeys.Count > 0)
			{
				DataSingleton<UserMgr>.instance.SetValues(uKeys, uVlaues);					
			}

			if (acts.ContainsKey("contribution"))
			{
				// The prayer's contribution is added to the stored guild totals rather than
				// replacing them. For example, a guild contribution of "120", a material of "40"
				// and a payload contribution of "30" become 150 and 70. int.Parse throws
				// FormatException if a stored or received value is not an integer.
				int contribution = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution)) + int.Parse(acts["contribution"].ToString());
				int material = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material)) + int.Parse(acts["contribution"].ToString());
				DataSingleton<GuildMgr>.instance.SetValue(GuildKey.contribution.ToString(), contribution.ToString());
				DataSingleton<GuildMgr>.instance.SetValue(GuildKey.material.ToString(), material.ToString());

				// The same amount is also added to the local player's member record, to both the
				// contribution and dailyMaterial fields, keyed by the player's uid from UserMgr.
				int myContribution = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.contribution)) + int.Parse(acts["contribution"].ToString());
				int dailyMaterial = int.Parse(DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.dailyMaterial)) + int.Parse(acts["contribution"].ToString());
				List<string> uidKey = new List<string>();
				List<string> forValue = new List<string>();
				uidKey.Add(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString()));
				forValue.Add(myContribution.ToString());
				DataSingleton<GuildMemberMgr>.instance.SetValues(uidKey, forValue, GuildMemberKey.contribution);

				// Fresh lists are built for the second write, so the dailyMaterial call receives
				// only the dailyMaterial value.
				uidKey = new List<string>();
				forValue = new List<string>();
				uidKey.Add(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString()));
				forValue.Add(dailyMaterial.ToString());
				DataSingleton<GuildMemberMgr>.instance.SetValues(uidKey, forValue, GuildMemberKey.dailyMaterial);
			}
			if (acts.ContainsKey("blessCount"))
			{
				List<string> uidKey = new List<string>();
				List<string> forValue = new List<string>();
				uidKey.Add(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString()));
				// blessCount replaces the member's stored count instead of adding to it, unlike
				// contribution above.
				forValue.Add(acts["blessCount"].ToString());
				DataSingleton<GuildMemberMgr>.instance.SetValues(uidKey, forValue, GuildMemberKey.blessCount);
			}
			// The prayer type defaults to "0" when absent, and GuildPraySuccess is always
			// broadcast with a string argument.
			string type = "0";
			if (acts.ContainsKey("type"))
			{
				type = acts["type"].ToString();
			}
			
			Messenger<string>.Broadcast("GuildPraySuccess", type);
			
			Messenger.Broadcast("RefreshGuildHall");
		}
	}

	public void GuildFightBossSceneInfor(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		if (datasDic.ContainsKey("data"))
		{
			Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;
			if (acts.ContainsKey("dekInfo"))
			{
				List<object> dekInfo = acts["dekInfo"] as List<object>;
				// An empty or missing dek list leaves the existing dek data untouched, while
				// fbInfoList below is applied whenever the key exists.
				if (dekInfo != null  && dekInfo.Count>0)
				{
					DataSingleton<Guild_fb_dekMgr>.instance.ApplyDataBase(dekInfo);
				}
			}

			if (acts.ContainsKey("fbInfoList"))
			{
				List<object> fbinfo = acts["fbInfoList"] as List<object>;
				DataSingleton<Guild_fbMgr>.instance.ApplyDataBase(fbinfo);
			}
			
			// The boss page opens even if neither list was present, and then shows whatever the
			// stores already hold.
			MonoSingleton<MainPageMgr>.instance.BringPageFightBoss(true);
		}
	}

	public void OpenGuildBossFight(object datas)
	{
		Dictionary<string, object> datasDic = datas as Dictionary<string, object>;
		
		if (datasDic.ContainsKey("data"))
		{
			Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;
			// All four fields default to the empty string, and an empty value means "not sent" in
			// the checks below.
			string fb = string.Empty;
			string status = string.Empty;
			string startTime = string.Empty;
			string material = string.Empty;
			if (acts.ContainsKey("fb"))
			{
				fb = acts["fb"].ToString();
			}
			if (acts.ContainsKey("status"))
			{
				status = acts["status"].ToString();
			}
			if (acts.ContainsKey("startTime"))
			{
				startTime = acts["startTime"].ToString();
			}
			if (acts.ContainsKey("material"))
			{
				material = acts["material"].ToString();
			}
			// Without a boss id, no boss record is touched at all. The material value can still be
			// stored further down.
			if (!string.IsNullOrEmpty(fb))
			{
				if (!string.IsNullOrEmpty(status))
				{
					// On the main table, status and startTime are written only when they are
					// non-empty.
					DataSingleton<Guild_fbMgr>.instance.SetValues(fb, status, Guild_fbKey.status);
				}
				if (!string.IsNullOrEmpty(startTime))
				{
					DataSingleton<Guild_fbMgr>.instance.SetValues(fb, startTime, Guild_fbKey.startTime);
				}
				// Opening a fight resets the boss total damage to "0" in both tables. The
				// guild-list status and startTime are written even when empty, unlike the
				// main-table writes above.
				DataSingleton<Guild_fbMgr>.instance.SetValues(fb,"0", Guild_fbKey.bossTotalHurt);
				DataSingleton<Guild_fbMgr>.instance.SetGuildListValues(fb,"0", Guild_fbKey.bossTotalHurt);
				DataSingleton<Guild_fbMgr>.instance.SetGuildListValues(fb, status, Guild_fbKey.status);
				DataSingleton<Guild_fbMgr>.instance.SetGuildListValues(fb, startTime, Guild_fbKey.startTime);	
				// The user's dekCount for this boss is set to an empty string.
				DataSingleton<Guild_fb_dekMgr>.instance.SetUserValue(fb,string.Empty,Guild_fb_dekKey.dekCount);			
			}
			if(!string.IsNullOrEmpty(material))
			{
				DataSingleton<GuildMgr>.instance.SetValue(GuildKey.material.ToString(), material);
			}
			// The OpenGuildBossFight event needs both a boss id and a material value; a reply
			// missing either one updates the stores silently.
			if (!string.IsNullOrEmpty(fb) && !string.IsNullOrEmpty(material)){
				Messenger.Broadcast("OpenGuildBossFight");
			}
		}	
	}

    public void InGuildBossFight(object datas)
    {
        Dictionary<string, object> datasDic = datas as Dictionary<string, object>;

        if (datasDic.ContainsKey("data"))
        {
            Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;

            if (acts.ContainsKey("fbInfo"))
            {
                Dictionary<string, object> fbInfo = acts["fbInfo"] as Dictionary<string, object>;
                // The single boss record goes through ApplyLoadData, while the dek list goes
                // through ApplyDataBase here. ComeInGuildBossScene uses ApplyDataBaseNoClear for
                // the same dek list.
                DataSingleton<Guild_fbMgr>.instance.ApplyLoadData(fbInfo);
            }
            if (acts.ContainsKey("fbDek"))
            {
                List<object> fbDek = acts["fbDek"] as List<object>;
                DataSingleton<Guild_fb_dekMgr>.instance.ApplyDataBase(fbDek);
            }

            if (acts.ContainsKey("guildFbCrops"))
            {
                List<object> guildFbCrops = acts["guildFbCrops"] as List<object>;
                // Guild boss roles are merged into UserRolesMgr through its NoClear variant.
                DataSingleton<UserRolesMgr>.instance.ApplyDataBaseNoClear(guildFbCrops);
            }

            if (acts.ContainsKey("rewardRecord"))
            {
                // The reward records and the isReward flag are stored as raw strings.
                DataSingleton<TypeGuildfbMgr>.instance.CurrentRewards = acts["rewardRecord"].ToString();
            }

            if (acts.ContainsKey("lastRewardRecord"))
            {
                DataSingleton<TypeGuildfbMgr>.instance.BeforeRewards = acts["lastRewardRecord"].ToString();
            }

            if (acts.ContainsKey("isReward"))
            {
                DataSingleton<TypeGuildfbMgr>.instance.isReward = acts["isReward"].ToString();
            }

            // InGuildBossFight is broadcast whether or not any of the optional fields were
            // present.
            Messenger.Broadcast("InGuildBossFight");
        }
    }

    public void GetGuildBossPassReward(object datas)
    {
        Dictionary<string, object> datasDic = datas as Dictionary<string, object>;

        if (datasDic.ContainsKey("data"))
        {
            Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;

            if (acts.ContainsKey("rewardRecord"))
            {
                // Only the current reward record is updated here; BeforeRewards keeps its value.
                DataSingleton<TypeGuildfbMgr>.instance.CurrentRewards = acts["rewardRecord"].ToString();
            }


            if (acts.ContainsKey("reward"))
            {
                Dictionary<string, object> rewardData = acts["reward"] as Dictionary<string, object>;

                // The reward dictionary is handed to UserMgr, which applies it and shows it.
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewardData);
            }
            // The claimed state and the red-point flag are set even when no "reward" entry came
            // back. RefreshRedPoints is broadcast before UpdateGuildBossPassReward, so the red
            // points already reflect the claim.
            DataSingleton<TypeGuildfbMgr>.instance.isReward = "1";
            DataSingleton<TypeGuildfbMgr>.instance.RedPointHasPassReward = false;
            Messenger.Broadcast("RefreshRedPoints");
            Messenger.Broadcast("UpdateGuildBossPassReward");
        }
    }

    public void ComeInGuildBossScene(object datas)
    {
        Dictionary<string, object> datasDic = datas as Dictionary<string, object>;

        if (datasDic.ContainsKey("data"))
        {
            Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;

            if (acts.ContainsKey("fbInfo"))
            {
                Dictionary<string, object> fbInfo = acts["fbInfo"] as Dictionary<string, object>;
                DataSingleton<Guild_fbMgr>.instance.ApplyLoadData(fbInfo);
            }
            if (acts.ContainsKey("fbDek"))
            {
                List<object> fbDek = acts["fbDek"] as List<object>;
                DataSingleton<Guild_fb_dekMgr>.instance.ApplyDataBaseNoClear(fbDek);
            }
            // Exactly one event is broadcast: BossBeKill for "guild_fb_boss_died",
            // BossSceneTimeOver for "guild_fb_boss_invalided", and ComeInBossScene for any other
            // response or when no response is sent.
            if (acts.ContainsKey("response"))
            {
                if (acts["response"].ToString() == "guild_fb_boss_died")
                {
                    Messenger.Broadcast("BossBeKill");
                }

                if (acts["response"].ToString() == "guild_fb_boss_invalided")
                {
                    Messenger.Broadcast("BossSceneTimeOver");
                }

                if (acts["response"].ToString() != "guild_fb_boss_died" && acts["response"].ToString() != "guild_fb_boss_invalided")
                {
                    Messenger.Broadcast("ComeInBossScene");
                }
            }
            else
            {
                Messenger.Broadcast("ComeInBossScene");  
            }

        }
    }

    public void GuildBossSceneSettlement(object datas)
    {
        Dictionary<string, object> datasDic = datas as Dictionary<string, object>;

        if (datasDic.ContainsKey("data"))
        {
            Dictionary<string, object> acts = datasDic["data"] as Dictionary<string, object>;
            if (acts.ContainsKey("fbInfoList"))
            {
                List<object> fbInfoList = acts["fbInfoList"] as List<object>;
                // Boss records from settlement are merged through the NoClear variant, while the
                // dek list below goes through ApplyDataBase.
                DataSingleton<Guild_fbMgr>.instance.ApplyDataBaseNoClear(fbInfoList);
            }

            string fbId = string.Empty;

            if (acts.ContainsKey("fb"))
            {
                fbId = acts["fb"].ToString();
                // The settled boss id is stored on GameControl for the result screen; without "fb"
                // the previous value stays.
                MonoSingleton<GameControl>.instance.Fb = fbId;
            }

            if (acts.ContainsKey("dekInfo"))
            {
                List<object> dekInfo = acts["dekInfo"] as List<object>;
                DataSingleton<Guild_fb_dekMgr>.instance.ApplyDataBase(dekInfo);
            }

            if (acts.ContainsKey("GuildOver"))
            {
                // Only the presence of "GuildOver" matters; its value is ignored and the flag is
                // set to "1". This handler never resets it.
                MonoSingleton<GameControl>.instance.GuildOver = "1";
            }

            // The settle flag is set last, after all the settlement data is stored.
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
        }
    }
	#region Guild Prossto
	public void GetGuildProtossData(object datas)
	{
		Dictionary<string,object> datasDic = datas as Dictionary<string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object> dataDic  =datasDic["data"] as Dictionary<string,object>;

			// cdTime is read without a ContainsKey check, so a reply without it throws
			// KeyNotFoundException, and a non-integer value throws FormatException, before any
			// other field is stored.
			DataSingleton<GuildprotossReachMgr>.instance.guildProtossCd = int.Parse(dataDic["cdTime"].ToString());
			  
			if(dataDic.ContainsKey("rank"))
			{
				// The player's ranking is kept in the static Constant.MyGuildProtossRanking, not
				// in UserMgr.
				Constant.MyGuildProtossRanking = dataDic["rank"].ToString();
			}

			// Each counter below follows the same rule. A non-empty value is stored, an empty
			// value logs an error and leaves the old value, and a missing key changes nothing.
			if(dataDic.ContainsKey("baseProtoss"))
			{
				if(!string.IsNullOrEmpty(dataDic["baseProtoss"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.baseProtoss.ToString(),dataDic["baseProtoss"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no baseProtoss");
				}
			}

			if(dataDic.ContainsKey("lootProtoss"))
			{
				if(!string.IsNullOrEmpty(dataDic["lootProtoss"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.lootProtoss.ToString(),dataDic["lootProtoss"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no lootProtoss");
				}
			}

			if(dataDic.ContainsKey("xlRewdPot"))
			{
				if(!string.IsNullOrEmpty(dataDic["xlRewdPot"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.xlRewdPot.ToString(),dataDic["xlRewdPot"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no xlRewdPot");
				}
			}

			if(dataDic.ContainsKey("protossLootCount"))
			{
				if(!string.IsNullOrEmpty(dataDic["protossLootCount"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.protossLootCount.ToString(),dataDic["protossLootCount"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no protossLootCount");
				}
			}

			// protossLootStamp works differently. A missing key stores "0", and an empty value is
			// skipped without a log.
			if (dataDic.ContainsKey("protossLootStamp"))
			{
				if (!string.IsNullOrEmpty(dataDic["protossLootStamp"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.protossLootStamp.ToString(),dataDic["protossLootStamp"].ToString(),false);
				}
			}
			else
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.protossLootStamp.ToString(),"0",false);
			}
			if(dataDic.ContainsKey("protossBrushStamp"))
			{
				if(!string.IsNullOrEmpty(dataDic["protossBrushStamp"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.protossBrushStamp.ToString(),dataDic["protossBrushStamp"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no protossBrushStamp");
				}
			}

			if(dataDic.ContainsKey("lootRevengeCount"))
			{
				if(!string.IsNullOrEmpty(dataDic["lootRevengeCount"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.lootRevengeCount.ToString(),dataDic["lootRevengeCount"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no lootRevengeCount");
				}
			}

			if (dataDic.ContainsKey("buyProtossLootCount"))
			{
				if (!string.IsNullOrEmpty(dataDic["buyProtossLootCount"].ToString()))
				{
					DataSingleton<UserMgr>.instance.SetValue(UserKey.buyProtossLootCount.ToString(),dataDic["buyProtossLootCount"].ToString(),false);
				}
				else
				{
					Debuger.LogError("no  buyProtossLootCount");
				}

			}

			if(dataDic.ContainsKey("buyLootRevengeCount"))
			{
				if(!string.IsNullOrEmpty(dataDic["buyLootRevengeCount"].ToString()))
				{
					// This is the only write in this method that passes true as the third SetValue
					// argument.
					DataSingleton<UserMgr>.instance.SetValue(UserKey.buyLootRevengeCount.ToString(),dataDic["buyLootRevengeCount"].ToString(),true);
				}
				else
				{
					Debuger.LogError("no buyLootRevengeCount");
				}
			}

			if(dataDic.ContainsKey("matchDatas"))
			{
				// Each opponent table is replaced from the match data, or cleared when its key is
				// missing, so nothing from an earlier match stays behind.
				Dictionary<string,object> matchDatas = dataDic["matchDatas"] as Dictionary<string, object>;
				if(matchDatas.ContainsKey("users"))
				{
					List<object> users = matchDatas["users"] as List<object>;
					DataSingleton<PvpUserMgr>.instance.ApplyDataBase(users);
				}
				else
				{
					DataSingleton<PvpUserMgr>.instance.IdDataDic.Clear();
				}
				if(matchDatas.ContainsKey("roles"))
				{
					List<object> roles = matchDatas["roles"] as List<object>;
					DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(roles);
				}
				else
				{
					DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Clear();
				}

				if(matchDatas.ContainsKey("equis"))
				{
					List<object> equis = matchDatas["equis"] as List<object>;
					DataSingleton<PvpUserEquipMgr>.instance.ApplyDataBase(equis);
				}
				else
				{
					DataSingleton<PvpUserEquipMgr>.instance.IdDataDic.Clear();
				}

				if(matchDatas.ContainsKey("talents"))
				{
					List<object> talents = matchDatas["talents"] as List<object>;
					DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
				}
				else
				{
					DataSingleton<PvpUserTalentMgr>.instance.IdDataDic.Clear();
				}

				// For each of the player's own roles, defPos is copied onto the existing
				// UserRolesMgr entry. An entry without "id" or "defPos" throws
				// KeyNotFoundException, because it is read by indexer.
				if(matchDatas.ContainsKey("selfRoles"))
				{
					List<object> selfRoles = matchDatas["selfRoles"]as List<object>;
					foreach(object o in selfRoles)
					{
						Dictionary<string,object> tempUserRoles = o as Dictionary<string,object>;
						string roleID = tempUserRoles["id"].ToString();
						string defPos = tempUserRoles["defPos"].ToString();
						DataSingleton<UserRolesMgr>.instance.IdDataDic[roleID][UserRolesKey.defpos.ToString()] = defPos ;
					}
				}
				// The Protoss page opens only when match data was sent and a MainPageMgr instance
				// exists.
				if(MonoSingleton<MainPageMgr>.IsExist())
				{
					MonoSingleton<MainPageMgr>.instance.BringPageGuildProtoss(true);
				}
			}
		}
	}
	public void GetProtossRanking(object datas)
	{
		Dictionary <string,object> datasDic = datas as Dictionary <string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary <string,object> dataDic  =datasDic["data"] as Dictionary <string,object>;

			if(dataDic.ContainsKey("prank"))
			{
				List<object> persongProtossRanking = dataDic["prank"] as List<object>;
				// The ranking lists are stored by reference as received, without being parsed into
				// separate objects.
				DataSingleton<GuildMgr>.instance.PersongProtossRanking = persongProtossRanking;
			}

			if(dataDic.ContainsKey("grank"))
			{
				List<object> guildProtossRanking = dataDic["grank"]as List<object>;
				DataSingleton<GuildMgr>.instance.GuildProtossRanking = guildProtossRanking;
			}

			// The ranking page opens only if a MainPageMgr instance exists; the lists above are
			// stored either way.
			if(MonoSingleton<MainPageMgr>.IsExist())
				MonoSingleton<MainPageMgr>.instance.BringPageGuildRanking(true);
		}
	}

	public void ComeInProtoss(object datas)
	{
		Dictionary<string,object> datasDic = datas as Dictionary<string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object> dataDic = datasDic["data"] as Dictionary<string,object>;
			if (dataDic.ContainsKey("protossLootCount"))
			{
				// Both loot counters are written with true as the third argument.
				// PvpReducePowerSuccess is broadcast even when neither field is present.
				DataSingleton<UserMgr>.instance.SetValue(UserKey.protossLootCount.ToString(),dataDic["protossLootCount"].ToString(), true);
			}

			if (dataDic.ContainsKey("lootRevengeCount"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.lootRevengeCount.ToString(),dataDic["lootRevengeCount"].ToString(), true);
			}

			Messenger.Broadcast("PvpReducePowerSuccess");
		}

	}

	public void ProtossSettlement(object datas)
	{
		Dictionary<string,object> datasDic = datas as Dictionary<string,object>;
		if (datasDic.ContainsKey("data"))
		{
			Dictionary<string,object> dataDic = datasDic["data"] as Dictionary<string,object>;
			List<string> keys = new List<string>();
			List<string> values = new List<string>();
			if(dataDic.ContainsKey("baseProtoss"))
			{
				keys.Add(UserKey.baseProtoss.ToString());
				values.Add(dataDic["baseProtoss"].ToString());
			}
			if(dataDic.ContainsKey("lootProtoss"))
			{
				keys.Add(UserKey.lootProtoss.ToString());
				values.Add(dataDic["lootProtoss"].ToString());
			}

			if(dataDic.ContainsKey("obtainsBaseProtoss"))
			{
				// The amounts gained in this fight are kept on GameControl as raw strings for the
				// settlement screen.
				MonoSingleton<GameControl>.instance.baseProtoss = dataDic["obtainsBaseProtoss"].ToString();
			}

			if(dataDic.ContainsKey("obtainsLootProtoss"))
			{
				MonoSingleton<GameControl>.instance.lootProtoss = dataDic["obtainsLootProtoss"].ToString();
			}

			// The settle flag is set last, after the gained amounts are stored.
			MonoSingleton<LevelManager>.instance.IsSettleDateBack = true;
		}
	}

	public void ProtossFightLog(object datas)
	{
		
		Dictionary<string,object> datasDic = datas as Dictionary <string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object>dataDic = datasDic["data"]as Dictionary<string,object>;
			if(dataDic.ContainsKey("list"))
			{
				List<object> list = dataDic["list"] as List<object>;
				// The log list is applied before the currency fields, so the fight-record page
				// sees both when it opens.
				DataSingleton<GuildProtossLogMgr>.instance.ApplyDataBase(list);
			}
			List<string> keys = new List<string>();List<string> values = new List<string>();
			if(dataDic.ContainsKey("baseProtoss"))
			{
				keys.Add(UserKey.baseProtoss.ToString());
				values.Add(dataDic["baseProtoss"].ToString());
			}
			if(dataDic.ContainsKey("lootProtoss"))
			{
				keys.Add(UserKey.lootProtoss.ToString());
				values.Add(dataDic["lootProtoss"].ToString());
			}
			if ( dataDic.ContainsKey("lootRevengeCount") )
			{
				keys.Add(UserKey.lootRevengeCount.ToString());
				values.Add(dataDic["lootRevengeCount"].ToString());
			}
			// Protoss totals and the revenge counter are written in one batch, and only when at
			// least one of them was sent.
			if ( keys.Count >= 1)
			{
				DataSingleton<UserMgr>.instance.SetValues(keys,values);
			}
			if(MonoSingleton<MainPageMgr>.IsExist())
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildProtossFightRecord(true);
			}
		}
	}
	public void BuyprotossLootCount(object datas)
	{
		Dictionary<string,object>datasDic = datas as Dictionary<string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object>dataDic = datasDic["data"] as Dictionary<string,object>;
			List<string> key = new List<string>();
			List<string> Value = new List<string>();
			// The new loot count, the purchase count and the remaining diamonds are batched into a
			// single SetValues call.
			if(dataDic.ContainsKey("protossLootCount"))
			{
				key.Add(UserKey.protossLootCount.ToString());
				Value.Add(dataDic["protossLootCount"].ToString());
			}
			if(dataDic.ContainsKey("buyProtossLootCount"))
			{
				key.Add(UserKey.buyProtossLootCount.ToString());
				Value.Add(dataDic["buyProtossLootCount"].ToString());
			}
			if(dataDic.ContainsKey("diam"))
			{
				key.Add(UserKey.diam.ToString());
				Value.Add(dataDic["diam"].ToString());
			}
			if(key.Count>=1)
			{
				DataSingleton<UserMgr>.instance.SetValues(key,Value);
			}
			// The event is broadcast even when none of the three fields came back.
			Messenger.Broadcast("BuyprotossLootCount");
		}
	}
	public void buyLootRevengeCount(object datas)
	{
		Dictionary<string,object>datasDic = datas as Dictionary<string,object>;
		
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object> dataDic = datasDic["data"] as Dictionary<string,object>;
			List<string> key = new List<string>();
			List<string> Value = new List<string>();
			// This mirrors BuyprotossLootCount for revenge attempts, with the same batching and
			// the same unconditional broadcast.
			if(dataDic.ContainsKey("lootRevengeCount"))
			{
				key.Add(UserKey.lootRevengeCount.ToString());
				Value.Add(dataDic["lootRevengeCount"].ToString());
			}
			if(dataDic.ContainsKey("buyLootRevengeCount"))
			{
				key.Add(UserKey.buyLootRevengeCount.ToString());
				Value.Add(dataDic["buyLootRevengeCount"].ToString());
			}
			if(dataDic.ContainsKey("diam"))
			{
				key.Add(UserKey.diam.ToString());
				Value.Add(dataDic["diam"].ToString());
			}
			if(key.Count>=1)
			{
				DataSingleton<UserMgr>.instance.SetValues(key,Value);
			}
			
			Messenger.Broadcast("buyLootRevengeCount");
		}
	}

	public void GetLootRevengeData(object datas)
	{
		Dictionary<string,object>datasDic = datas as Dictionary<string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object> dataDic = datasDic["data"] as Dictionary<string,object>;
			if(dataDic.ContainsKey("users"))
			{
				List<object> users = dataDic["users"] as List<object>;
				// Revenge targets are merged into the existing PvP tables with the NoClear
				// variants, so opponents loaded by GetGuildProtossData stay in place.
				DataSingleton<PvpUserMgr>.instance.ApplyDataBaseNoClear(users);
			}
			if(dataDic.ContainsKey("roles"))
			{
				List<object> roles = dataDic["roles"]as List<object>;
				DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBaseNoClear(roles);
			}

			if(dataDic.ContainsKey("equis"))
			{
				List<object> equips = dataDic["equis"] as List<object>;
				DataSingleton<PvpUserEquipMgr>.instance.ApplyDataBaseNoClear(equips);
			}

			if(dataDic.ContainsKey("talents"))
			{
				List<object> talents = dataDic["talents"] as List<object>;
				// Talents go through ApplyDataBase rather than the NoClear variant used for users,
				// roles and equipment.
				DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(talents);
			}

			// ComeInRevengePage is broadcast only when a MainPageMgr instance exists, but the data
			// above is stored either way.
			if(MonoSingleton<MainPageMgr>.IsExist())
			{
				Messenger.Broadcast("ComeInRevengePage");
			}
		}
	}

	public void GetprotossLootStamp(object datas)
	{
		Dictionary<string,object>datasDic = datas as Dictionary<string,object>;
		if(datasDic.ContainsKey("data"))
		{
			Dictionary<string,object>dataDic = datasDic["data"] as Dictionary<string,object>;
			if (dataDic.ContainsKey("protossLootCount"))
			{
				DataSingleton<UserMgr>.instance.SetValue(UserKey.protossLootCount.ToString(),dataDic["protossLootCount"].ToString(),true);
			}

			if (dataDic.ContainsKey("protossLootStamp"))
			{
				// The stamp is written to UserMidasMgr under the UserKey.protossLootStamp name,
				// while GetGuildProtossData writes the same key to UserMgr.
				DataSingleton<UserMidasMgr>.instance.SetValue(UserKey.protossLootStamp.ToString(),dataDic["protossLootStamp"].ToString());
			}
			Messenger.Broadcast("GetprotossLootStamp");
		}
	}
	
	#endregion



}
