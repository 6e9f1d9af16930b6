/*
 * Records kills into shared fight statistics and turns each kill into a floating kill-feed entry.
 * It also resolves team summoner-skill slots, rotates the left-side team-skill icons, checks
 * whether a double-reward activity is open, clears stale attack targets and appends lines to a
 * text file. The kill recorders update counters held on LevelManager.gukd and gtkdList (guild
 * mode) or on LightFightStatistics (light mode). They then broadcast "TeachGuildUserLSData" and
 * "AddFloatNewPvpKillItem" through Messenger for listeners elsewhere. ReleaseTeamSkill broadcasts
 * icon-move messages and then reorders UI_Fight.TSGoList in place, so list order is the slot order
 * that later calls see. The methods keep no state of their own.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;
using System;

public partial class Tools 
{
	/// <summary>
	/// Counters are updated before the kill-feed entry is built, because the feed text reads
	/// totalKill and LSNumber after this kill has been added. When dieAi is null, only the
	/// counters, the streak message and the gtkdList records change, and no kill-feed entry is
	/// sent.
	/// </summary>
	public static void RecordGuildDieInfor(GameObject hitter,AI dieAi = null)
	{
		if(hitter != null)
		{
			AI hitAI = hitter.GetComponentInChildren<AI>();
			if(hitAI != null && hitAI.IsPlayer())
			{
				// PositionCode 1, 2 or 3 marks the player-side slots whose kills count toward
				// totalKill and the kill streak; player-side kills from other slots skip these
				// counters.
				if(hitAI._aniCtrl.PositionCode == 1 || hitAI._aniCtrl.PositionCode == 2 || hitAI._aniCtrl.PositionCode == 3)
				{
					MonoSingleton<LevelManager>.instance.gukd.totalKill += 1;
					// The streak continues only while the fight UI's ShowLianSha flag is set;
					// otherwise this kill starts a new streak. For example, with LSNumber 4 and
					// the flag set it becomes 5, and with the flag cleared it becomes 1.
					if(MonoSingleton<UI_Fight>.instance.Context.ShowLianSha)
					{
						MonoSingleton<LevelManager>.instance.gukd.LSNumber += 1;
					}
					else
					{
						MonoSingleton<LevelManager>.instance.gukd.LSNumber = 1;
					}

					// MaxLSNumber only grows, keeping the best streak of the fight even after
					// LSNumber is reset to 1.
					if(MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber < MonoSingleton<LevelManager>.instance.gukd.LSNumber)
					{
						MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber = MonoSingleton<LevelManager>.instance.gukd.LSNumber;
					}
				}

				// LianMengTKill counts player-side kills made from slots 1–3, or by heroes that
				// TeachSceneMgr reports as IsLianMeng.
				if(hitAI._aniCtrl.PositionCode == 1 || hitAI._aniCtrl.PositionCode == 2 || hitAI._aniCtrl.PositionCode == 3 || DataSingleton<TeachSceneMgr>.instance.IsLianMeng(hitAI.data.heroID))
				{
					MonoSingleton<LevelManager>.instance.gukd.LianMengTKill += 1;
				}
			}

			// Non-player-side kills count toward ChengZhuTKill only when the killer is not an
			// IsLianMeng hero.
			if(hitAI != null && !hitAI.IsPlayer())
			{
				if(!DataSingleton<TeachSceneMgr>.instance.IsLianMeng(hitAI.data.heroID))
				{
					MonoSingleton<LevelManager>.instance.gukd.ChengZhuTKill += 1;
				}
			}

			if(hitAI != null)
			{
				if(dieAi != null)
				{
					#region PVP

					// name1 and heroIcon1 describe the killer, and name2 and heroIcon2 describe
					// the victim. The entry is set to null whenever either side is found in
					// neither role table, and a null entry is never broadcast.
					FloatNewPvpKillData myData = new FloatNewPvpKillData();
					// RoleMgr heroes are labelled with a guild name. GuildNames is split on ';'
					// and indexed with GetUserIndex minus one, so user indexes are 1-based; with
					// "A;B;C" and index 2 the name is "B". An index of 0 or one past the list
					// length would throw.
					if (DataSingleton<RoleMgr>.instance.IdDataDic.ContainsKey(hitAI.data.heroID))
					{
						myData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hitAI.data.heroID);

						int userIndex = DataSingleton<TeachSceneMgr>.instance.GetUserIndex(hitAI.data.heroID);
						// Only the colour tag depends on the side; the guild name lookup is the
						// same in both branches.
						if (!hitAI.IsPlayer())
						{
							myData.name1 += string.Format("{0}{1}{2}", "[00c6ff]", DataSingleton<UserMgr>.instance.GuildNames.Split(';')[userIndex - 1], "[-]");
						}
						else
						{
							myData.name1 += string.Format("{0}{1}{2}", "[ff0000]", DataSingleton<UserMgr>.instance.GuildNames.Split(';')[userIndex - 1], "[-]");
						}
					}
					else if (DataSingleton<UserRolesMgr>.instance.IdDataDic.ContainsKey(hitAI.data.heroID))
					{
						// UserRolesMgr heroes use the skin lookup with the extra true argument and
						// are labelled with the local nickname from UserMgr.
						myData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hitAI.data.heroID, true);

						// name1 is assigned here and the nickname is appended afterwards.
						// totalKill of 1 gives the first-kill text, which takes priority over any
						// streak text. Otherwise streaks of 5 and 10 and every third step from 13
						// (13, 16, 19, …) get a prefix. For example, 16 gives (16 - 13) % 3 == 0
						// and a prefix, while 14 gives none, leaving only the nickname.
						if (MonoSingleton<LevelManager>.instance.gukd.totalKill == 1)
						{
							myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("首次击杀！");
						}
						else
						{
							switch (MonoSingleton<LevelManager>.instance.gukd.LSNumber)
							{
								case 5:
									myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("主宰比赛！");
									break;
								case 10:
									myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("超神杀戮！");
									break;
								default:
									if (MonoSingleton<LevelManager>.instance.gukd.LSNumber >= 13 && (MonoSingleton<LevelManager>.instance.gukd.LSNumber - 13) % 3 == 0)
									{
										myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("又超神了！");
									}
									break;
							}
						}
						myData.name1 += string.Format("{0}{1}{2}", "[ff0000]", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname), "[-]");
					}
					else
					{
						myData = null;
					}

					if (myData != null)
					{
						// Towers are recognised by their root GameObject name and shown without a
						// victim icon.
						if(dieAi.GetRootGameObject().name == "build_guard")
						{
							myData.heroIcon2 = null;
							myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("摧毁了[00c6ff]防御塔[-]");
						}
						else if(dieAi.GetRootGameObject().name == "build_guard_red")
						{
							myData.heroIcon2 = null;
							myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("摧毁了[ff0000]防御塔[-]");
						}
						else if (DataSingleton<RoleMgr>.instance.IdDataDic.ContainsKey(dieAi.data.heroID))
						{
							myData.heroIcon2 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(dieAi.data.heroID);

							int userIndex = DataSingleton<TeachSceneMgr>.instance.GetUserIndex(dieAi.data.heroID);
							if(!dieAi.IsPlayer())
							{
								myData.name2 = string.Format("击杀了{0}{1}{2}", "[00c6ff]", DataSingleton<UserMgr>.instance.GuildNames.Split(';')[userIndex - 1], "[-]");
							}
							else
							{
								myData.name2 = string.Format("击杀了{0}{1}{2}", "[ff0000]", DataSingleton<UserMgr>.instance.GuildNames.Split(';')[userIndex - 1], "[-]");
							}
						}
						else if (DataSingleton<UserRolesMgr>.instance.IdDataDic.ContainsKey(dieAi.data.heroID))
						{
							myData.heroIcon2 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(dieAi.data.heroID, true);

							// This GetValue overload takes format arguments, so the colour tag and
							// nickname are inserted into the localized pattern.
							myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("击杀了{0}{1}[-]", "[ff0000]", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
						}
						else
						{
							myData = null;
						}
					}

					if (myData != null)
					{
						// Reached only when both the killer and the victim were resolved.
						Messenger<FloatNewPvpKillData>.Broadcast("AddFloatNewPvpKillItem", myData);
					}

					#endregion
				}

				// The first flag of "TeachGuildUserLSData" is true only for a non-teach,
				// player-side hero in slots 1–3, matching the kills that advanced the streak
				// above. Every other kill sends false, and the second flag is always false in
				// guild mode.
				if(!hitAI.data.isTeachHero && hitAI.IsPlayer())
				{
					if(hitAI._aniCtrl.PositionCode == 1 || hitAI._aniCtrl.PositionCode == 2 || hitAI._aniCtrl.PositionCode == 3)
					{
						Messenger<bool,bool>.Broadcast("TeachGuildUserLSData",true,false);
					}
					else
					{
						Messenger<bool,bool>.Broadcast("TeachGuildUserLSData",false,false);
					}
				}
				else
				{
					Messenger<bool,bool>.Broadcast("TeachGuildUserLSData",false,false);
				}
			}

			//改变这次游戏的击杀记录
			if(hitAI != null)
			{
				if(hitAI.IsPlayer())
				{
					if(hitAI._aniCtrl.PositionCode == 1 || hitAI._aniCtrl.PositionCode == 2 || hitAI._aniCtrl.PositionCode == 3)
					{
						// The gtkdList entry with UserId 0 holds the local user's record. It
						// receives MaxLSNumber rather than the current streak, and a copy of
						// totalKill rather than an increment, so repeated calls stay consistent.
						for(int i = 0; i < MonoSingleton<LevelManager>.instance.gtkdList.Count; i++)
						{
							if(MonoSingleton<LevelManager>.instance.gtkdList[i].UserId == 0)
							{
								MonoSingleton<LevelManager>.instance.gtkdList[i].LXKill = MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber;
								MonoSingleton<LevelManager>.instance.gtkdList[i].TotalKill = MonoSingleton<LevelManager>.instance.gukd.totalKill;
							}
						}
					}
				}

				// Teach heroes add one kill to each gtkdList entry whose UserId equals the hero's
				// 1-based user index from TeachSceneMgr.
				if(hitAI.data.isTeachHero)
				{
					for(int i = 0; i < MonoSingleton<LevelManager>.instance.gtkdList.Count; i++)
					{
						if(MonoSingleton<LevelManager>.instance.gtkdList[i].UserId == DataSingleton<TeachSceneMgr>.instance.GetUserIndex(hitAI.data.heroID))
						{
							MonoSingleton<LevelManager>.instance.gtkdList[i].TotalKill += 1;
						}
					}
				}
			}


		}
	}

	/// <summary>
	/// 单机/轻对战 连杀记录，全局数据，信息
	/// </summary>
	public static void RecordLightDieInfor(GameObject hitter, AI dieAi)
	{
		// Statistics are updated before the heroID check below. A kill therefore reaches
		// LightFightStatistics and the streak message even when no kill-feed entry is produced.
		// isFirst and isTime are filled by UpdateStatisticsData through ref and forwarded
		// unchanged.
		bool isFirst = false;
		bool isTime = false;
		if (hitter == null || dieAi == null)
		{
			return;
		}

		// The killer AI may be null here; it is passed to UpdateStatisticsData as found.
		MonoSingleton<LightFightStatistics>.instance.UpdateStatisticsData(dieAi, hitter.GetComponentInChildren<AI>(), ref isFirst, ref isTime);
		Messenger<bool, bool>.Broadcast("TeachGuildUserLSData", isFirst, isTime);

		AI hitAI = hitter.GetComponentInChildren<AI>();
		if (hitAI != null)
		{
			// An empty heroID stops the method after logging, so no feed entry is built for that
			// kill.
			if (string.IsNullOrEmpty(hitAI.data.heroID))
			{
				Debug.Log("hid为空");
				return;
			}

			if (dieAi != null)
			{
				#region PVP

				// The killer is looked up in UserRolesMgr first (the local user's heroes) and then
				// in PvpUserRolesMgr (other players' heroes). If it is in neither, name1 and
				// heroIcon1 keep their defaults, and the entry can still be broadcast if the
				// victim resolves.
				FloatNewPvpKillData myData = new FloatNewPvpKillData();
				// 自己的英雄
				if (DataSingleton<UserRolesMgr>.instance.IdDataDic.ContainsKey(hitAI.data.heroID))
				{
					string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hitAI.data.heroID, UserRolesKey.cid);
					myData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(hitAI.data.heroID, true);
					myData.name1 = string.Format("{0}{1}{2}", "[00ff00]", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname.ToString()), "[-]");
				}
				// 其他玩家
				else if (DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.ContainsKey(hitAI.data.heroID))
				{
					string cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hitAI.data.heroID, UserRolesKey.cid);
					myData.heroIcon1 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(cid);

					string uid = DataSingleton<PvpUserRolesMgr>.instance.GetHeroRoleInfoById(hitAI.data.heroID).uid;
					string cnameHead = string.Empty;
					bool isPlayer = false;
					// Scans every light-fight user for the hero owner's uid. The last match sets
					// isPlayer, and with no match isPlayer stays false, which selects the second
					// colour tag.
					for (int i = 0; i < MonoSingleton<LightFightStatistics>.instance.users.Count; i++)
					{
						LightFightUserModel user = MonoSingleton<LightFightStatistics>.instance.users[i];
						if (user.userID == uid)
						{
							isPlayer = user.IsPlayer;
						}
					}

					if (isPlayer)
					{
						cnameHead = "[00ff00]";
					}
					else
					{
						cnameHead = "[ff0000]";
					}
					string nName = DataSingleton<PvpUserMgr>.instance._GetValueByPropertyName(uid, PvpUserKey.nickname);
					if (!hitAI.IsPlayer())
					{
						myData.name1 = string.Format("{0}{1}{2}", cnameHead, nName, "[-]");
					}
					else
					{
						myData.name1 = string.Format("{0}{1}{2}", cnameHead, nName, "[-]");
					}
				}
				// Unlike guild mode, the prefix is prepended to the existing name1. killCount of 1
				// marks the first kill of the match. Otherwise milestones 5 and 10 use this hero's
				// own kill count from GetUserKillCountByHid, while the 13, 16, 19, … test reads
				// LevelManager.gukd.LSNumber.
				if (MonoSingleton<LightFightStatistics>.instance.killCount == 1) // 当局游戏 第一个击杀
				{
					myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("首次击杀！") + myData.name1;
				}
				else
				{
					switch (MonoSingleton<LightFightStatistics>.instance.GetUserKillCountByHid(hitAI.data.heroID))
					{
						case 5:
							myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("主宰比赛！") + myData.name1;
							break;
						case 10:
							myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("超神杀戮！") + myData.name1;
							break;
						default:
							if (MonoSingleton<LevelManager>.instance.gukd.LSNumber >= 13 && (MonoSingleton<LevelManager>.instance.gukd.LSNumber - 13) % 3 == 0)
							{
								myData.name1 = DataSingleton<LocalizationMgr>.instance.GetValue("又超神了！") + myData.name1;
							}
							break;
					}
				}

				// The victim lookup checks PvpUserRolesMgr before UserRolesMgr, the reverse of the
				// killer order. Tower names are still checked first.
				if (myData != null)
				{
					if (dieAi.GetRootGameObject().name == "build_guard")
					{
						myData.heroIcon2 = null;
						myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("摧毁了[00c6ff]防御塔[-]");
					}
					else if (dieAi.GetRootGameObject().name == "build_guard_red")
					{
						myData.heroIcon2 = null;
						myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("摧毁了[ff0000]防御塔[-]");
					}
					else if (DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.ContainsKey(dieAi.data.heroID))
					{
						string cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(dieAi.data.heroID, UserRolesKey.cid);
						myData.heroIcon2 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(cid);

						string uid = DataSingleton<PvpUserRolesMgr>.instance.GetHeroRoleInfoById(dieAi.data.heroID).uid;
						string cnameHead = string.Empty;
						bool isPlayer = false;
						for (int i = 0; i < MonoSingleton<LightFightStatistics>.instance.users.Count; i++)
						{
							LightFightUserModel user = MonoSingleton<LightFightStatistics>.instance.users[i];
							if (user.userID == uid)
							{
								isPlayer = user.IsPlayer;
							}
						}

						if (isPlayer)
						{
							cnameHead = "[00ff00]";
						}
						else
						{
							cnameHead = "[ff0000]";
						}
						string nName = DataSingleton<PvpUserMgr>.instance._GetValueByPropertyName(uid, PvpUserKey.nickname);
						if (!dieAi.IsPlayer())
						{
							myData.name2 = string.Format("击杀了{0}{1}{2}", cnameHead, nName, "[-]");
						}
						else
						{
							myData.name2 = string.Format("击杀了{0}{1}{2}", cnameHead, nName, "[-]");
						}
					}
					else if (DataSingleton<UserRolesMgr>.instance.IdDataDic.ContainsKey(dieAi.data.heroID))
					{
						string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(dieAi.data.heroID, UserRolesKey.cid);
						myData.heroIcon2 = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(dieAi.data.heroID, true);

						myData.name2 = DataSingleton<LocalizationMgr>.instance.GetValue("击杀了{0}{1}[-]", "[00ff00]", DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname));
					}
					else
					{
						// A victim found in neither table drops the entry, so nothing is broadcast
						// for this kill.
						myData = null;
					}
				}

				if (myData != null)
				{
					Messenger<FloatNewPvpKillData>.Broadcast("AddFloatNewPvpKillItem", myData);
				}

				#endregion
			}
		}
	}

	/// <summary>
	/// Returns the 1-based position of sst in the ready summoner-skill list for the chosen side, or
	/// 0 when it is absent. The loop does not break, so a duplicate yields its last position; for
	/// example, with [guard, lightning, guard] and guard, the result is 3.
	/// </summary>
	public static int GetTeamSkillIndex(SummonerSkillType sst,bool IsPlayer)
	{
		int skillIndex = 0;
		if(IsPlayer)
		{
			List<SummonerSkillType> summonerList = MonoSingleton<ReleaseSummonSkill>.instance.ReadyPlayerSummonerSkill;
			for(int i = 0; i < summonerList.Count; i++)
			{
				if(summonerList[i] == sst)
				{
					skillIndex = i + 1;
				}
			}
		}
		else
		{
			List<SummonerSkillType> summonerList = MonoSingleton<ReleaseSummonSkill>.instance.ReadyMonsterSummonerSkill;
			for(int i = 0; i < summonerList.Count; i++)
			{
				if(summonerList[i] == sst)
				{
					skillIndex = i + 1;
				}
			}
		}
		return skillIndex;
	}

	/// <summary>
	/// Fixed mapping from skill type to icon index 1–6, independent of either ready list; any other
	/// type yields 0.
	/// </summary>
	public static int GetTeamSkillIndex(SummonerSkillType sst)
	{
		int skillIndex = 0;

		switch(sst)
		{
			case SummonerSkillType.treatment:
				skillIndex = 1;
				break;
			case SummonerSkillType.inspire:
				skillIndex = 2;
				break;
			case SummonerSkillType.guard:
				skillIndex = 3;
				break;
			case SummonerSkillType.lightning:
				skillIndex = 4;
				break;
			case SummonerSkillType.duwu:
				skillIndex = 5;
				break;
			case SummonerSkillType.frozen:
				skillIndex = 6;
				break;
		}
		return skillIndex;
	}

	/// <summary>
	/// Does nothing while the awake effect plays or when LeftTeamSkillGO is unset, and SkillIndex 1
	/// is also ignored once the game is over. PositionCode selects which slot fired: 1 is the
	/// centre, and 2 and 3 follow the slot offsets below. The method broadcasts move messages and
	/// then rewrites TSGoList so its order matches the new on-screen slots.
	/// </summary>
	public static void ReleaseTeamSkill(int SkillIndex,int PositionCode)
	{
		if(MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
		{
			return;
		}
		
		// Slot offsets: the first is the centre, the second is left and the third is right.
		// MoveTeamSKillIcon uses the same three values.
		Vector3 MoveVector3_1 = new Vector3(0,-6,0);
		Vector3 MoveVector3_2 = new Vector3(-71.5f,-2.4f,0);
		Vector3 MoveVector3_3 = new Vector3(70,-2.4f,0);

		if(MonoSingleton<UI_Fight>.instance.LeftTeamSkillGO)
		{
			if(SkillIndex == 1)
			{
				if(MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
				{
					return;
				}

				if(MonoSingleton<LevelManager>.instance.IsGameOvers)
				{
					return;
				}
			}


			GameObject gos = MonoSingleton<UI_Fight>.instance.LeftTeamSkillGO;

			// skillNumber is the player side's team-skill count and SummonerId comes from talent
			// info. Together they decide which rotation applies, and int.Parse throws if the
			// talent value is not an integer.
			int skillNumber = MonoSingleton<ReleaseSummonSkill>.instance.TeamSkillNumber(true);
			int SummonerId = int.Parse(DataSingleton<UserMgr>.instance.GetTeamTalentInfor(0, true, 3));

			switch(PositionCode)
			{
				case 1:
					// The slot's name and sprite are read before TSGoList is reordered below, so
					// they still refer to the icon that was in the triggered slot.
					string gameName = MonoSingleton<UI_Fight>.instance.TSGoList[PositionCode - 1].name;

					UISprite sprite = MonoSingleton<UI_Fight>.instance.TSGoList[PositionCode - 1].transform.Find("SkillIcon").gameObject.GetComponent<UISprite>();

					// Two-skill swap: old[0] moves left and old[1] moves to the centre, and the
					// list becomes [old1, old0].
					if(SummonerId == 2 && skillNumber == 2)
					{
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_2,-1);
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);

						List<GameObject> teamSkillGoList = new List<GameObject>();
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
			            
			            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

			            for(int i = 0; i < teamSkillGoList.Count; i++)
			            {
			                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
			            }
					}

					// Three-slot rotation for SummonerId 3 with two or three skills: old[0] goes
					// right, old[1] to the centre and old[2] left, giving [old1, old2, old0].
					// TSGoList must hold three entries here or the indexing throws.
					if(SummonerId == 3)
					{
						if(skillNumber == 2)
						{
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_3,-1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove3",MonoSingleton<UI_Fight>.instance.TSGoList[2],MoveVector3_2,0);

							List<GameObject> teamSkillGoList = new List<GameObject>();
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[2]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
				            
				            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

				            for(int i = 0; i < teamSkillGoList.Count; i++)
				            {
				                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
				            }
						}
						else if(skillNumber == 3)
						{
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_3,-1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove3",MonoSingleton<UI_Fight>.instance.TSGoList[2],MoveVector3_2,0);

							List<GameObject> teamSkillGoList = new List<GameObject>();
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[2]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
				            
				            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

				            for(int i = 0; i < teamSkillGoList.Count; i++)
				            {
				                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
				            }
						}
					}

					if(sprite != null)
					{
						// The last character of the slot's name must be a digit; it selects the
						// talent entry. The sprite name then has its final character replaced by
						// "b", so for example "skill_2a" becomes "skill_2b".
						int GoNumber = int.Parse(gameName.Substring(gameName.Length - 1,1));
						string s = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(GoNumber, true, 1);
						sprite.spriteName = s.Substring(0,s.Length - 1) + "b";

					}
					
					// Only a centre-slot release calls RTeamSkillAndChangeIcon.
					RTeamSkillAndChangeIcon(SkillIndex,true);
					break;
				case 2:
					
					// Same swap as the two-skill case of slot 1, so the list again becomes [old1,
					// old0].
					if(SummonerId == 2 && skillNumber == 2)
					{
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_2,-1);

						List<GameObject> teamSkillGoList = new List<GameObject>();
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
			            
			            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

			            for(int i = 0; i < teamSkillGoList.Count; i++)
			            {
			                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
			            }
					}
					else if(SummonerId == 3)
					{
						// With SummonerId 3 and two skills, only two icons are moved, and the list
						// becomes [old1, old0, old2] with the third entry left in place.
						if(skillNumber == 2)
						{
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_2,-1);

							List<GameObject> teamSkillGoList = new List<GameObject>();
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[2]);
				            
				            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

				            for(int i = 0; i < teamSkillGoList.Count; i++)
				            {
				                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
				            }
						}
						else if(skillNumber == 3)
						{
							// The three-skill case repeats the slot-1 rotation, giving [old1,
							// old2, old0].
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_3,-1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_1,1);
							Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove3",MonoSingleton<UI_Fight>.instance.TSGoList[2],MoveVector3_2,0);

							List<GameObject> teamSkillGoList = new List<GameObject>();
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[2]);
				            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
				            
				            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

				            for(int i = 0; i < teamSkillGoList.Count; i++)
				            {
				                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
				            }
						}
					}

					break;
				case 3:

					// Slot 3 rotates only with SummonerId 3 and three skills: old[0] goes left,
					// old[1] right and old[2] to the centre, giving [old2, old0, old1].
					if(SummonerId == 3 && skillNumber == 3)
					{
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove1",MonoSingleton<UI_Fight>.instance.TSGoList[0],MoveVector3_2,-1);
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove2",MonoSingleton<UI_Fight>.instance.TSGoList[1],MoveVector3_3,0);
						Messenger<GameObject,Vector3,float>.Broadcast("UIGameObjectMove3",MonoSingleton<UI_Fight>.instance.TSGoList[2],MoveVector3_1,1);

						List<GameObject> teamSkillGoList = new List<GameObject>();
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[2]);
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[0]);
			            teamSkillGoList.Add(MonoSingleton<UI_Fight>.instance.TSGoList[1]);
			            
			            MonoSingleton<UI_Fight>.instance.TSGoList.Clear();

			            for(int i = 0; i < teamSkillGoList.Count; i++)
			            {
			                MonoSingleton<UI_Fight>.instance.TSGoList.Add(teamSkillGoList[i]);
			            }
					}
					break;
			}
		}
	}

	//是否开启了特定任务
	public static bool IsOpenDoubleReward(int DoubleType)
	{
		bool reback = false;
		if(DoubleType < 1 && DoubleType > 7)
		{
			return false;
		}

		// Types 4–6 fold onto 1–3 and 7 onto 4, so pairs of types share one activity; for example,
		// 5 becomes 2 and matches "DoubleBonus_jyfb".
		if(DoubleType >= 4 && DoubleType <= 6)
		{
			DoubleType -= 3;
		}

		if(DoubleType == 7)
		{
			DoubleType = 4;
		}

		List<UserPayActivityData> userPayActivityList = DataSingleton<UserPayActivityMgr>.instance.datas;

		UserPayActivityData userPayActivity = null;

		// Only activities with ids 13–16 are considered, and int.Parse throws on a non-numeric id.
		// The loop does not break, so the last matching activity decides. The result is that
		// activity's open flag, or false when none matches.
		for(int i = 0; i < userPayActivityList.Count; i++)
		{
			UserPayActivityData uva = userPayActivityList[i];
			if(int.Parse(uva.id) >= 13 && int.Parse(uva.id) <= 16)
			{
				if(uva.activityType == "DoubleBonus_ptfb" && DoubleType == 1 || uva.activityType == "DoubleBonus_jyfb" && DoubleType == 2 || uva.activityType == "DoubleBonus_emfb" && DoubleType == 3 || uva.activityType == "DoubleBonus_jjc" && DoubleType == 4)
				{
					userPayActivity = uva;
				}
			}
		}

		if(userPayActivity != null)
		{
			if(userPayActivity.open)
			{
				reback = true;
			}
		}

		return reback;
	}


	/// <summary>
	/// Moves is a two-digit "from slot, to slot" code using the same offsets as ReleaseTeamSkill.
	/// Moving into slot 1 scales the icon from half size to full, and moving out of it scales from
	/// full to half. "23" and "32" leave the scale tween's settings unchanged. Any other string
	/// changes no tween values but still replays.
	/// </summary>
	private static void MoveTeamSKillIcon(GameObject gos, string Moves)
	{
		Vector3 MoveVector3_1 = new Vector3(0,-6,0);
		Vector3 MoveVector3_2 = new Vector3(-71.5f,-2.4f,0);
		Vector3 MoveVector3_3 = new Vector3(70,-2.4f,0);

		TweenPosition tweenPosition = gos.GetComponent<TweenPosition>();
		TweenScale tweenScale = gos.GetComponent<TweenScale>();
		UIPlayTween uiPlayTween = gos.GetComponent<UIPlayTween>();
		
		switch(Moves)
		{
			case "12":
				tweenPosition.from = MoveVector3_1;
				tweenPosition.to = MoveVector3_2;
				tweenScale.from = Vector3.one;
				tweenScale.to = Vector3.one * 0.5f;
				break;
			case "13":
				tweenPosition.from = MoveVector3_1;
				tweenPosition.to = MoveVector3_3;
				tweenScale.from = Vector3.one;
				tweenScale.to = Vector3.one * 0.5f;
				break;
			case "21":
				tweenPosition.from = MoveVector3_2;
				tweenPosition.to = MoveVector3_1;
				tweenScale.from = Vector3.one * 0.5f;
				tweenScale.to = Vector3.one;
				break;
			case "23":
				tweenPosition.from = MoveVector3_2;
				tweenPosition.to = MoveVector3_3;
				break;
			case "31":
				tweenPosition.from = MoveVector3_3;
				tweenPosition.to = MoveVector3_1;
				tweenScale.from = Vector3.one * 0.5f;
				tweenScale.to = Vector3.one;
				break;
			case "32":
				tweenPosition.from = MoveVector3_3;
				tweenPosition.to = MoveVector3_2;
				break;
		}
		// Both tweens are reset before playing so they start from the newly set from values rather
		// than their last position.
		tweenScale.ResetToBeginning();
		tweenPosition.ResetToBeginning();

		uiPlayTween.resetOnPlay = true;

		uiPlayTween.Play(true);
	}

	/// <summary>
	/// Called when selfAI leaves the fight, so no unit keeps attacking its root object. A
	/// player-side unit is cleared from every monster's target. A monster-side unit is cleared from
	/// LevelManager's global and master targets and from every player's target. Null entries in
	/// either array are skipped.
	/// </summary>
	public static void MoveFightTargetInSelf(AI selfAI)
	{
		bool IsPlayer = selfAI.IsPlayer();

		//判断是谁的数据退出
		if(IsPlayer)
		{
			for(int i = 0; i < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; i++)
			{
				AI ai = MonoSingleton<LevelManager>.instance.MonsterAIs[i];
				if(ai != null)
				{
					if(ai._targetObject != null)
					{
						if(ai._targetObject == selfAI.GetRootGameObject())
						{
							ai._targetObject = null;
						}
					}
				}
			}
		}
		else
		{
			if(MonoSingleton<LevelManager>.instance.globalTargetObject == selfAI.GetRootGameObject())
			{
				MonoSingleton<LevelManager>.instance.globalTargetObject = null;
			}

			if(MonoSingleton<LevelManager>.instance.masterTargetObject == selfAI.GetRootGameObject())
			{
				MonoSingleton<LevelManager>.instance.masterTargetObject = null;
			}
			
			for(int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
			{
				AI ai = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
				if(ai != null)
				{
					if(ai._targetObject != null)
					{
						if(ai._targetObject == selfAI.GetRootGameObject())
						{
							ai._targetObject = null;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The file at path + "/" + name is created when missing and appended to otherwise, and each
	/// call adds info as one line. The writer is closed after each write, so no handle stays open
	/// between calls.
	/// </summary>
	public static void CreateOrOPenFile(string path,string name,string info)
	{
		StreamWriter sw;  
		FileInfo fileinfo = new FileInfo(path + "/" + name);  
		Debuger.Log("-------aaa path=" + path + "/" + name);
		if (!fileinfo.Exists)  
		{  
			sw = fileinfo.CreateText();	//创建txt文件
		}  
		else  
		{  
			sw = fileinfo.AppendText();	//在原文件后面进行编辑
		}  
		sw.WriteLine(info);   //存储数据
		sw.Close();  
		sw.Dispose();
	}
}
