using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Totem battle (god PvP) page. It shows the player's division and match count, edits the three
/// preset teams (picked from the bottom hero list or dragged between slots), runs matching and the
/// rise matches, and shows rules, battle log and history. The shared PageGodPvpContext holds what
/// the view binds; the GodPvpData contexts forward their clicks here. Server answers come back as
/// Messenger events from HttpCallBack.
/// </summary>
public class PageGodPvp : TweenPage
{
	const int TeamCount = 3;
	const int MaxTeamHeros = 5;

	// context.State: what the page shows over the main view.
	const int StateMain = 0;
	const int StatePreTeam = 1;
	const int StateMatch = 2;
	const int StateRule = 3;
	const int StateLog = 4;
	const int StateHistory = 5;

	/// <summary>
	/// Opponent of the coming fight; PageGodPvpFight hands it to GameControl.
	/// </summary>
	[HideInInspector]
	public string enemyUid = string.Empty;

	/// <summary>
	/// The heroes to pick the teams from: a DragGodPvpItem for each of the player's heroes.
	/// </summary>
	public GameObject bottom;

	private PageGodPvpContext context;
	private readonly List<string>[] teams = { new List<string>(), new List<string>(), new List<string>() };
	private int curTeam;
	private bool isSelecting;
	private int historyPage;

	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageGodPvp = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageGodPvpCtx;

