// Stand-in for the game server: the world fight, the castellan's crystal war (2035, 7300-7327): the castellan guild's league, the
// crystals of type_castellancontest held, attacked and defended by the two camps, the war's rank and log, and the castellan's
// sharing of the prize (type_castellanprize).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The castellan guild (camp 1, with the guilds that took its invitation; every other guild is camp 2); gid -> its league
		// (invited gid -> state 0 invited, 1 joined); the crystals (id, owner camp, hp, totalHp, the defenders' positions); the log.
		string castellan;
		readonly Dictionary<string, Dictionary<string, int>> leagues = new Dictionary<string, Dictionary<string, int>>();
		Dictionary<string, Dictionary<string, object>> crystals;
		readonly List<object> worldFightLog = new List<object>();
		// uid -> crystal hp the player took down; camp -> points; the prize shares the castellan gave (gid -> amount).
		readonly Dictionary<string, int> worldFightHurt = new Dictionary<string, int>();
		readonly Dictionary<int, int> campPoints = new Dictionary<int, int> { { 1, 0 }, { 2, 0 } };
		Dictionary<string, int> prizeShares;
		// The defenders' positions on each crystal: a team of three heroes each.
		const int Positions = 3;

		Dictionary<string, Dictionary<string, object>> Crystals()
		{
			if (crystals != null) return crystals;
			crystals = new Dictionary<string, Dictionary<string, object>>();
			foreach (var row in T["castellancontest"].Rows.Values)
			{
				int hp = Int(row["crystalhealth"]);
				crystals[row["id"]] = Obj("id", row["id"], "owner", Int(row["location"]), "hp", hp, "totalHp", hp, "slots", new object[Positions]);
			}
			return crystals;
		}

		string GidOf(Player p) { var m = MemberRow(p.Uid); return m == null ? null : m["gid"].ToString(); }

		int CampOf(string gid)
		{
			Dictionary<string, int> league;
			if (gid != null && (gid == castellan || leagues.TryGetValue(castellan ?? "", out league) && league.ContainsKey(gid) && league[gid] == 1)) return 1;
			return 2;
		}

		int CrystalType(string id) { return Int(T["castellancontest"].Get(id, "type", "0")); }

		// A crystal of the other camp is reached from the front: its main crystal (type 1) only once that camp holds no other.
		bool CanPass(Dictionary<string, object> c, int camp)
		{
			int owner = Int(c["owner"]);
			if (owner == camp || CrystalType(c["id"].ToString()) != 1) return true;
			foreach (var o in Crystals().Values) if (o != c && Int(o["owner"]) == owner) return false;
			return true;
		}

		Dictionary<string, object> Slot(Dictionary<string, object> c, int i) { return (Dictionary<string, object>)((object[])c["slots"])[i]; }

		bool Defended(Dictionary<string, object> c) { for (int i = 0; i < Positions; i++) if (Slot(c, i) != null) return true; return false; }

		// BattleMapScene / PageWorldFightPoint: state 2 held with defenders, 0 held by none; owner 1 castellan, 2 challengers.
		Dictionary<string, object> CrystalView(Dictionary<string, object> c, Player p)
		{
			int camp = CampOf(GidOf(p));
			var heros = new List<string>();
			bool mine = false;
			for (int i = 0; i < Positions; i++)
				if (Slot(c, i) != null) { heros.Add(Slot(c, i)["cids"].ToString()); mine |= Slot(c, i)["uid"].ToString() == p.Uid; }
			string id = c["id"].ToString();
			return Obj("id", id, "owner", c["owner"], "state", Defended(c) ? 2 : 0, "hp", c["hp"], "totalHp", c["totalHp"], "heros", string.Join(",", heros),
				"isMe", mine ? 1 : 0, "canPass", CanPass(c, camp) ? 1 : 0, "canCure", Int(c["hp"]) < Int(c["totalHp"]) && Int(c["owner"]) == camp ? 1 : 0,
				"buff", T["castellancontest"].Get(id, "buff", "0"));
		}

		// LookDetailCrystal: the crystal with its positions as p may use them (1 take, 2 own heroes, 3 attack, 4 an ally's, 5 not reached).
		Dictionary<string, object> CrystalDetail(Dictionary<string, object> c, Player p)
		{
			int camp = CampOf(GidOf(p));
			var view = CrystalView(c, p);
			bool pass = CanPass(c, camp);
			var positions = new List<object>();
			for (int i = 0; i < Positions; i++)
			{
				var s = Slot(c, i);
				int state = Int(c["owner"]) == camp ? (s == null ? 1 : s["uid"].ToString() == p.Uid ? 2 : 4) : pass ? 3 : 5;
				var d = Obj("state", state);
				if (s != null) { d["nickname"] = s["nickname"]; d["sword"] = s["sword"]; d["heros"] = s["cids"]; d["camp"] = s["camp"]; }
				positions.Add(d);
			}
			view["heros"] = positions;
			var data = Obj("stronghold", view, "records", worldFightLog.FindAll(l => l.ToString().Contains(T["castellancontest"].Get(c["id"].ToString(), "name"))));
			var m = MemberRow(p.Uid);
			data["isLeader"] = m != null && Int(m["job"]) == 3 ? 1 : 0;
			return data;
		}

		Dictionary<string, object> Crystal(Request r) { Dictionary<string, object> c; return Crystals().TryGetValue(r.Str("id"), out c) ? c : null; }

		// 2035, 7305 -> GetWorldFightData: the war (under way since the day began), the castellan's guild, an invitation waiting for p's guild.
		[Cmd("2035")]
		[Cmd("7305")]
		object WorldFightData(Request r)
		{
			string gid = GidOf(r.Player);
			if (castellan == null && gid != null) castellan = gid;
			var data = Obj("nextDate", Store.Now() - Store.Now() % 86400000, "guildId", castellan ?? "", "state", "0", "openGuildRank", "1");
			Dictionary<string, int> league;
			if (castellan != null && gid != castellan && leagues.TryGetValue(castellan, out league) && league.ContainsKey(gid ?? "") && league[gid] == 0) data["state"] = "1";
			var g = castellan == null ? null : Guild(castellan);
			if (g != null) { data["icon"] = g["icon"]; data["name"] = g["name"]; data["manifesto"] = g["manifesto"]; }
			return Ok(data);
		}

		List<object> LeagueList(string gid, Player p)
		{
			var list = new List<object>();
			Dictionary<string, int> league;
			if (leagues.TryGetValue(gid ?? "", out league))
				foreach (var e in league) list.Add(Obj("state", e.Value, "guild", GuildView(Guild(e.Key), p)));
			return list;
		}

		// 7300 {guildId} -> LeagueInvite: the castellan's leader invites a guild into its league.
		[Cmd("7300")]
		object LeagueInvite(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			string gid = r.Str("guildId");
			if (m == null || m["gid"].ToString() != castellan || Int(m["job"]) != 3) return Info("not_castellan");
			if (Guild(gid) == null || gid == castellan) return Info("guild_not_exist");
			if (!leagues.ContainsKey(castellan)) leagues[castellan] = new Dictionary<string, int>();
			leagues[castellan][gid] = leagues[castellan].ContainsKey(gid) ? leagues[castellan][gid] : 0;
			return Ok(Obj("result", 1));
		}

		// 7303 {guildId, result} -> LeagueInviteReply: the invited guild's leader takes (1) or refuses (0) the castellan's invitation.
		[Cmd("7303")]
		object LeagueReply(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			Dictionary<string, int> league;
			if (m == null || Int(m["job"]) != 3 || !leagues.TryGetValue(r.Str("guildId"), out league) || !league.ContainsKey(m["gid"].ToString())) return Info("no_invite");
			if (r.Str("result") == "1") league[m["gid"].ToString()] = 1; else league.Remove(m["gid"].ToString());
			return Ok(Obj("result", r.Str("result")));
		}

		// 7301 -> LeagueSocietys: the castellan's league.
		[Cmd("7301")]
		object LeagueSocietys(Request r) { return Ok(LeagueList(castellan, r.Player)); }

		// 7302 {guildId} -> LeagueDismiss: the castellan's leader drops a guild of its league.
		[Cmd("7302")]
		object LeagueDismiss(Request r)
		{
			if (GidOf(r.Player) == castellan && leagues.ContainsKey(castellan ?? "")) leagues[castellan].Remove(r.Str("guildId"));
			return Ok(LeagueList(castellan, r.Player));
		}

		// 7304 {guildId} -> LeagueQuit: p's guild leaves the castellan's league.
		[Cmd("7304")]
		object LeagueQuit(Request r)
		{
			if (leagues.ContainsKey(castellan ?? "")) leagues[castellan].Remove(GidOf(r.Player) ?? "");
			return Ok(LeagueList(castellan, r.Player));
		}

		// 7327 {refreshCount} -> WorldFightGuildList: guilds to invite, five a page.
		[Cmd("7327")]
		object WorldFightGuilds(Request r)
		{
			var list = new List<object>();
			var others = guilds.FindAll(g => g["id"].ToString() != castellan);
			for (int i = Int(r.Str("refreshCount")) * 5 % Math.Max(1, others.Count), n = 0; i < others.Count && n < 5; i++, n++) list.Add(GuildView(others[i], r.Player));
			return Ok(list);
		}

		Dictionary<string, object> CampInfo(int camp)
		{
			int hold = 0, hp = 0, total = 0, num = 0;
			foreach (var c in Crystals().Values)
				if (Int(c["owner"]) == camp) { hold++; hp += Int(c["hp"]); total += Int(c["totalHp"]); }
			foreach (var g in guilds) if (CampOf(g["id"].ToString()) == camp) num += MemberCount(g["id"].ToString());
			return Obj("hold", hold, "num", num, "points", campPoints[camp], "hp", hp, "totalHp", total);
		}

		// 7315 -> LookAllCrystal: every crystal, in table order, and the two camps.
		[Cmd("7315")]
		object AllCrystals(Request r)
		{
			var list = new List<object>();
			foreach (var c in Crystals().Values) list.Add(CrystalView(c, r.Player));
			return Ok(Obj("strongholds", list, "alliance", CampInfo(1), "attacker", CampInfo(2), "camp", CampOf(GidOf(r.Player))));
		}

		// 7314 {id} -> LookDetailCrystal.
		[Cmd("7314")]
		object CrystalInfo(Request r)
		{
			var c = Crystal(r);
			return c == null ? Info("stronghold_not_exist") : Ok(CrystalDetail(c, r.Player));
		}

		// Heroes p has on the crystals.
		HashSet<string> Defending(Player p)
		{
			var set = new HashSet<string>();
			foreach (var c in Crystals().Values)
				for (int i = 0; i < Positions; i++)
					if (Slot(c, i) != null && Slot(c, i)["uid"].ToString() == p.Uid) foreach (string h in Slot(c, i)["hids"].ToString().Split(',')) set.Add(h);
			return set;
		}

		// 7316 -> WorldFightPointHeros: each hero of p, state 1 defending a crystal, 5 free, with its hp (percent).
		[Cmd("7316")]
		object PointHeros(Request r)
		{
			var busy = Defending(r.Player);
			var list = new List<object>();
			foreach (var role in r.Player.Roles) list.Add(Obj("id", role["id"], "state", busy.Contains(role["id"].ToString()) ? 1 : 5, "hp", 100));
			return Ok(Obj("heros", list));
		}

		// "hid:sword,..." -> the slot of p's team.
		Dictionary<string, object> Team(Player p, string heros, int camp)
		{
			var hids = new List<string>();
			var cids = new List<string>();
			int sword = 0;
			foreach (string h in heros.Split(','))
			{
				string[] f = h.Split(':');
				var role = p.Roles.Find(x => x["id"].ToString() == f[0]);
				if (role == null) return null;
				hids.Add(f[0]);
				cids.Add(role["cid"].ToString());
				sword += Int(f[f.Length - 1]);
			}
			return Obj("uid", p.Uid, "nickname", p.Str("nickname"), "hids", string.Join(",", hids), "cids", string.Join(",", cids), "sword", sword, "camp", camp);
		}

		// 7313 {id, position, heros, state} -> UpCrystal: p's team holds a free position of its camp's crystal.
		[Cmd("7313")]
		object HoldCrystal(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player)), pos = Int(r.Str("position")) - 1;
			if (c == null || Int(c["owner"]) != camp || pos < 0 || pos >= Positions || Slot(c, pos) != null) return Info("stronghold_cannot_hold");
			var team = Team(r.Player, r.Str("heros"), camp);
			if (team == null) return Info("hero_not_exist");
			foreach (string h in team["hids"].ToString().Split(',')) if (Defending(r.Player).Contains(h)) return Info("the_hero_in_defend");
			((object[])c["slots"])[pos] = team;
			worldFightLog.Insert(0, r.Player.Str("nickname") + " 驻守 " + T["castellancontest"].Get(c["id"].ToString(), "name"));
			return Ok(CrystalDetail(c, r.Player));
		}

		// 7312 {id, position} -> DownCrystal: p takes its team back.
		[Cmd("7312")]
		object LeaveCrystal(Request r)
		{
			var c = Crystal(r);
			int pos = Int(r.Str("position")) - 1;
			if (c == null || pos < 0 || pos >= Positions || Slot(c, pos) == null || Slot(c, pos)["uid"].ToString() != r.Player.Uid) return Info("stronghold_cannot_down");
			((object[])c["slots"])[pos] = null;
			return Ok(CrystalDetail(c, r.Player));
		}

		// 7326 {id, position, hasHero} -> WorldFightPutHeros: p goes to fight a crystal of the other camp that it reaches; the guilds'
		// levels set the crystal's guards.
		[Cmd("7326")]
		object AttackStart(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player));
			if (c == null || Int(c["owner"]) == camp || !CanPass(c, camp)) return Info("stronghold_cannot_attack");
			string enemy = null;
			foreach (var g in guilds) if (CampOf(g["id"].ToString()) == Int(c["owner"])) { enemy = g["id"].ToString(); break; }
			string mine = GidOf(r.Player);
			return Ok(Obj("guildLv", enemy == null ? 1 : GuildLevel(Guild(enemy)), "myGuildLv", mine == null ? 1 : GuildLevel(Guild(mine)), "tuid", ""));
		}

		// 7310 {id, heros, hp, state, owner} -> AttakCrystal: the hp p's fight took off the crystal; at none left it falls to p's camp.
		[Cmd("7310")]
		object AttackEnd(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player));
			if (c == null || Int(c["owner"]) == camp || !CanPass(c, camp)) return Info("stronghold_cannot_attack");
			int hurt = Math.Min(Math.Max(0, Int(r.Str("hp"))), Int(c["hp"]));
			string name = T["castellancontest"].Get(c["id"].ToString(), "name");
			c["hp"] = Int(c["hp"]) - hurt;
			worldFightHurt[r.Player.Uid] = (worldFightHurt.ContainsKey(r.Player.Uid) ? worldFightHurt[r.Player.Uid] : 0) + hurt;
			campPoints[camp] += Int(T["castellancontest"].Get(c["id"].ToString(), "addintegralinminute", "0")) * (Int(c["hp"]) == 0 ? 1 : 0);
			worldFightLog.Insert(0, r.Player.Str("nickname") + " 攻击 " + name + " -" + hurt);
			if (Int(c["hp"]) == 0)
			{
				c["owner"] = camp;
				c["hp"] = c["totalHp"];
				c["slots"] = new object[Positions];
				worldFightLog.Insert(0, r.Player.Str("nickname") + " 攻占 " + name);
			}
			return Ok(CrystalDetail(c, r.Player));
		}

		// 7323 -> WorldFightLog; 7324 -> WorldFightHistory (the castellans of wars ended: none yet); 7325 -> WorldFightEnd (under way).
		[Cmd("7323")]
		object FightLog(Request r) { return Ok(Obj("records", new List<object>(worldFightLog))); }

		[Cmd("7324")]
		object FightHistory(Request r) { return Ok(Obj("hornours", new List<object>())); }

		[Cmd("7325")]
		object FightEnd(Request r) { return Ok(Obj("isOver", "0")); }

		// 7306 -> GetWorldFightRank: players and guilds by the crystal hp they took down.
		[Cmd("7306")]
		object FightRank(Request r)
		{
			var players = new List<KeyValuePair<string, int>>(worldFightHurt);
			players.Sort((a, b) => b.Value - a.Value);
			var rank = new List<object>();
			object my = null;
			for (int i = 0; i < players.Count; i++)
			{
				Player q = store.PlayersByUid[players[i].Key];
				var d = Obj("rank", i + 1, "camp", CampOf(GidOf(q)), "totalHurt", players[i].Value, "head", q.Str("head"), "nickname", q.Str("nickname"), "curSword", q.Sword);
				rank.Add(d);
				if (q == r.Player) my = d;
			}
			var byGuild = new Dictionary<string, int>();
			foreach (var e in players) { string g = GidOf(store.PlayersByUid[e.Key]); if (g != null) byGuild[g] = (byGuild.ContainsKey(g) ? byGuild[g] : 0) + e.Value; }
			var gl = new List<KeyValuePair<string, int>>(byGuild);
			gl.Sort((a, b) => b.Value - a.Value);
			var grank = new List<object>();
			object gmy = null;
			for (int i = 0; i < gl.Count; i++)
			{
				var g = Guild(gl[i].Key);
				var d = Obj("rank", i + 1, "camp", CampOf(gl[i].Key), "totalHurt", gl[i].Value, "icon", g["icon"], "name", g["name"]);
				grank.Add(d);
				if (gl[i].Key == GidOf(r.Player)) gmy = d;
			}
			return Ok(Obj("alliancePoint", campPoints[1], "chanllengePoint", campPoints[2], "personalRank", Obj("rank", rank, "my", my), "guildRank", Obj("rank", grank, "my", gmy)));
		}

		// The castellan's camp: its guild and the guilds that joined its league.
		List<string> CastellanCamp()
		{
			var list = new List<string>();
			foreach (var g in guilds) if (castellan != null && CampOf(g["id"].ToString()) == 1) list.Add(g["id"].ToString());
			return list;
		}

		// The diamonds (resource 2) of type_castellanprize row 1, the castellan's prize that its leader shares among its camp.
		int PrizePool()
		{
			foreach (string part in T["castellanprize"].Get("1", "prize").Split(','))
				if (part.Split('&')[0] == "2") return Int(part.Split('&')[1]);
			return 0;
		}

		// 7320 -> WorldFightRewardList: the castellan camp's guilds with the crystal hp their members took, and each one's share
		// ("-1" before the leader shares); state 1 the castellan's leader may share.
		[Cmd("7320")]
		object PrizeList(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			var list = new List<object>();
			foreach (string gid in CastellanCamp())
			{
				int hurt = 0;
				foreach (var row in RowsOf(gid)) if (worldFightHurt.ContainsKey(row["uid"].ToString())) hurt += worldFightHurt[row["uid"].ToString()];
				var g = Guild(gid);
				list.Add(Obj("gid", gid, "name", g["name"], "icon", g["icon"], "hurt", hurt, "rewards", prizeShares != null && prizeShares.ContainsKey(gid) ? prizeShares[gid] : -1));
			}
			bool leader = m != null && m["gid"].ToString() == castellan && Int(m["job"]) == 3;
			return Ok(Obj("state", leader && prizeShares == null ? 1 : 2, "total", PrizePool(), "rewards", list));
		}

		// 7321 {gid: "gid:amount,..."} -> WorldFightRewardAssign: the castellan's leader shares the whole pool among its camp once;
		// each guild's leader takes its share.
		[Cmd("7321")]
		object PrizeAssign(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			if (m == null || m["gid"].ToString() != castellan || Int(m["job"]) != 3 || prizeShares != null) return Info("cannot_assign");
			var shares = new Dictionary<string, int>();
			var camp = CastellanCamp();
			int sum = 0;
			foreach (string part in r.Str("gid").Split(','))
			{
				string[] f = part.Split(':');
				if (f.Length != 2 || !camp.Contains(f[0]) || Int(f[1]) < 0) return Info("assign_error");
				shares[f[0]] = Int(f[1]);
				sum += Int(f[1]);
			}
			if (sum != PrizePool()) return Info("assign_error");
			prizeShares = shares;
			foreach (var e in shares)
				foreach (var row in RowsOf(e.Key))
					if (Int(row["job"]) == 3) GiveItem(store.PlayersByUid[row["uid"].ToString()], "2", e.Value, new Dictionary<string, object>());
			return Ok(Obj("result", 1));
		}
	}
}
