// Stand-in for the game server: the arena (2014-2020, 2044, 2067-2070) and God PvP (2054-2060, 2154-2157), over a ladder per server of the
// players who entered the arena, seeded at start-up with Settings.ArenaRobots robots (uids below 10000000, named by type_rankRewards
// robotName as the client names them) whose teams are type_constant init_heros.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Rank order (index 0 is rank 1) per server id.
		readonly Dictionary<string, List<Player>> ladders = new Dictionary<string, List<Player>>();
		// Per uid: the opponent of the fight 2018 paid for, the stamp the tries began to recover from, the fight log lines.
		readonly Dictionary<string, string> arenaFights = new Dictionary<string, string>();
		readonly Dictionary<string, long> arenaRecover = new Dictionary<string, long>();
		readonly Dictionary<string, List<object>> arenaLogs = new Dictionary<string, List<object>>();
		// The players who took the chest of their first place in the top 50 (2067).
		readonly HashSet<string> arenaChests = new HashSet<string>();

		// The ladder of a server, seeded with its robots: robot k (rank k) fields the first heroes of init_heros, one fewer each rank
		// down to one, placed on the cells of init_pvpCorpsBox.
		List<Player> Ladder(string serverId)
		{
			List<Player> ladder;
			if (ladders.TryGetValue(serverId, out ladder)) return ladder;
			ladders[serverId] = ladder = new List<Player>();
			string[] heroes = T.Constant("init_heros", string.Empty).Split(',');
			for (int k = 1; k <= settings.ArenaRobots; k++)
			{
				var robot = new Player { Uid = k.ToString(), ServerId = serverId, RegTime = Store.Now() };
				foreach (string key in Store.UserKeys) robot.Set(key, 0);
				robot.Set("uid", robot.Uid);
				robot.Set("nickname", RankRewardRow(k, "robotName"));
				store.SetPvpBoxes(robot);
				int count = Math.Max(1, Math.Min(heroes.Length, settings.ArenaRobots - k + 1));
				for (int i = 0; i < count; i++) store.AddRole(robot, heroes[i], i + 1);
				robot.Set("head", T["hero"].Get(robot.FirstRoleCid(), "icon", string.Empty));
				ladder.Add(robot);
			}
			return ladder;
		}

		// The player's place (1-based); a player entering the arena takes the last place with full tries.
		int ArenaRank(Player p)
		{
			List<Player> ladder = Ladder(p.ServerId);
			if (!ladder.Contains(p))
			{
				ladder.Add(p);
				p.Set("pvpcount", T.ConstantInt("pvp_maxCount", 0));
				p.Set("maxrank", ladder.Count);
			}
			return ladder.IndexOf(p) + 1;
		}

		Player ArenaPlayer(Player p, string uid)
		{
			return Ladder(p.ServerId).Find(o => o.Uid == uid);
		}

		// An entry of the lists (PvpUserMgr rows keyed by uid; pvpCorpsBox* place its heroes).
		Dictionary<string, object> ArenaUser(Player o)
		{
			var d = Obj("uid", o.Uid, "nickname", o.Str("nickname"), "head", o.Str("head"), "exp", o.Num("exp"), "rank", ArenaRank(o),
				"pvpSword", o.PvpSword);
			foreach (string k in new[] { "pvpCorpsBox1", "pvpCorpsBox2", "pvpCorpsBox3", "pvpSuperiseCorpsBox1", "pvpSuperiseCorpsBox2" }) d[k] = o.Num(k);
			return d;
		}

		static List<Dictionary<string, object>> Fielded(Player o)
		{
			return o.Roles.FindAll(role => Convert.ToInt32(role["defpos"]) > 0);
		}

		// 2014 -> HttpCallBack.OnMatchPvp: the top three and the places from five above the player to two below, their fielded heroes
		// (roles), the tries and their recovery stamp, the champions (ranks: the top three with their heroes, whose fight values the server does not know).
		[Cmd("2014")]
		object ArenaMatch(Request r)
		{
			Player p = r.Player;
			int mine = ArenaRank(p);
			List<Player> ladder = Ladder(p.ServerId);
			var users = new List<object>();
			var roles = new List<object>();
			var ranks = new List<object>();
			for (int i = 0; i < ladder.Count; i++)
			{
				Player o = ladder[i];
				if (i >= 3 && (i + 1 < mine - 5 || i + 1 > mine + 2)) continue;
				users.Add(ArenaUser(o));
				if (o != p) roles.AddRange(Fielded(o).ConvertAll(x => (object)x));
				if (i < 3)
					ranks.Add(Obj("uid", o.Uid, "name", o.Str("nickname"), "head", o.Str("head"), "lv", Level(o), "sword", o.PvpSword, "rank", i + 1,
						"roles", Fielded(o).ConvertAll(x => (object)Obj("cid", x["cid"], "star", x["star"], "node", x["node"], "proexp", x["proexp"], "lv", x["lv"]))));
			}
			long recover;
			arenaRecover.TryGetValue(p.Uid, out recover);
			var reply = Ok(Obj("users", users, "roles", roles, "maxrank", p.Num("maxrank"), "firstPassFifth", ArenaChestState(p)));
			reply["pvpCount"] = p.Num("pvpcount");
			reply["recoverTime"] = recover;
			reply["ranks"] = ranks;
			return reply;
		}

		long ArenaCdLeft(Player p)
		{
			long left = p.Num("pvpcd") + T.ConstantInt("pvp_cd", 0) * 1000L - Store.Now();
			return left > 0 ? (left + 999) / 1000 : 0;
		}

		// 2018 {tuid} -> HttpCallBack.PvpReducePowerSuccess: a try is spent and the cooldown starts; refused without tries, in the
		// cooldown, or against a player not on the ladder.
		[Cmd("2018")]
		object ArenaFight(Request r)
		{
			Player p = r.Player;
			ArenaRank(p);
			if (ArenaPlayer(p, r.Str("tuid")) == null) return Info("user_not_exist");
			if (p.Num("pvpcount") <= 0) return Info("pvp_count_not_enough");
			if (ArenaCdLeft(p) > 0) return Info("pvp_in_cd");
			if (p.Num("pvpcount") >= T.ConstantInt("pvp_maxCount", 0)) arenaRecover[p.Uid] = Store.Now();
			p.Set("pvpcount", p.Num("pvpcount") - 1);
			p.Set("pvpcd", Store.Now());
			arenaFights[p.Uid] = r.Str("tuid");
			return Ok(Obj("pvpcount", p.Num("pvpcount"), "pvpcd", p.Num("pvpcd")));
		}

		// 2015 {tuid, result} -> HttpCallBack.PvpGameOver: a win over a player placed above swaps the two places; a new best place
		// gives the diamonds of its type_rankRewards row (firstReachRewards); both players' logs get the fight.
		[Cmd("2015")]
		object ArenaOver(Request r)
		{
			Player p = r.Player, o = Opponent(arenaFights, r, true);
			if (o == null) return Info("pvp_not_fight");
			List<Player> ladder = Ladder(p.ServerId);
			int oldRank = ArenaRank(p), theirs = ArenaRank(o);
			bool won = r.Str("result") == "1";
			if (won && theirs < oldRank)
			{
				ladder[theirs - 1] = p;
				ladder[oldRank - 1] = o;
			}
			int newRank = ArenaRank(p);
			long oldMax = p.Num("maxrank");
			if (newRank < oldMax)
			{
				p.Set("maxrank", newRank);
				int diam;
				int.TryParse(RankRewardRow(newRank, "firstReachRewards"), out diam);
				p.Set("diam", p.Num("diam") + diam);
			}
			string result = won ? "胜利" : "失败";
			ArenaLog(p).Insert(0, string.Format("你挑战了{0}，{1}，排名{2}→{3}", o.Str("nickname"), result, oldRank, newRank));
			ArenaLog(o).Insert(0, string.Format("{0}挑战了你，{1}，排名{2}→{3}", p.Str("nickname"), won ? "失败" : "胜利", theirs, ArenaRank(o)));
			return Ok(Obj("oldRank", oldRank, "newRank", newRank, "result", won ? "1" : "0", "diam", p.Num("diam"), "pvpcd", p.Num("pvpcd"),
				"maxRank", oldMax));
		}

		// The opponent of the fight the player paid for (pending: uid -> opponent's uid), when the request names it; taken away when
		// the fight ends.
		Player Opponent(Dictionary<string, string> pending, Request r, bool ends)
		{
			string tuid;
			if (!pending.TryGetValue(r.Player.Uid, out tuid) || tuid != r.Str("tuid")) return null;
			if (ends) pending.Remove(r.Player.Uid);
			return ArenaPlayer(r.Player, tuid);
		}

		List<object> ArenaLog(Player p) { return LogOf(arenaLogs, p); }

		// A player's lines of a log (the arena's or God PvP's), made on first use.
		static List<object> LogOf(Dictionary<string, List<object>> logs, Player p)
		{
			List<object> log;
			if (!logs.TryGetValue(p.Uid, out log)) logs[p.Uid] = log = new List<object>();
			return log;
		}

		// The type_rankRewards row of a place, as RankRewardMgr.GetRankingReward picks it: the first row whose rank is not below it.
		string RankRewardRow(int rank, string column)
		{
			foreach (string id in T["rankRewards"].Ids)
				if (int.Parse(T["rankRewards"].Get(id, "rank", "0")) >= rank) return T["rankRewards"].Get(id, column);
			return "0";
		}

		// 2070 -> HttpCallBack.GetPvpLog: the player's fights, latest first.
		[Cmd("2070")]
		object ArenaLogs(Request r) { return Ok(Obj("battleInfos", ArenaLog(r.Player))); }

		// 2068 -> HttpCallBack.GetPvpRecoverTime: one try back for each pvp_recoveryTime seconds since the recovery stamp, up to
		// pvp_maxCount.
		[Cmd("2068")]
		object ArenaRecover(Request r)
		{
			Player p = r.Player;
			long since, step = T.ConstantInt("pvp_recoveryTime", 0) * 1000L;
			arenaRecover.TryGetValue(p.Uid, out since);
			int max = T.ConstantInt("pvp_maxCount", 0);
			while (step > 0 && p.Num("pvpcount") < max && Store.Now() >= since + step)
			{
				p.Set("pvpcount", p.Num("pvpcount") + 1);
				since += step;
			}
			arenaRecover[p.Uid] = since;
			return Ok(Obj("pvpCount", p.Num("pvpcount"), "recoverTime", since));
		}

		// 2019 -> HttpCallBack.PvpBuyTimes: the tries back to pvp_maxCount for type_buyPower pvpTimeCost of the day's next purchase,
		// up to the VIP level's pvpBuyLimit.
		[Cmd("2019")]
		object ArenaBuyTries(Request r)
		{
			Player p = r.Player;
			int bought = (int)p.Num("buypvpCount");
			int limit;
			int.TryParse(T["vip"].Get(Vip(p).ToString(), "pvpBuyLimit", "0"), out limit);
			if (bought >= limit) return Info("pvp_buy_limit");
			int cost = int.Parse(T["buyPower"].Get((bought + 1).ToString(), "pvpTimeCost", "0"));
			if (p.Num("diam") < cost) return Info("diam_not_enough");
			p.Set("diam", p.Num("diam") - cost);
			p.Set("buypvpCount", bought + 1);
			p.Set("pvpcount", T.ConstantInt("pvp_maxCount", 0));
			return Ok(Obj("pvpcount", p.Num("pvpcount"), "diam", p.Num("diam"), "buypvpCount", bought + 1));
		}

		// 2020 -> HttpCallBack.ResetPvpCD: the cooldown ends for 5 diamonds each started 30 seconds left (PagePvp.OnClickResetPvpCD).
		[Cmd("2020")]
		object ArenaResetCd(Request r)
		{
			Player p = r.Player;
			long cost = (ArenaCdLeft(p) + 29) / 30 * 5;
			if (p.Num("diam") < cost) return Info("diam_not_enough");
			p.Set("diam", p.Num("diam") - cost);
			p.Set("pvpcd", 0);
			return Ok(Obj("pvpcount", p.Num("pvpcount"), "diam", p.Num("diam")));
		}

		// The top-50 chest (RankRewardMgr.Pvp50State): "2" taken, "1" to take once the best place reached 50, "0" not yet.
		string ArenaChestState(Player p) { return arenaChests.Contains(p.Uid) ? "2" : p.Num("maxrank") <= 50 ? "1" : "0"; }

		// 2067 -> HttpCallBack.GetPvp50Reward: the chest gives the gold, diamonds and arena coins of place 50's type_rankRewards row;
		// refused before the top 50 and once taken.
		[Cmd("2067")]
		object ArenaChest(Request r)
		{
			Player p = r.Player;
			ArenaRank(p);
			if (ArenaChestState(p) == "2") return Info("pvp_chest_taken");
			if (ArenaChestState(p) == "0") return Info("pvp_chest_not_reached");
			arenaChests.Add(p.Uid);
			var changed = new Dictionary<string, object>();
			foreach (string field in new[] { "gold", "diam", "coin" })
			{
				p.Set(field, p.Num(field) + Int(RankRewardRow(50, field)));
				changed[field] = p.Num(field);
			}
			return Ok(Obj("rewards", changed));
		}

		// 2016 -> HttpCallBack.PvpLeaderboard: the ladder in place order (LeaderboardKey rows; a robot is named by its place).
		[Cmd("2016")]
		object ArenaBoard(Request r)
		{
			var list = new List<object>();
			foreach (Player o in Ladder(r.Player.ServerId))
				list.Add(Obj("rank", list.Count + 1, "uid", o.Uid, "name", o.Str("nickname"), "head", o.Str("head"), "lv", Level(o), "sword", o.PvpSword));
			return Ok(list);
		}

		// 2069 {tuid} -> HttpCallBack.PvpFightFive: the fast fight against a place below the player's: up to five of the tries left
		// are fought at once, each won when the player's arena fight value reaches the other's; no place changes, the log gets them.
		[Cmd("2069")]
		object ArenaFightFive(Request r)
		{
			Player p = r.Player, o = ArenaPlayer(p, r.Str("tuid"));
			int mine = ArenaRank(p);
			if (o == null) return Info("user_not_exist");
			if (ArenaRank(o) <= mine) return Info("pvp_fight_five_below");
			if (p.Num("pvpcount") <= 0) return Info("pvp_count_not_enough");
			if (p.Num("pvpcount") >= T.ConstantInt("pvp_maxCount", 0)) arenaRecover[p.Uid] = Store.Now();
			long n = Math.Min(5, p.Num("pvpcount"));
			p.Set("pvpcount", p.Num("pvpcount") - n);
			bool won = p.PvpSword >= o.PvpSword;
			for (int i = 0; i < n; i++)
			{
				ArenaLog(p).Insert(0, string.Format("你挑战了{0}，{1}，排名{2}→{2}", o.Str("nickname"), won ? "胜利" : "失败", mine));
				ArenaLog(o).Insert(0, string.Format("{0}挑战了你，{1}，排名{2}→{2}", p.Str("nickname"), won ? "失败" : "胜利", ArenaRank(o)));
			}
			return Ok(Obj("pvpcount", p.Num("pvpcount")));
		}

		// 2044 {pvpCorpsBox [3 cells of 1-9], pvpSuperiseCorpsBox [2 cells of 1-2], type} -> HttpCallBack.ChangePvpTeam (reads
		// nothing): the defence team's cells (PagePvpTeam.SaveTeam), each cell once; empty lists change nothing.
		[Cmd("2044")]
		object ArenaTeamCells(Request r)
		{
			var boxes = new[] { r.Body.ContainsKey("pvpCorpsBox") ? r.Body["pvpCorpsBox"] as List<object> : null,
				r.Body.ContainsKey("pvpSuperiseCorpsBox") ? r.Body["pvpSuperiseCorpsBox"] as List<object> : null };
			string[] keys = { "pvpCorpsBox", "pvpSuperiseCorpsBox" };
			int[] counts = { 3, 2 }, cells = { 9, 2 };
			for (int k = 0; k < 2; k++)
			{
				if (boxes[k] == null || boxes[k].Count == 0) continue;
				var seen = new HashSet<int>();
				if (boxes[k].Count != counts[k]) return Info("pvp_team_error");
				foreach (object cell in boxes[k]) if (Int(cell) < 1 || Int(cell) > cells[k] || !seen.Add(Int(cell))) return Info("pvp_team_error");
			}
			for (int k = 0; k < 2; k++)
				if (boxes[k] != null) for (int i = 0; i < boxes[k].Count; i++) r.Player.Set(keys[k] + (i + 1), Int(boxes[k][i]));
			return Ok(new Dictionary<string, object>());
		}

		// ---- God PvP (2154-2157, 2054-2060): three teams per player, a match of three rounds, points (pot) whose type_division row
		// is the division. Per uid: the three teams (hero ids; a robot fields one of its heroes a team, in turn), the opponent of the
		// match, the log.
		readonly Dictionary<string, List<string>[]> godTeams = new Dictionary<string, List<string>[]>();
		readonly Dictionary<string, string> godMatches = new Dictionary<string, string>();
		readonly Dictionary<string, List<object>> godLogs = new Dictionary<string, List<object>>();
		readonly Dictionary<string, long> godPots = new Dictionary<string, long>();
		// Per uid: the matches won and lost.
		readonly Dictionary<string, int[]> godRecords = new Dictionary<string, int[]>();

		int[] GodRecord(Player p)
		{
			int[] record;
			if (!godRecords.TryGetValue(p.Uid, out record)) godRecords[p.Uid] = record = new int[2];
			return record;
		}

		List<string>[] GodTeams(Player p)
		{
			List<string>[] teams;
			if (godTeams.TryGetValue(p.Uid, out teams)) return teams;
			teams = new[] { new List<string>(), new List<string>(), new List<string>() };
			if (p.Uid.Length < 8)
			{
				List<Dictionary<string, object>> heroes = Fielded(p);
				for (int i = 0; i < 3; i++) teams[i].Add(heroes[i % heroes.Count]["id"].ToString());
			}
			return godTeams[p.Uid] = teams;
		}

		long GodPot(Player p) { long pot; godPots.TryGetValue(p.Uid, out pot); return pot; }

		// The type_division row of a number of points (lowLimit..limit), else the first.
		string Division(long pot)
		{
			foreach (string id in T["division"].Ids)
				if (pot >= long.Parse(T["division"].Get(id, "lowLimit", "0")) && pot <= long.Parse(T["division"].Get(id, "limit", "0"))) return id;
			return T["division"].Ids.Count > 0 ? T["division"].Ids[0] : "0";
		}

		// The God PvP players of a server (those with three teams saved, and the robots) by points, best first (ties: by arena place).
		List<Player> GodRanking(Player p)
		{
			List<Player> ladder = Ladder(p.ServerId);
			var list = ladder.FindAll(o => Array.TrueForAll(GodTeams(o), t => t.Count > 0));
			list.Sort((a, b) => GodPot(a) != GodPot(b) ? GodPot(b).CompareTo(GodPot(a)) : ladder.IndexOf(a).CompareTo(ladder.IndexOf(b)));
			return list;
		}

		// 2154 -> HttpCallBack.GetGodPvpInfo: the division's name, the points and the next division's lowest points (a new player
		// starts with godpvp_battle_count matches).
		[Cmd("2154")]
		object GodInfo(Request r)
		{
			Player p = r.Player;
			ArenaRank(p);
			if (!godPots.ContainsKey(p.Uid)) godPots[p.Uid] = 0;
			string division = Division(GodPot(p));
			int next = T["division"].Ids.IndexOf(division) + 1;
			return Ok(Obj("division", T["division"].Get(division, "name"), "pot", GodPot(p), "battleCount", p.Num("battleCount"),
				"nextPot", next < T["division"].Ids.Count ? T["division"].Get(T["division"].Ids[next], "lowLimit") : string.Empty));
		}

		// 2155 {team1..team3 (hero ids)} -> HttpCallBack.RefreshPreTeamData: saves the teams sent (the player's own heroes, each team
		// one to three), and answers the saved ones (my_battle_team).
		[Cmd("2155")]
		object GodSaveTeams(Request r)
		{
			Player p = r.Player;
			List<string>[] teams = GodTeams(p);
			if (r.Body.ContainsKey("team1"))
			{
				var sent = new List<string>[3];
				for (int i = 0; i < 3; i++)
				{
					sent[i] = new List<string>();
					var ids = r.Body.ContainsKey("team" + (i + 1)) ? r.Body["team" + (i + 1)] as List<object> : null;
					if (ids != null) foreach (object id in ids) if (p.Roles.Exists(x => x["id"].ToString() == id + string.Empty)) sent[i].Add(id + string.Empty);
					if (sent[i].Count == 0 || sent[i].Count > 3) return Info("god_pvp_team_error");
				}
				for (int i = 0; i < 3; i++) teams[i] = sent[i];
			}
			return Ok(Obj("my_battle_team", Obj("team1", teams[0], "team2", teams[1], "team3", teams[2])));
		}

		List<object> GodTeamRoles(Player o, int team)
		{
			return GodTeams(o)[team].ConvertAll(id => (object)o.Roles.Find(x => x["id"].ToString() == id));
		}

		// 2054 -> HttpCallBack.GodPvpMatch: a match is spent on the opponent nearest in points (another player with teams saved, or a
		// robot): its user and its three teams; refused with no match left or without teams.
		[Cmd("2054")]
		object GodMatch(Request r)
		{
			Player p = r.Player;
			if (p.Num("battleCount") <= 0) return Info("挑战次数不足");
			if (!Array.TrueForAll(GodTeams(p), t => t.Count > 0)) return Info("god_pvp_team_error");
			Player best = null;
			foreach (Player o in GodRanking(p))
				if (o != p && (best == null || Math.Abs(GodPot(o) - GodPot(p)) < Math.Abs(GodPot(best) - GodPot(p)))) best = o;
			if (best == null) return Info("god_pvp_no_match");
			return GodMatchWith(p, best);
		}

		object GodMatchWith(Player p, Player o)
		{
			godMatches[p.Uid] = o.Uid;
			p.Set("battleCount", p.Num("battleCount") - 1);
			return Ok(Obj("match_user_info", new List<object> { ArenaUser(o) }, "team1", GodTeamRoles(o, 0), "team2", GodTeamRoles(o, 1),
				"team3", GodTeamRoles(o, 2), "battleCount", p.Num("battleCount")));
		}

		// 2156 -> HttpCallBack.GetGodPvpRiseMatchData: the other God PvP players to challenge, best first.
		[Cmd("2156")]
		object GodRiseList(Request r)
		{
			var list = new List<object>();
			foreach (Player o in GodRanking(r.Player))
				if (o != r.Player) list.Add(Obj("uid", o.Uid, "nickname", o.Str("nickname"), "sword", o.PvpSword, "pot", GodPot(o)));
			return Ok(list);
		}

		// 2157 {tuid} -> HttpCallBack.GodPvpRiseMatch: a match is spent on the opponent chosen from that list, as 2054 answers.
		[Cmd("2157")]
		object GodRiseMatch(Request r)
		{
			Player p = r.Player;
			if (p.Num("battleCount") <= 0) return Info("挑战次数不足");
			if (!Array.TrueForAll(GodTeams(p), t => t.Count > 0)) return Info("god_pvp_team_error");
			Player o = GodRanking(p).Find(x => x != p && x.Uid == r.Str("tuid"));
			if (o == null) return Info("god_pvp_no_match");
			return GodMatchWith(p, o);
		}

		// 2055 {tuid} -> HttpCallBack.GodPvpFight: the matched opponent's user, heroes and fight value for the fight.
		[Cmd("2055")]
		object GodFight(Request r)
		{
			Player o = Opponent(godMatches, r, false);
			if (o == null) return Info("god_pvp_no_match");
			var roles = new List<object>();
			for (int i = 0; i < 3; i++) foreach (object role in GodTeamRoles(o, i)) if (!roles.Contains(role)) roles.Add(role);
			return Ok(Obj("users", new List<object> { ArenaUser(o) }, "roles", roles, "sword", o.PvpSword, "battleCount", r.Player.Num("battleCount")));
		}

		// 2057 {tuid, result (rounds won, at least 1), type} -> HttpCallBack.GetGodPvpResult: two rounds or more win the match: the
		// winner gains godpvp_win_pot points, the loser loses godpvp_lose_pot (down to none); the player gets the battle coins of
		// the rounds won (the division's oneWinRewards..threeWinRewards); both logs get the match.
		[Cmd("2057")]
		object GodResult(Request r)
		{
			Player p = r.Player, o = Opponent(godMatches, r, true);
			if (o == null) return Info("god_pvp_no_match");
			int rounds;
			int.TryParse(r.Str("result"), out rounds);
			rounds = Math.Max(1, Math.Min(3, rounds));
			bool won = rounds >= 2;
			int oldRank = GodRanking(p).IndexOf(p) + 1;
			string oldDivision = Division(GodPot(p));
			long win = T.ConstantInt("godpvp_win_pot", 0), lose = T.ConstantInt("godpvp_lose_pot", 0);
			long mine = won ? win : -Math.Min(lose, GodPot(p)), theirs = won ? -Math.Min(lose, GodPot(o)) : win;
			godPots[p.Uid] = GodPot(p) + mine;
			godPots[o.Uid] = GodPot(o) + theirs;
			GodRecord(p)[won ? 0 : 1]++;
			GodRecord(o)[won ? 1 : 0]++;
			string division = Division(GodPot(p));
			int newRank = GodRanking(p).IndexOf(p) + 1;
			var reward = new Dictionary<string, object>();
			var changed = new Dictionary<string, object>();
			string[] coin = T["division"].Get(oldDivision, new[] { "oneWinRewards", "twoWinRewards", "threeWinRewards" }[rounds - 1]).Split('&');
			if (coin.Length == 2)
			{
				GiveItem(p, coin[0], int.Parse(coin[1]), changed);
				reward[coin[0]] = int.Parse(coin[1]);
			}
			GodLog(p).Insert(0, Obj("content", string.Format("你挑战了{0}，{1}，积分{2:+0;-0;0}", o.Str("nickname"), won ? "胜利" : "失败", mine)));
			GodLog(o).Insert(0, Obj("content", string.Format("{0}挑战了你，{1}，积分{2:+0;-0;0}", p.Str("nickname"), won ? "失败" : "胜利", theirs)));
			return Ok(Obj("isLvUp", T["division"].Ids.IndexOf(division) > T["division"].Ids.IndexOf(oldDivision) ? "1" : "0", "result", won ? "1" : "0",
				"me", Obj("nickname", p.Str("nickname"), "topDivision", division, "battleCoin", p.Num("battleCoin"), "pot", GodPot(p), "vpot", mine,
					"newRank", newRank, "vRank", oldRank - newRank),
				"opponent", Obj("nickname", o.Str("nickname"), "exp", o.Num("exp"), "pot", GodPot(o), "vpot", theirs),
				"reward", reward, "rewards", changed));
		}

		List<object> GodLog(Player p) { return LogOf(godLogs, p); }

		// 2060 -> HttpCallBack.GetGodPvpLog: the player's matches, latest first.
		[Cmd("2060")]
		object GodLogs(Request r) { return Ok(GodLog(r.Player)); }

		// 2058 -> HttpCallBack.GetGodPvpRank: the God PvP players by points (LeaderboardKey rows: division, points, matches won and
		// lost, arena fight value), and the player's own row when it stands among them.
		[Cmd("2058")]
		object GodRank(Request r)
		{
			var rank = new List<object>();
			Dictionary<string, object> my = new Dictionary<string, object>();
			foreach (Player o in GodRanking(r.Player))
			{
				var row = Obj("rank", rank.Count + 1, "uid", o.Uid, "nickname", o.Str("nickname"), "head", o.Str("head"), "pot", GodPot(o),
					"victoryCount", GodRecord(o)[0], "defeatedCount", GodRecord(o)[1], "curSword", o.PvpSword, "division", Division(GodPot(o)));
				rank.Add(row);
				if (o == r.Player) my = row;
			}
			return Ok(Obj("rank", rank, "my", my));
		}

		// 2056 -> HttpCallBack.BuyGodPvpMatchTimes: one match more for type_buyPower buyBattleCount of the next purchase, up to the
		// VIP level's buyBattleCount.
		[Cmd("2056")]
		object GodBuyMatch(Request r)
		{
			int n;
			Dictionary<string, object> changed = BuyTimes(r, "buyBattleCount", "buyBattleCount", "buyBattleCount", out n);
			if (changed.ContainsKey("infocode")) return changed;
			r.Player.Set("battleCount", r.Player.Num("battleCount") + n);
			changed["battleCount"] = r.Player.Num("battleCount");
			return Ok(changed);
		}
	}
}