		Messenger.AddListener("PvpGodMatchEndCallBack", OnMatchEnd);
		Messenger.AddListener("GodPvpMatchEnd", OnMatchEnd);
		Messenger.AddListener("ShowGodPvpSelect", ShowGodPvpSelect);
		Messenger.AddListener("BuyGodPvpMatchTimes", RefreshInfo);
		Messenger.AddListener("ShowGodPvpHistory", ShowHistory);
		Messenger.AddListener("BringRiseMatchPage", ShowRiseMatchList);
		Messenger<List<object>>.AddListener("ShowGodPvpLog", ShowLog);
		Messenger<Dictionary<string, object>>.AddListener("RefreshPreTeam", SetPreTeam);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("PvpGodMatchEndCallBack", OnMatchEnd);
		Messenger.RemoveListener("GodPvpMatchEnd", OnMatchEnd);
		Messenger.RemoveListener("ShowGodPvpSelect", ShowGodPvpSelect);
		Messenger.RemoveListener("BuyGodPvpMatchTimes", RefreshInfo);
		Messenger.RemoveListener("ShowGodPvpHistory", ShowHistory);
		Messenger.RemoveListener("BringRiseMatchPage", ShowRiseMatchList);
		Messenger<List<object>>.RemoveListener("ShowGodPvpLog", ShowLog);
		Messenger<Dictionary<string, object>>.RemoveListener("RefreshPreTeam", SetPreTeam);
	}

	/// <summary>
	/// The saved teams are asked for (2155 with none sent) each time the page opens.
	/// </summary>
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		context.State = StateMain;
		isSelecting = false;
		RefreshInfo();
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2155", null, true);
	}

	/// <summary>
	/// Division, points and matches left, from the 2154 answer (myGodPvpRank) and UserKey.battleCount.
	/// </summary>
	void RefreshInfo()
	{
		Dictionary<string, object> info = DataSingleton<UserDailyTaskMgr>.instance.myGodPvpRank;
		if (info != null)
		{
			context.fight.Division = GetString(info, "division");
			context.fight.Pot = GetString(info, "pot");
			context.fight.NextPot = GetString(info, "nextPot");
		}
		context.fight.RemainTimes = DataSingleton<UserMgr>.instance.GetValue(UserKey.battleCount.ToString());
	}

	#region 预设队伍

	public bool IsSelect()
	{
		return isSelecting;
	}

	/// <summary>
	/// The three teams from the server's my_battle_team: team1..team3, each a list of hero ids (or
	/// of role entries with an id).
	/// </summary>
	public void SetPreTeam(Dictionary<string, object> myTeam)
	{
		for (int i = 0; i < TeamCount; i++)
		{
			teams[i].Clear();
			List<object> list = myTeam != null && myTeam.ContainsKey("team" + (i + 1)) ? myTeam["team" + (i + 1)] as List<object> : null;
			if (list == null)
			{
				continue;
			}
			foreach (object item in list)
			{
				Dictionary<string, object> role = item as Dictionary<string, object>;
				string hid = role != null ? GetString(role, UserRolesKey.id.ToString()) : (item + string.Empty);
				if (!string.IsNullOrEmpty(hid))
				{
					teams[i].Add(hid);
				}
			}
		}
		RefreshPreTeam();
	}

	void RefreshPreTeam()
	{
		GodPvpPreTeam preTeam = context.fight.preTeam;
		preTeam.TeamFightVal1 = GetTeamFightVal(0) + string.Empty;
		preTeam.TeamFightVal2 = GetTeamFightVal(1) + string.Empty;
		preTeam.TeamFightVal3 = GetTeamFightVal(2) + string.Empty;
		preTeam.IsSelect1 = curTeam == 0;
		preTeam.IsSelect2 = curTeam == 1;
		preTeam.IsSelect3 = curTeam == 2;
		List<GodPvpBanHero> heros = new List<GodPvpBanHero>();
		foreach (string hid in teams[curTeam])
		{
			GodPvpBanHero hero = new GodPvpBanHero();
			hero.ID = hid;
			hero.SetSkinIcon(hid, true);
			hero.FightVal = DataSingleton<RoleMgr>.instance.GetFightVal(hid, false, string.Empty, false) + string.Empty;
			heros.Add(hero);
		}
		Tools.CopyContextList(heros, preTeam.MainTeam);
		context.fight.select.IsSelect = isSelecting;
	}

	int GetTeamFightVal(int team)
	{
		int val = 0;
		foreach (string hid in teams[team])
		{
			val += DataSingleton<RoleMgr>.instance.GetFightVal(hid, false, string.Empty, false);
		}
		return val;
	}

	void OpenPreTeam(int team)
	{
		curTeam = team;
		isSelecting = true;
		context.State = StatePreTeam;
		List<string> heros = new List<string>(DataSingleton<UserRolesMgr>.instance.IdDataDic.Keys);
		DragGodPvpItem[] items = bottom.GetComponentsInChildren<DragGodPvpItem>(true);
		for (int i = 0; i < items.Length; i++)
		{
			items[i].SetHeroIcon(i < heros.Count ? heros[i] : string.Empty);
		}
		RefreshPreTeam();
	}

	public void OnClickPreTeam1()
	{
		OpenPreTeam(0);
	}

	public void OnClickPreTeam2()
	{
		OpenPreTeam(1);
	}

	public void OnClickPreTeam3()
	{
		OpenPreTeam(2);
	}

	/// <summary>
	/// A hero of the bottom list: joins the team being edited, or leaves it. Each round's team is
	/// fought anew, so a hero may stand in more than one of them.
	/// </summary>
	public void OnClickBottom(string hid)
	{
		if (!isSelecting || string.IsNullOrEmpty(hid))
		{
			return;
		}
		List<string> team = teams[curTeam];
		if (team.Contains(hid))
		{
			team.Remove(hid);
		}
		else if (team.Count < MaxTeamHeros)
		{
			team.Add(hid);
		}
		RefreshPreTeam();
	}

	/// <summary>
	/// Whether a hero may leave its team: every team keeps at least one hero.
	/// </summary>
	public bool IsJudeHeroOfTeam(string hid)
	{
		foreach (List<string> team in teams)
		{
			if (team.Contains(hid))
			{
				return team.Count > 1;
			}
		}
		return true;
	}

	/// <summary>
	/// A slot dropped on an empty place of the drag area stays there.
	/// </summary>
	public void OnTeamItemRelease(DragGodPvpItem item, GameObject surface)
	{
		item.SetTarget(surface.transform);
	}

	/// <summary>
	/// Two slots dropped on each other trade places, and their heroes trade teams.
	/// </summary>
	public void OnTeamItemSwitch(DragGodPvpItem item, DragGodPvpItem other)
	{
		Transform place = item.GetLastTarget();
		item.SetTarget(other.GetTarget());
		other.SetTarget(place);
		int a = FindTeam(item.hid);
		int b = FindTeam(other.hid);
		if (a >= 0 && b >= 0 && a != b)
		{
			teams[a][teams[a].IndexOf(item.hid)] = other.hid;
			teams[b][teams[b].IndexOf(other.hid)] = item.hid;
		}
		RefreshPreTeam();
	}

	int FindTeam(string hid)
	{
		for (int i = 0; i < TeamCount; i++)
		{
			if (teams[i].Contains(hid))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Saves the three teams (2155); the answer refreshes them through "RefreshPreTeam".
	/// </summary>
	public void OnClickPutHero()
	{
		for (int i = 0; i < TeamCount; i++)
		{
			if (teams[i].Count == 0)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("每支队伍都需要上阵至少一个英雄"));
				return;
			}
		}
		Dictionary<string, object> data = new Dictionary<string, object>();
		for (int i = 0; i < TeamCount; i++)
		{
			data.Add("team" + (i + 1), new List<object>(teams[i].ToArray()));
		}
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2155", data, true);
		OnClickClosePreTeam();
	}

	public void OnClickClosePreTeam()
	{
		isSelecting = false;
		context.fight.select.IsSelect = false;
		context.State = StateMain;
	}

	#endregion

	#region 匹配

	/// <summary>
	/// Needs a match left and three filled teams; the answer ends the matching.
	/// </summary>
	public void OnClickMatch()
	{
		int times;
		int.TryParse(DataSingleton<UserMgr>.instance.GetValue(UserKey.battleCount.ToString()), out times);
		if (times <= 0)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("挑战次数不足"));
			return;
		}
		if (teams[0].Count == 0 || teams[1].Count == 0 || teams[2].Count == 0)
		{
			OpenPreTeam(0);
			return;
		}
		MonoSingleton<GameControl>.instance.GodPvpType = 1;
		context.State = StateMatch;
		context.fight.match.IsMatch = true;
		context.fight.match.IsDone = false;
		StopCoroutine("MatchTime");
		StartCoroutine("MatchTime");
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2054", null, true);
	}

	IEnumerator MatchTime()
	{
		int seconds = 0;
		while (context.fight.match.IsMatch)
		{
			context.fight.match.CostTime = seconds + string.Empty;
			yield return new WaitForSeconds(1f);
			seconds++;
		}
	}

	public void OnClickCancelMatch()
	{
		StopCoroutine("MatchTime");
		context.fight.match.IsMatch = false;
		context.State = StateMain;
	}

	/// <summary>
	/// The opponent found (godPvpMatchData) is shown and the fight asked for (2055).
	/// </summary>
	void OnMatchEnd()
	{
		StopCoroutine("MatchTime");
		context.fight.match.IsMatch = false;
		context.fight.match.IsDone = true;
		RefreshInfo();
		Dictionary<string, object> data = DataSingleton<UserDailyTaskMgr>.instance.godPvpMatchData;
		List<object> users = data != null && data.ContainsKey("match_user_info") ? data["match_user_info"] as List<object> : null;
		Dictionary<string, object> enemy = users != null && users.Count > 0 ? users[0] as Dictionary<string, object> : null;
		if (enemy != null)
		{
			enemyUid = GetString(enemy, "uid");
			context.fight.match.right.Name = GetString(enemy, "nickname");
		}
		MonoSingleton<GameControl>.instance.pvpUserId = enemyUid;
		Dictionary<string, object> request = new Dictionary<string, object>();
		request.Add("tuid", enemyUid);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2055", request, true);
	}

	/// <summary>
	/// Fight data is in: the countdown page takes the three teams in order, and the fight's rounds
	/// (GameControl's team lists, the rounds counted from none) the player's teams and the
	/// opponent's team1..team3 of the match.
	/// </summary>
	void ShowGodPvpSelect()
	{
		List<string> heros = new List<string>();
		foreach (List<string> team in teams)
		{
			heros.AddRange(team);
		}
		GameControl game = MonoSingleton<GameControl>.instance;
		List<string>[] mine = { game.godPvpPlayerTeam1, game.godPvpPlayerTeam2, game.godPvpPlayerTeam3 };
		List<string>[] theirs = { game.godPvpEnemyTeam1, game.godPvpEnemyTeam2, game.godPvpEnemyTeam3 };
		Dictionary<string, object> match = DataSingleton<UserDailyTaskMgr>.instance.godPvpMatchData;
		for (int i = 0; i < TeamCount; i++)
		{
			mine[i].Clear();
			mine[i].AddRange(teams[i]);
			theirs[i].Clear();
			List<object> roles = match != null && match.ContainsKey("team" + (i + 1)) ? match["team" + (i + 1)] as List<object> : null;
			if (roles != null)
			{
				foreach (object role in roles)
				{
					theirs[i].Add(GetString(role as Dictionary<string, object>, UserRolesKey.id.ToString()));
				}
			}
		}
		game.WinRound = 0;
		game.DefeatRound = 0;
		context.State = StateMain;
		MonoSingleton<MainPageMgr>.instance.BringPageGodPvpFight(true, heros);
	}

	public void OnClickBuyTimes()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2056", null, true);
	}

	public void OnClickRiseMatchList()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2156", null, true);
	}

	void ShowRiseMatchList()
	{
		context.fight.GodPvpRiseList.Clear();
		foreach (Dictionary<string, object> data in DataSingleton<GodPvpRiseMatchMgr>.instance.Datas)
		{
			if (data == null)
			{
				continue;
			}
			GodPvpRiseItemContext item = new GodPvpRiseItemContext();
			item.Uid = GetString(data, "uid");
			item.Name = GetString(data, "nickname");
			item.FightVal = GetString(data, "sword");
			item.PointVal = GetString(data, "pot");
			context.fight.GodPvpRiseList.Add(item);
		}
		context.fight.IsShowRiseLogo = true;
	}

	public void OnClickCloseRiseMatch()
	{
		context.fight.IsShowRiseLogo = false;
	}

	#endregion

	#region 规则、战报、历史

	public void ShowRule()
	{
		context.fight.rule.Content = DataSingleton<LocalizationMgr>.instance.GetValue("GodPvpRule");
		context.State = StateRule;
	}

	public void OnClickCloseRule()
	{
		context.State = StateMain;
	}

	void ShowLog(List<object> logs)
	{
		context.fight.log.LogList.Clear();
		if (logs != null)
		{
			foreach (object log in logs)
			{
				Dictionary<string, object> dic = log as Dictionary<string, object>;
				GodPvpFightLogItem item = new GodPvpFightLogItem();
				item.LContent = dic != null ? GetString(dic, "content") : log + string.Empty;
				context.fight.log.LogList.Add(item);
			}
		}
		context.State = StateLog;
	}

	public void OnClickCloseLog()
	{
		context.State = StateMain;
	}

	void ShowHistory()
	{
		historyPage = 0;
		RefreshHistory();
		context.State = StateHistory;
	}

	/// <summary>
	/// Two seasons a page, each with its name and ranking rows.
	/// </summary>
	void RefreshHistory()
	{
		List<object> list = DataSingleton<UserDailyTaskMgr>.instance.godPvpHistorys ?? new List<object>();
		FillHistory(context.history.Data1, list, historyPage * 2);
		FillHistory(context.history.Data2, list, historyPage * 2 + 1);
		context.history.HavePre = historyPage > 0;
		context.history.HaveNext = (historyPage + 1) * 2 < list.Count;
	}

	void FillHistory(GodPvpHistoryItem item, List<object> list, int index)
	{
		item.RankCollection.Clear();
		Dictionary<string, object> data = index < list.Count ? list[index] as Dictionary<string, object> : null;
		item.IsEmpty = data == null;
		item.Name = data != null ? GetString(data, "name") : string.Empty;
		List<object> ranks = data != null && data.ContainsKey("rank") ? data["rank"] as List<object> : null;
		if (ranks == null)
		{
			return;
		}
		for (int i = 0; i < ranks.Count; i++)
		{
			Dictionary<string, object> rank = ranks[i] as Dictionary<string, object>;
			if (rank == null)
			{
				continue;
			}
			GodPvpRankItem row = new GodPvpRankItem();
			row.UID = GetString(rank, "uid");
			row.Name = GetString(rank, "nickname");
			row.FightVal = GetString(rank, "sword");
			row.Rank = (i + 1) + string.Empty;
			row.IsRank1 = i == 0;
			row.IsRank2 = i == 1;
			row.IsRank3 = i == 2;
			item.RankCollection.Add(row);
		}
	}

	public void OnClickFrontPage()
	{
		if (historyPage > 0)
		{
			historyPage--;
			RefreshHistory();
		}
	}

	public void OnClickBackPage()
	{
		if (context.history.HaveNext)
		{
			historyPage++;
			RefreshHistory();
		}
	}

	#endregion

	static string GetString(Dictionary<string, object> dic, string key)
	{
		object value;
		return dic != null && dic.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
	}
}
