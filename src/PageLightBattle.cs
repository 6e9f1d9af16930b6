/*
 * Runs the battle-mode lobby page. Awake binds the shared context and subscribes three Messenger
 * callbacks, which OnDestroy removes again. RefreshMainView and RefreshRewardRecord fill labels,
 * the rank list and the reward shop, sharing myPoint and recordData with the red-point check.
 * Match sends a request, and MatchCallBack stores the matched players and starts a random timer.
 * Update watches that timer and then calls ToFight, which splits the six matched users into two
 * teams before loading the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PageLightBattle : TweenPage {

	/// <summary>
	/// Comes from MainPageMgr's context; Awake replaces its my-info and reward-exchange
	/// sub-contexts with fresh ones each time the page wakes.
	/// </summary>
	public PageLightBattleContext ctx;
	public UIScrollView rankScorll;
	/// <summary>
	/// Reward score parsed from server data. Both refresh methods set it, and it is compared
	/// against each reward's cost to pick label colours and the red point.
	/// </summary>
	private int myPoint;

	public UIScrollView infoView;

	/// <summary>
	/// The latest reward record, mapping reward id to the times already redeemed; RefreshPoint
	/// reuses it without a new server response.
	/// </summary>
	private Dictionary<string, object> recordData;

	protected override void Awake()
	{
		base.Awake();
		ctx = MonoSingleton<MainPageMgr>.instance.Context.pageLightBattleCtx;
		MonoSingleton<MainPageMgr>.instance.Context.pageLightBattle = this;
		ctx.PageLightBattleMyInfoCtx = new PageLightBattleMyInfoContext();
		ctx.PageLightBattleRewardChangectx = new PageLightBattleRewardChangeContext();
		// The rule text comes from config, with each '|' turned into a line break for display.
		ctx.InfoText = MonoSingleton<FirstInitData>.instance.ConfigDatas["gmzyRule.txt"].ToString().Replace('|', '\n');
		infoView.ResetPosition();
		// An empty reward list makes RefreshRewardRecord rebuild the shop entries the first time
		// it runs, because it only builds them when Count is 0.
		ctx.PageLightBattleRewardChangectx.Reward.Clear();

		// OnDestroy removes the same three method groups.
		Messenger<LightBattleModel>.AddListener("RefreshMainView", RefreshMainView);
		Messenger<LightBattleModel>.AddListener("RefreshRewardRecord", RefreshRewardRecord);
		Messenger<LightBattleModel>.AddListener("MatchCallBack", MatchCallBack);
	}

	private void OnDestroy()
	{
		Messenger<LightBattleModel>.RemoveListener("RefreshMainView", RefreshMainView);
		Messenger<LightBattleModel>.RemoveListener("RefreshRewardRecord", RefreshRewardRecord);
		Messenger<LightBattleModel>.RemoveListener("MatchCallBack", MatchCallBack);
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
	}

	public void RefreshPoint()
	{
		ctx.PageLightBattleMyInfoCtx.PointRedPoint = IsShowPointRedPoint(recordData);
	}
		
	public void ShowInfo(bool isShow)
	{
		ctx.IsShowInfo = isShow;
	}

	public void RefreshMainView(LightBattleModel model)
	{
		if (model == null)
		{
			Debug.Log("界面没有数据");
			return;
		}
		recordData = model.rewardRecord;
		// int.Parse throws FormatException if rewardScore or battleCount is not numeric.
		myPoint = int.Parse(model.mData["rewardScore"].ToString());
		ctx.PageLightBattleMyInfoCtx.PointRedPoint = IsShowPointRedPoint(model.rewardRecord);
		ctx.PageLightBattleMyInfoCtx.RankLable = "我的排名:" + model.mRank;
		ctx.PageLightBattleMyInfoCtx.RankPointLable = "排名积分:" + model.mData["score"];
		ctx.PageLightBattleMyInfoCtx.RewardPointLable = "奖励积分:" + model.mData["rewardScore"];
		// Remaining attempts are the configured start count minus battleCount; for example 5 − 2
		// shows 3.
		ctx.PageLightBattleMyInfoCtx.Surplus = "剩余挑战次数:" + (DataSingleton<ConstantMgr>.instance.GetValue("shining_battle_init_count") - int.Parse(model.mData["battleCount"].ToString()));

		if (model.rankData != null)
		{
			List<PageLightBattleRankItemContext> list = new List<PageLightBattleRankItemContext>();

			for (int i = 0; i < model.rankData.Count; i++)
			{
				Dictionary<string, object> dic = model.rankData[i] as Dictionary<string, object>;
				PageLightBattleRankItemContext itemCtx = new PageLightBattleRankItemContext();
				itemCtx.IsShow = true;
				string heroId = dic["head"].ToString();
				itemCtx.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId, HeroIconInfor.HeroIcon);
				itemCtx.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId, HeroIconInfor.HeroBg);
				itemCtx.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(heroId, HeroIconInfor.HeroBox);
				itemCtx.Name = dic["nickname"].ToString();
				itemCtx.Point = dic["score"].ToString();
				// The rank text comes from the position in rankData, so the server's order is the
				// ranking: index 0 shows rank 1.
				itemCtx.Rank = "第" + (i + 1) + "名";
				list.Add(itemCtx);

			}
			StartCoroutine(DelayCopy(list, ctx.PageLightBattleRankItemCtx));
		}
	}

	/// <summary>
	/// Reuses the existing rank item contexts instead of rebuilding them. With 10 existing and 7
	/// new, items 7–9 are hidden and 0–6 are overwritten by Copy. With 3 existing and 5 new, 0–2
	/// are copied and the last two are appended. It waits one frame before resetting the scroll
	/// view so the reset sees the updated items.
	/// </summary>
	IEnumerator DelayCopy(List<PageLightBattleRankItemContext> list, EZData.Collection<PageLightBattleRankItemContext> sourse)
	{
		if (sourse.Count > list.Count)
		{
			for (int i = sourse.Count - 1; i > list.Count - 1; i--)
			{
				sourse.GetItem(i).IsShow = false;
			}
		}

		for (int i = 0; i < list.Count; i++)
		{
			list[i].IsShow = true;
			if (i > sourse.Count - 1)
			{
				sourse.Add(list[i]);
			}
			else
			{
				sourse.GetItem(i).Copy(list[i]);
			}
		}
		yield return null;
		rankScorll.ResetPosition();
	}

	public void RefreshRewardRecord(LightBattleModel model)
	{
		recordData = model.rewardRecord;
		// An empty rewardScore leaves myPoint and both point labels unchanged.
		if (!string.IsNullOrEmpty(model.rewardScore))
		{
			ctx.PageLightBattleRewardChangectx.CanUsePoint = "奖励积分:" + model.rewardScore;
			ctx.PageLightBattleMyInfoCtx.RewardPointLable = "奖励积分:" + model.rewardScore;
			myPoint = int.Parse(model.rewardScore);
		}
			
		if (ctx.PageLightBattleRewardChangectx.Reward.Count == 0)
		{
			var rewardDic = DataSingleton<LightBattleMgr>.instance.IdDataDic;

			foreach (var v in rewardDic.Keys)
			{
				PageLightBattleRewardChangeItemContext itemCtx = new PageLightBattleRewardChangeItemContext();
				itemCtx.id = v;
				itemCtx.UsePoint = rewardDic[v][LightBattleKey.score.ToString()];
				int times = int.Parse(rewardDic[v][LightBattleKey.limit.ToString()]);
				// A limit of 0 shows no limit text.
				if (times == 0)
				{
					itemCtx.Limit = string.Empty;
				}
				else
				{
					itemCtx.Limit = "限购" + times + "次";
				}

				var up = DataSingleton<LightBattleMgr>.instance.GetUsePoint(v);
				// NGUI colour tags mark affordable costs gold and unaffordable ones red.
				if (myPoint >= up)
				{
					itemCtx.UsePoint = "[FFD700]" + up + "[-]";
				}
				else
				{
					itemCtx.UsePoint = "[ff0000]" + up + "[-]";
				}


				// The rewards field is read as "itemId&count". Without an '&', tmp[1] throws
				// IndexOutOfRangeException.
				string[] tmp = rewardDic[v][LightBattleKey.rewards.ToString()].Split('&');
				itemCtx.Icon = Tools.GetIconByDataId(tmp[0]);
				itemCtx.cid = tmp[0];
				itemCtx.Count = tmp[1];
				itemCtx.CanGet = true;
				itemCtx.surplus = times;
				ctx.PageLightBattleRewardChangectx.Reward.Add(itemCtx);
			}
		}

		// Only ids present in the record get updated. Remaining = configured times − redeemed: 3 −
		// 1 = 2 stays buyable with a gold count, and 3 − 3 = 0 disables it. A negative value, such
		// as 0 − 2, stays buyable with no limit text.
		if (model.rewardRecord != null)
		{
			Dictionary<string, object> record = model.rewardRecord;
			foreach (var id in record.Keys)
			{
				int initTimes = DataSingleton<LightBattleMgr>.instance.GetTimes(id);
				var itemCtx = GetRewardItemBy(id);
				int surplus = initTimes - int.Parse(record[id].ToString());
				itemCtx.surplus = surplus;
				if (surplus > 0)
				{
					itemCtx.CanGet = true;
					itemCtx.Limit = "限购[FFD700]" + surplus + "[-]次";
				}
				else if (surplus == 0)
				{
					itemCtx.CanGet = false;
					itemCtx.Limit = "限购[ff0000]" + surplus + "[-]次";
				}
				else
				{
					itemCtx.CanGet = true;
					itemCtx.Limit = string.Empty;
				}
				var up = DataSingleton<LightBattleMgr>.instance.GetUsePoint(id);
				if (myPoint >= up)
				{
					itemCtx.UsePoint = "[FFD700]" + up + "[-]";
				}
				else
				{
					itemCtx.UsePoint = "[ff0000]" + up + "[-]";
				}

			}
		}
	}


	/// <summary>
	/// Linear search over the reward list by id; it returns null when no item has that id.
	/// </summary>
	PageLightBattleRewardChangeItemContext GetRewardItemBy(string id)
	{
		for (int i = 0; i < ctx.PageLightBattleRewardChangectx.Reward.Count; i++)
		{
			if (id == ctx.PageLightBattleRewardChangectx.Reward.GetItem(i).id)
			{
				return ctx.PageLightBattleRewardChangectx.Reward.GetItem(i);
			}
		}
		return null;
	}

	/// <summary>
	/// The label uses the current myPoint before the request below goes out.
	/// </summary>
	public void ShowRewardChange(bool isShow)
	{
		ctx.IsShowRewardChange = isShow;
		ctx.PageLightBattleRewardChangectx.CanUsePoint = "可以使用积分:" + myPoint;
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12304", null, true);
	}

	/// <summary>
	/// isMatch drives the countdown in Update, matchTime is its random target in seconds, and
	/// matchTimer holds the time counted so far.
	/// </summary>
	private bool isMatch = false;
	private float matchTime;
	private float matchTimer;
	/// <summary>
	/// Blocks repeated Match calls from the moment a request is sent until MatchCallBack runs.
	/// </summary>
	bool isCanMatch = true;

	public void Match()
	{
		if (!isCanMatch)
		{
			Debug.Log("已经在匹配");
			return;
		}
		isCanMatch = false;
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12302", null, true);
	}

	public void MatchCallBack(LightBattleModel model)
	{

		string myUid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
		Debug.Log("自己uid:" + myUid + "\tcount:" + model.users.Count);
		for (int i = 0; i < model.users.Count; i++)
		{
			Dictionary<string, object> dic = model.users[i] as Dictionary<string, object>;
			// Only the first entry with the own uid is taken out of users and stored as
			// myUserData. Talents and roles drop every own entry, walking backwards so RemoveAt
			// does not skip the next element.
			if (dic["uid"].ToString() == myUid)
			{
				DataSingleton<PvpUserMgr>.instance.myUserData = model.users[i];
				model.users.RemoveAt(i);
				break;
			}
		}
		for (int i = model.talents.Count - 1; i >= 0; i--)
		{
			Dictionary<string, object> dic = model.talents[i] as Dictionary<string, object>;
			if (dic["uid"].ToString() == myUid)
			{
				model.talents.RemoveAt(i);
			}
		}
		for (int i = model.roles.Count - 1; i >= 0; i--)
		{
			Dictionary<string, object> dic = model.roles[i] as Dictionary<string, object>;
			if (dic["uid"].ToString() == myUid)
			{
				model.roles.RemoveAt(i);
			}
		}
		// After the removals above, these managers receive only the other players' data.
		DataSingleton<PvpUserRolesMgr>.instance.ApplyDataBase(model.roles);
		DataSingleton<PvpUserMgr>.instance.ApplyDataBase(model.users);
		DataSingleton<PvpUserTalentMgr>.instance.ApplyDataBase(model.talents);

		ctx.IsShowMatch = true;
		isMatch = true;
		// Picks a delay of 3 to 5 seconds; Update starts the fight once the timer passes it.
		matchTime = UnityEngine.Random.Range(3f, 5f);
		matchTimer = 0;
		isCanMatch = true;
	}

	public void GetReward(string id)
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add("rewardId", id);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("12305", dic, true);

	}

	/// <summary>
	/// Returns false unless at least one reward's score is within myPoint. It then returns true
	/// when there is no record or HasNotLimit holds. Otherwise it is true if any recorded id still
	/// has redemptions left or has a configured count of 0. Rewards missing from the record are not
	/// checked in that last loop.
	/// </summary>
	bool IsShowPointRedPoint(Dictionary<string, object> rewards)
	{
		var canUse = DataSingleton<LightBattleMgr>.instance.IdDataDic;

		bool flag = false;

		foreach (var v in canUse.Keys)
		{
			string itemId = v;
			int needPoint = int.Parse(canUse[v][LightBattleKey.score.ToString()]);
			if (myPoint >= needPoint)
			{
				flag = true;
				break;
			}
		}

		if (!flag)
		{
			return false;
		}

		if (rewards == null)
		{
			return true;
		}

		if (DataSingleton<LightBattleMgr>.instance.HasNotLimit())
		{
			return true;
		}

		foreach (var v in rewards.Keys)
		{
			int initTimes = DataSingleton<LightBattleMgr>.instance.GetTimes(v);

			int surplus = initTimes - int.Parse(rewards[v].ToString());

			if (surplus > 0)
			{
				return true;
			}
			else
			{
				if (initTimes == 0)
				{
					return true;
				}
			}
		}
		Debug.Log("u:" + rewards.Count);
		return false;
	}

	void ToFight()
	{
		MonoSingleton<GameControl>.instance.pvpUserId = "";
		MonoSingleton<GameControl>.instance.gameType = GameType.LightFight;
		MonoSingleton<GameControl>.instance.sceneName = "Gvg1.3";
		MonoSingleton<GameControl>.instance.terrainName = "gvg01_01";
		// Team data must be built before the async load begins.
		SetDataToLightBattle();
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("gvg01_01");
	}

	void Update()
	{
		if (isMatch)
		{
			matchTimer += Time.deltaTime;
			if (matchTimer > matchTime)
			{
				isMatch = false;
				matchTime = 0;
				matchTimer = 0;

				ctx.IsShowMatch = false;
				ToFight();
			}
			// Only whole seconds go in as the last digit, so 3.7 s shows "00:00:03".
			ctx.MacthTime = "匹配用时:00:00:0" + (int)matchTimer;
		}
	}

	/// <summary>
	/// Adds the own data to PvpUserMgr's dictionary and sorts everyone by pvpSword, highest first.
	/// Sorted indexes 0, 3 and 4 form one team and 1, 2 and 5 the other. Teammates other than the
	/// own user take positions 1 and 2, and opponents take 3, 4 and 5. Example: with the own user
	/// at index 2, isPlayer is false, so indexes 0, 3 and 4 become opponents at 3, 4 and 5, indexes
	/// 1 and 5 take 1 and 2, and the own user gets IsPlayer true.
	/// </summary>
	void SetDataToLightBattle()
	{
		string myUid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
		List<LightFightUserModel> lightBattleUsers = new List<LightFightUserModel>();

		var userDataDic = DataSingleton<PvpUserMgr>.instance.IdDataDic;
		List<Dictionary<string, string>> users = new List<Dictionary<string, string>>();
		Dictionary<string, string> myData = new Dictionary<string, string>();
		var ttt = DataSingleton<PvpUserMgr>.instance.myUserData as Dictionary<string, object>;
		foreach (var v in ttt)
		{
			if (!myData.ContainsKey(v.Key.ToString()))
			{
				myData.Add(v.Key, v.Value.ToString());
			}
		}

		userDataDic.Add(myData["uid"], myData);

		foreach (var v in userDataDic.Keys)
		{
			users.Add(userDataDic[v]);
		}

		users.Sort(LightBattleHeroSortCompareByFight);

		int myIndex = FindPosInUsers(users, myUid);
		bool isPlayer = false;
		// FindPosInUsers returns 5 when the uid is missing, which also makes isPlayer false.
		if (myIndex == 0 || myIndex == 3 || myIndex == 4)
		{
			isPlayer = true;
		}

		List<int> pIndex = new List<int> { 1, 2 };
		List<int> eIndex = new List<int> { 3, 4, 5 };
		int heroCount = 3;

		for (int i = 0; i < users.Count; i++)
		{
			LightFightUserModel userModel = new LightFightUserModel();
			userModel.userID = users[i]["uid"];
			userModel.UserName = users[i]["nickname"];
			userModel.fightCount = int.Parse(users[i]["pvpSword"]);
			if (i == 0 || i == 3 || i == 4)
			{
				userModel.IsPlayer = isPlayer;
				if (isPlayer)
				{
					if (userModel.userID != myUid)
					{
						userModel.userPos = pIndex[0];
						pIndex.RemoveAt(0);
					}

				}
				else
				{
					userModel.userPos = eIndex[0];
					eIndex.RemoveAt(0);
				}
			}
			else
			{
				if (!isPlayer)
				{
					if (userModel.userID != myUid)
					{
						userModel.userPos = pIndex[0];
						pIndex.RemoveAt(0);
					}

				}
				else
				{
					userModel.userPos = eIndex[0];
					eIndex.RemoveAt(0);
				}
				userModel.IsPlayer = !isPlayer;
			}
			// Other users get their first roles, at most three, placed at positions 1 upward. The
			// own user's heroes come from formation slots 1–3; empty slots are skipped, but each
			// hero keeps its slot number as pos.
			if (myIndex != i)
			{
				List<RoleModel> roles = DataSingleton<PvpUserRolesMgr>.instance.GetHeroRoleInfo(userModel.userID);
				heroCount = roles.Count > 3 ? 3 : roles.Count;
				for (int j = 0; j < heroCount; j++)
				{
					LightFightAIModel heroModel = new LightFightAIModel();
					heroModel.belongUserID = userModel.userID;
					heroModel.heroID = roles[j].id;
					heroModel.pos = j + 1;
					userModel.heros.Add(heroModel);
				}
			}
			else
			{
				int count = 1;
				for (int j = 1; j <= 3; j++)
				{
					var role = DataSingleton<UserRolesMgr>.instance.GetValuesByPos(j, PosType.pos);
					if (role != null)
					{
						LightFightAIModel heroModel = new LightFightAIModel();
						heroModel.belongUserID = role[UserRolesKey.uid.ToString()].ToString();
						heroModel.heroID = role[UserRolesKey.id.ToString()].ToString();
						heroModel.HeroName = "Player" + count;
						heroModel.pos = j;
						count++;
						userModel.heros.Add(heroModel);
					}
				}
			}
			lightBattleUsers.Add(userModel);
		}

		// In both branches above the own user ends with IsPlayer true, so this produces the own
		// user first, then the IsPlayer teammates (walked backwards so RemoveAt is safe), then the
		// opponents.
		List<LightFightUserModel> sortUsers = new List<LightFightUserModel>();
		for (int i = 0; i < lightBattleUsers.Count; i++)
		{
			if (lightBattleUsers[i].userID == myUid)
			{
				sortUsers.Add(lightBattleUsers[i]);
				lightBattleUsers.RemoveAt(i);
				Debug.Log("自己位置：" + i);
				break;
			}
		}

		Debug.Log("剩余:" + lightBattleUsers.Count);

		for (int i = lightBattleUsers.Count - 1; i >= 0; i--)
		{
			if (lightBattleUsers[i].userID != myUid && lightBattleUsers[i].IsPlayer)
			{
				sortUsers.Add(lightBattleUsers[i]);
				lightBattleUsers.RemoveAt(i);
			}
		}
		Debug.Log("剩余:" + lightBattleUsers.Count);
		for (int i = 0; i < lightBattleUsers.Count; i++)
		{
			sortUsers.Add(lightBattleUsers[i]);
		}
		SortUser(sortUsers, myUid);

		DataSingleton<PvpUserMgr>.instance.lightBattleUsers = sortUsers;
	}

	/// <summary>
	/// Expects at least six entries: 0–2 are the own team and 3–5 the opponents, each sorted by
	/// fightCount, highest first. If the own user is not first, its model swaps contents with the
	/// top one, and the opponents at the same ranks swap too. For example, [A 900, me 800, B 700]
	/// gives index 1, so players[0] and players[1] swap, as do enemies[0] and enemies[1].
	/// </summary>
	void SortUser(List<LightFightUserModel> users, string myUid)
	{
		List<LightFightUserModel> players = new List<LightFightUserModel>();
		List<LightFightUserModel> enemies = new List<LightFightUserModel>();

		for (int i = 0; i < 3; i++)
		{
			players.Add(users[i]);
		}
		players.Sort(LightBattleModelSortCompareByFight);

		for (int i = 3; i < 6; i++)
		{
			enemies.Add(users[i]);
		}
		enemies.Sort(LightBattleModelSortCompareByFight);
		int index = 0;
		for (int i = 0; i < players.Count; i++)
		{
			if (players[i].userID == myUid)
			{
				index = i;
				break;
			}
		}
		if (index == 1)
		{
			ChangePos(players[1], players[0]);
			ChangePos(enemies[1], enemies[0]);
		}
		else if (index == 2)
		{
			ChangePos(players[2], players[0]);
			ChangePos(enemies[2], enemies[0]);
		}
		users.Clear();
		users.AddRange(players);
		users.AddRange(enemies);
	}

	/// <summary>
	/// Swaps contents, not list slots, using a temporary model; it moves exactly what
	/// LightFightUserModel.Copy copies.
	/// </summary>
	void ChangePos(LightFightUserModel f1, LightFightUserModel f2)
	{
		LightFightUserModel f3 = new LightFightUserModel();
		f3.Copy(f1);
		f1.Copy(f2);
		f2.Copy(f3);
	}

	/// <summary>
	/// Returns -1 for the higher fightCount so List.Sort orders from highest to lowest.
	/// </summary>
	int LightBattleModelSortCompareByFight(LightFightUserModel m1, LightFightUserModel m2)
	{
		if (m1.fightCount > m2.fightCount)
		{
			return -1;
		}
		if (m1.fightCount < m2.fightCount)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Same highest-first order as above, but it parses the pvpSword strings on each comparison, so
	/// a non-numeric value throws during Sort.
	/// </summary>
	int LightBattleHeroSortCompareByFight(Dictionary<string, string> r1, Dictionary<string, string> r2)
	{
		if (int.Parse(r1["pvpSword"]) > int.Parse(r2["pvpSword"]))
		{
			return -1;
		}
		if (int.Parse(r1["pvpSword"]) < int.Parse(r2["pvpSword"]))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns 5 instead of -1 when the uid is absent.
	/// </summary>
	int FindPosInUsers(List<Dictionary<string, string>> users, string uid)
	{
		for (int i = 0; i < users.Count; i++)
		{
			if (users[i]["uid"] == uid)
			{
				return i;
			}
		}
		Debug.Log("没有找到自己");
		return 5;
	}

	public override void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageLightBattle(false);
	}
}
