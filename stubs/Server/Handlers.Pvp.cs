// Stand-in for the game server: the arena (2014-2020, 2068, 2070), a ladder per server of the players who entered it, seeded at
// start-up with Settings.ArenaRobots robots (uids below 10000000, named by type_rankRewards robotName as the client names them) whose teams are
// type_constant init_heros.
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
			var reply = Ok(Obj("users", users, "roles", roles, "maxrank", p.Num("maxrank")));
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
			Player p = r.Player;
			string tuid;
			if (!arenaFights.TryGetValue(p.Uid, out tuid) || tuid != r.Str("tuid")) return Info("pvp_not_fight");
			arenaFights.Remove(p.Uid);
			Player o = ArenaPlayer(p, tuid);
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

		List<object> ArenaLog(Player p)
		{
			List<object> log;
			if (!arenaLogs.TryGetValue(p.Uid, out log)) arenaLogs[p.Uid] = log = new List<object>();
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
	}
}
