// Stand-in for the game server: the world fight, the castellan's crystal war (2035, 7300-7327): the castellan guild's league, the
// crystals of type_castellancontest held, attacked and defended by the two camps (a crystal of no camp, location 0, contested by
// both till the day's end), the heroes hurt in the fights and their recovery house (type_medicalhouse), the war's rank and log,
// and the castellan's sharing of the prize (type_castellanprize).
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
		// uid -> hid -> the hp (percent) its last fight left it (a hero not named is whole); uid -> the recovery house's positions
		// (the hero's hid, its cureTime).
		readonly Dictionary<string, Dictionary<string, float>> heroHp = new Dictionary<string, Dictionary<string, float>>();
		readonly Dictionary<string, Dictionary<string, object>[]> cures = new Dictionary<string, Dictionary<string, object>[]>();

		Dictionary<string, Dictionary<string, object>> Crystals()
		{
			if (crystals != null) return crystals;
			crystals = new Dictionary<string, Dictionary<string, object>>();
			foreach (var row in T["castellancontest"].Rows.Values)
			{
				int hp = Int(row["crystalhealth"]);
				crystals[row["id"]] = Obj("id", row["id"], "owner", Int(row["location"]), "hp", hp, "totalHp", hp, "slots", new object[Positions]);
				if (Int(row["location"]) == 0) crystals[row["id"]]["breakTime"] = Store.Now() - Store.Now() % DayMs + DayMs;
			}
			// A contest over: the camp with more positions takes the crystal, the other's teams go home.
			foreach (var c in crystals.Values)
			{
				if (!c.ContainsKey("breakTime") || Store.Now() < (long)c["breakTime"]) continue;
				c.Remove("breakTime");
				int[] n = new int[3];
				for (int i = 0; i < Positions; i++) if (Slot(c, i) != null) n[Int(Slot(c, i)["camp"])]++;
				c["owner"] = n[1] > n[2] ? 1 : n[2] > n[1] ? 2 : 0;
				for (int i = 0; i < Positions; i++) if (Slot(c, i) != null && Int(Slot(c, i)["camp"]) != Int(c["owner"])) ((object[])c["slots"])[i] = null;
			}
			return crystals;
		}

		// A crystal of no camp, contested by both (its positions taken and fought over) till its breakTime.
		static bool Contested(Dictionary<string, object> c) { return c.ContainsKey("breakTime"); }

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

		// BattleMapScene / PageWorldFightPoint: state 2 held with defenders, 0 held by none, 1 contested; owner 1 castellan, 2 challengers.
		Dictionary<string, object> CrystalView(Dictionary<string, object> c, Player p)
		{
			int camp = CampOf(GidOf(p));
			var heros = new List<string>();
			bool mine = false;
			for (int i = 0; i < Positions; i++)
				if (Slot(c, i) != null) { heros.Add(Slot(c, i)["cids"].ToString()); mine |= Slot(c, i)["uid"].ToString() == p.Uid; }
			string id = c["id"].ToString();
			var view = Obj("id", id, "owner", c["owner"], "state", Contested(c) ? 1 : Defended(c) ? 2 : 0, "hp", c["hp"], "totalHp", c["totalHp"], "heros", string.Join(",", heros),
				"isMe", mine ? 1 : 0, "canPass", CanPass(c, camp) ? 1 : 0, "canCure", Int(c["hp"]) < Int(c["totalHp"]) && Int(c["owner"]) == camp ? 1 : 0,
				"buff", T["castellancontest"].Get(id, "buff", "0"));
			if (Contested(c)) view["breakTime"] = c["breakTime"];
			return view;
		}

		// LookDetailCrystal: the crystal with its positions as p may use them (1 take, 2 own heroes, 3 attack, 4 an ally's, 5 not reached);
		// on a contested crystal a free position is taken and another camp's team attacked.
		Dictionary<string, object> CrystalDetail(Dictionary<string, object> c, Player p)
		{
			int camp = CampOf(GidOf(p));
			var view = CrystalView(c, p);
			bool pass = CanPass(c, camp);
			var positions = new List<object>();
			for (int i = 0; i < Positions; i++)
			{
				var s = Slot(c, i);
				int state = Int(c["owner"]) == camp || Contested(c) ? (s == null ? 1 : s["uid"].ToString() == p.Uid ? 2 : Int(s["camp"]) == camp ? 4 : 3) : pass ? 3 : 5;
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
			var data = Obj("nextDate", Store.Now() - Store.Now() % DayMs, "guildId", castellan ?? "", "state", "0", "openGuildRank", "1");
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

		float HpOf(Player p, string hid)
		{
			Dictionary<string, float> hps;
			float hp;
			return heroHp.TryGetValue(p.Uid, out hps) && hps.TryGetValue(hid, out hp) ? hp : 100;
		}

		// The recovery house of p, a position a type_medicalhouse row; a hero whose recoverytime has run since its cureTime is whole again.
		Dictionary<string, object>[] Cures(Player p)
		{
			Dictionary<string, object>[] slots;
			if (!cures.TryGetValue(p.Uid, out slots)) cures[p.Uid] = slots = new Dictionary<string, object>[T["medicalhouse"].Ids.Count];
			for (int i = 0; i < slots.Length; i++)
				if (slots[i] != null && Store.Now() >= (long)slots[i]["cureTime"] + Int(T["medicalhouse"].Get((i + 1).ToString(), "recoverytime")) * 1000L) Cured(p, i);
			return slots;
		}

		void Cured(Player p, int i)
		{
			heroHp[p.Uid].Remove(cures[p.Uid][i]["id"].ToString());
			cures[p.Uid][i] = null;
		}

		int CureSlot(Player p, string hid) { return Array.FindIndex(Cures(p), s => s != null && s["id"].ToString() == hid); }

		// A hero's state for the crystal's team: 1 defending a crystal, 2 recovering, 4 left with no hp by a fight, 5 free.
		int HeroState(Player p, string hid)
		{
			return Defending(p).Contains(hid) ? 1 : CureSlot(p, hid) >= 0 ? 2 : HpOf(p, hid) <= 0 ? 4 : 5;
		}

		// 7316 -> WorldFightPointHeros: each hero of p, its state and its hp (percent).
		[Cmd("7316")]
		object PointHeros(Request r)
		{
			var list = new List<object>();
			foreach (var role in r.Player.Roles) list.Add(Obj("id", role["id"], "state", HeroState(r.Player, role["id"].ToString()), "hp", HpOf(r.Player, role["id"].ToString())));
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

		// Why a hero of the team may not go (the tips of PageWorldFightPoint.OnClickBottom), or null.
		string Busy(Player p, Dictionary<string, object> team)
		{
			foreach (string h in team["hids"].ToString().Split(','))
				switch (HeroState(p, h))
				{
					case 1: return "the_hero_in_defend";
					case 2: return "the_hero_in_recover";
					case 4: return "the_hero_has_hurt";
				}
			return null;
		}

		// 7313 {id, position, heros, state} -> UpCrystal: p's team holds a free position of its camp's crystal.
		[Cmd("7313")]
		object HoldCrystal(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player)), pos = Int(r.Str("position")) - 1;
			if (c == null || Int(c["owner"]) != camp || pos < 0 || pos >= Positions || Slot(c, pos) != null) return Info("stronghold_cannot_hold");
			var team = Team(r.Player, r.Str("heros"), camp);
			if (team == null || Busy(r.Player, team) != null) return Info(team == null ? "hero_not_exist" : Busy(r.Player, team));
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

		// 7309 {id, position, heros[, state]} -> FightForCrystal: on a contested crystal p's team takes a free position, or the position
		// of the other camp's team that its fight (7326, LevelManager) beat.
		[Cmd("7309")]
		object FightForCrystal(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player)), pos = Int(r.Str("position")) - 1;
			if (c == null || !Contested(c) || pos < 0 || pos >= Positions || Slot(c, pos) != null && Int(Slot(c, pos)["camp"]) == camp) return Info("stronghold_cannot_hold");
			var team = Team(r.Player, r.Str("heros"), camp);
			if (team == null || Busy(r.Player, team) != null) return Info(team == null ? "hero_not_exist" : Busy(r.Player, team));
			string name = T["castellancontest"].Get(c["id"].ToString(), "name");
			if (Slot(c, pos) != null) worldFightLog.Insert(0, r.Player.Str("nickname") + " 击败 " + Slot(c, pos)["nickname"] + " " + name);
			((object[])c["slots"])[pos] = team;
			worldFightLog.Insert(0, r.Player.Str("nickname") + " 争夺 " + name);
			return Ok(CrystalDetail(c, r.Player));
		}

		// 7311 {id, position, heros, state} -> ReplaceCrystal: p's team takes the place of an ally's on a crystal of its camp or a
		// contested one; the ally's team goes home.
		[Cmd("7311")]
		object ReplaceCrystal(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player)), pos = Int(r.Str("position")) - 1;
			var s = c == null || pos < 0 || pos >= Positions ? null : Slot(c, pos);
			if (s == null || s["uid"].ToString() == r.Player.Uid || Int(s["camp"]) != camp || Int(c["owner"]) != camp && !Contested(c)) return Info("stronghold_cannot_replace");
			var team = Team(r.Player, r.Str("heros"), camp);
			if (team == null || Busy(r.Player, team) != null) return Info(team == null ? "hero_not_exist" : Busy(r.Player, team));
			((object[])c["slots"])[pos] = team;
			worldFightLog.Insert(0, r.Player.Str("nickname") + " 替换 " + s["nickname"] + " 驻守 " + T["castellancontest"].Get(c["id"].ToString(), "name"));
			return Ok(CrystalDetail(c, r.Player));
		}

		// 7322 {id} -> RecoveryCrystalBlood: a crystal of p's camp short of its durability gets back the percent of its
		// recoverycrystalcash ("diamonds|percent") for the diamonds.
		[Cmd("7322")]
		object CureCrystal(Request r)
		{
			var c = Crystal(r);
			if (c == null || Int(c["owner"]) != CampOf(GidOf(r.Player)) || Int(c["hp"]) >= Int(c["totalHp"])) return Info("crystal_cannot_cure");
			string[] cash = T["castellancontest"].Get(c["id"].ToString(), "recoverycrystalcash").Split('|');
			var changed = new Dictionary<string, object>();
			if (!Pay(r.Player, "2&" + cash[0], changed)) return Info("diam_not_enough");
			int added = Math.Min(Int(c["totalHp"]) - Int(c["hp"]), Int(c["totalHp"]) * Int(cash[1]) / 100);
			c["hp"] = Int(c["hp"]) + added;
			worldFightLog.Insert(0, r.Player.Str("nickname") + " 修复 " + T["castellancontest"].Get(c["id"].ToString(), "name") + " +" + added);
			changed["hp"] = c["hp"];
			changed["maxHp"] = c["totalHp"];
			return Ok(changed);
		}

		// 7326 {id, position, hasHero} -> WorldFightPutHeros: p goes to fight a crystal of the other camp that it reaches, or the other
		// camp's team on a position of a contested one; the guilds' levels set the crystal's guards.
		[Cmd("7326")]
		object AttackStart(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player)), pos = Int(r.Str("position")) - 1;
			var s = c == null || pos < 0 || pos >= Positions ? null : Slot(c, pos);
			if (c == null || Int(c["owner"]) == camp || !CanPass(c, camp) || Contested(c) && (s == null || Int(s["camp"]) == camp)) return Info("stronghold_cannot_attack");
			string enemy = null;
			foreach (var g in guilds) if (CampOf(g["id"].ToString()) == Int(c["owner"])) { enemy = g["id"].ToString(); break; }
			string mine = GidOf(r.Player);
			var data = Obj("guildLv", enemy == null ? 1 : GuildLevel(Guild(enemy)), "myGuildLv", mine == null ? 1 : GuildLevel(Guild(mine)), "tuid", "");
			if (Contested(c))
			{
				// The fight is against the team on the position: its player and heroes, as the arena's match gives them.
				Player o = store.PlayersByUid[s["uid"].ToString()];
				enemy = GidOf(o);
				data["guildLv"] = enemy == null ? 1 : GuildLevel(Guild(enemy));
				data["tuid"] = o.Uid;
				data["users"] = new List<object> { ArenaUser(o) };
				data["roles"] = new List<string>(s["hids"].ToString().Split(',')).ConvertAll(h => (object)o.Roles.Find(x => x["id"].ToString() == h));
			}
			return Ok(data);
		}

		// 7310 {id, heros, hp, state, owner} -> AttakCrystal: the hp p's fight took off the crystal (at none left it falls to p's camp),
		// and its heroes' hp.
		[Cmd("7310")]
		object AttackEnd(Request r)
		{
			var c = Crystal(r);
			int camp = CampOf(GidOf(r.Player));
			if (c == null || Int(c["owner"]) == camp || !CanPass(c, camp)) return Info("stronghold_cannot_attack");
			// The heroes' hp the fight left them ("hid:fight:hp percent").
			if (!heroHp.ContainsKey(r.Player.Uid)) heroHp[r.Player.Uid] = new Dictionary<string, float>();
			foreach (string h in r.Str("heros").Split(','))
			{
				string[] f = h.Split(':');
				float hp;
				if (f.Length < 3 || !float.TryParse(f[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out hp)) continue;
				if (hp >= 100) heroHp[r.Player.Uid].Remove(f[0]); else heroHp[r.Player.Uid][f[0]] = Math.Max(0, hp);
			}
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

		int SkyCrystals(Player p) { int n; return p.Items.TryGetValue("23", out n) ? n : 0; }

		// 7317 -> WorldFightGoHomeHeros: p's sky crystals (resource 23), the heroes a fight hurt that neither recover nor defend, and the
		// recovery house's positions (a recovering hero's id and cureTime, {} when free).
		[Cmd("7317")]
		object GoHomeHeros(Request r)
		{
			Player p = r.Player;
			var heros = new List<object>();
			foreach (var s in Cures(p)) heros.Add(s ?? Obj());
			var need = new List<object>();
			Dictionary<string, float> hps;
			if (heroHp.TryGetValue(p.Uid, out hps))
				foreach (var e in new Dictionary<string, float>(hps)) if (CureSlot(p, e.Key) < 0 && !Defending(p).Contains(e.Key)) need.Add(Obj("id", e.Key, "hp", e.Value));
			return Ok(Obj("crystal", SkyCrystals(p), "needHeros", need, "heros", heros));
		}

		// 7318 {rid, position} -> WorldFightBeginRecovery: a hurt hero of p goes to a free position of the house that p's VIP level opens
		// (type_medicalhouse condition); it is whole once the row's recoverytime has run.
		[Cmd("7318")]
		object BeginRecovery(Request r)
		{
			Player p = r.Player;
			string hid = r.Str("rid");
			int pos = Int(r.Str("position")) - 1;
			var slots = Cures(p);
			if (pos < 0 || pos >= slots.Length || slots[pos] != null || VipLevel(p) < Int(T["medicalhouse"].Get((pos + 1).ToString(), "condition"))) return Info("recovery_position_closed");
			if (HpOf(p, hid) >= 100 || CureSlot(p, hid) >= 0 || Defending(p).Contains(hid)) return Info("hero_not_hurt");
			slots[pos] = Obj("id", hid, "cureTime", Store.Now());
			return Ok(Obj("id", hid, "position", pos + 1, "cureTime", slots[pos]["cureTime"]));
		}

		// 7319 {rid} -> WorldFightAtonceRecovery: a recovering hero is whole at once for its position's usecrystalcleantime sky crystals,
		// or, short of them, its usediamondcleantime diamonds.
		[Cmd("7319")]
		object AtonceRecovery(Request r)
		{
			Player p = r.Player;
			int i = CureSlot(p, r.Str("rid"));
			if (i < 0) return Info("hero_not_recovering");
			string row = (i + 1).ToString();
			var changed = new Dictionary<string, object>();
			int cost = Int(T["medicalhouse"].Get(row, "usecrystalcleantime"));
			if (SkyCrystals(p) >= cost) p.Items["23"] = SkyCrystals(p) - cost;
			else if (!Pay(p, "2&" + T["medicalhouse"].Get(row, "usediamondcleantime"), changed)) return Info("diam_not_enough");
			Cured(p, i);
			changed["position"] = i + 1;
			changed["crystal"] = SkyCrystals(p);
			return Ok(changed);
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
