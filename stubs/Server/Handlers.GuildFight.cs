// Stand-in for the game server: guild fights; the guild boss (7220-7224, 7250), shared by the members of a guild; the protoss raids
// (7225-7232, 7234, 7235): members loot the protoss of other guilds' members in fights and are avenged, buy raids and revenges,
// take the type_guildProtossReach rewards their protoss reaches and are ranked by it.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Each guild's bosses (Guild_fbKey fields; status 0 asleep, 1 fought, 3 killed) and each member's fights (Guild_fb_dekKey fields).
		readonly List<Dictionary<string, object>> guildFbs = new List<Dictionary<string, object>>();
		readonly List<Dictionary<string, object>> guildFbDeks = new List<Dictionary<string, object>>();
		int nextFbDek = 1;

		// The guild's row of the type_guildfb boss fb, made asleep on first sight.
		Dictionary<string, object> GuildFb(string gid, string fb)
		{
			var row = guildFbs.Find(f => f["gid"].ToString() == gid && f["cid"].ToString() == fb);
			if (row != null) return row;
			row = Obj("id", (guildFbs.Count + 1).ToString(), "cid", fb, "gid", gid, "bossTotalHurt", 0, "resetCount", 0, "status", 0, "startTime", 0,
				"waitTime", 0, "rewardRecord", string.Empty, "rewardTime", 0, "lastRewardRecord", string.Empty);
			guildFbs.Add(row);
			return row;
		}

		// p's fights on boss fb.
		Dictionary<string, object> FbDek(Player p, string gid, string fb)
		{
			var row = guildFbDeks.Find(d => d["uid"].ToString() == p.Uid && d["fbid"].ToString() == fb && d["gid"].ToString() == gid);
			if (row != null) return row;
			row = Obj("id", (nextFbDek++).ToString(), "uid", p.Uid, "nickname", p.Str("nickname"), "gid", gid, "fbid", fb, "head", p.Str("head"),
				"exp", p.Num("exp"), "bossHurt", 0, "obtains", string.Empty, "dekCount", 0);
			guildFbDeks.Add(row);
			return row;
		}

		List<object> Copies(List<Dictionary<string, object>> rows)
		{
			var list = new List<object>();
			foreach (var row in rows) list.Add(new Dictionary<string, object>(row));
			return list;
		}

		List<object> FbList(string gid)
		{
			foreach (string id in T["guildfb"].Ids) GuildFb(gid, id);
			return Copies(guildFbs.FindAll(f => f["gid"].ToString() == gid));
		}

		List<object> DekList(string gid, string fb)
		{
			return Copies(guildFbDeks.FindAll(d => d["gid"].ToString() == gid && (fb == null || d["fbid"].ToString() == fb)));
		}

		// The member who asks and the guild's row of the type_guildfb boss the request names (fb); a refusal when either is missing.
		object BossRequest(Request r, out Dictionary<string, object> me, out Dictionary<string, object> row)
		{
			me = MemberRow(r.Player.Uid);
			row = null;
			if (me == null) return Info("not_in_guild");
			if (!T["guildfb"].Rows.ContainsKey(r.Str("fb"))) return Info("param_error");
			row = GuildFb(me["gid"].ToString(), r.Str("fb"));
			return null;
		}

		// 7220 -> GuildFightBossSceneInfor: the guild's bosses and its members' fights.
		[Cmd("7220")]
		object GuildBosses(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			if (me == null) return Info("not_in_guild");
			string gid = me["gid"].ToString();
			return Ok(Obj("fbInfoList", FbList(gid), "dekInfo", DekList(gid, null)));
		}

		// 7221 {fb} -> OpenGuildBossFight: a leader or vice wakes the boss; the guild pays the row's resetCost of material; the last kill's
		// chests become lastRewardRecord.
		[Cmd("7221")]
		object OpenGuildBoss(Request r)
		{
			Dictionary<string, object> me, row;
			object refused = BossRequest(r, out me, out row);
			if (refused != null) return refused;
			string fb = r.Str("fb");
			if (Int(me["job"]) < 2) return Info("guild_no_power");
			var g = Guild(me["gid"].ToString());
			int cost = Int(T["guildfb"].Get(fb, "resetCost", "0"));
			if (row["status"].ToString() == "1") return Info("guild_fb_opened");
			if (GuildLevel(g) < Int(T["guildfb"].Get(fb, "guildlv", "0"))) return Info("战队等级太低，无法召唤Boss");
			if (Int(g["material"]) < cost) return Info("guild_material_not_enough");
			g["material"] = Int(g["material"]) - cost;
			row["status"] = 1;
			row["startTime"] = Store.Now();
			row["bossTotalHurt"] = 0;
			row["resetCount"] = Int(row["resetCount"]) + 1;
			row["lastRewardRecord"] = row["rewardRecord"];
			row["rewardRecord"] = string.Empty;
			guildFbDeks.RemoveAll(d => d["gid"].ToString() == g["id"].ToString() && d["fbid"].ToString() == fb);
			return Ok(Obj("fb", fb, "status", "1", "startTime", row["startTime"], "material", g["material"]));
		}

		// 7222 {fb} -> InGuildBossFight: the boss, the fights on it, the chests opened; isReward "0" while p, who fought the killed boss,
		// has not opened one.
		[Cmd("7222")]
		object GuildBoss(Request r)
		{
			Dictionary<string, object> me, row;
			object refused = BossRequest(r, out me, out row);
			if (refused != null) return refused;
			string fb = r.Str("fb"), gid = me["gid"].ToString();
			var dek = guildFbDeks.Find(d => d["uid"].ToString() == r.Player.Uid && d["fbid"].ToString() == fb && d["gid"].ToString() == gid);
			bool owed = row["status"].ToString() == "3" && dek != null && Int(dek["bossHurt"]) > 0 && dek["obtains"].ToString().Length == 0;
			return Ok(Obj("fbInfo", new Dictionary<string, object>(row), "fbDek", DekList(gid, fb), "rewardRecord", row["rewardRecord"],
				"lastRewardRecord", row["lastRewardRecord"], "isReward", owed ? "0" : "1"));
		}

		// 7223 {fb} -> ComeInGuildBossScene: p enters the awake boss's fight, one of the row's enterNum tries.
		[Cmd("7223")]
		object EnterGuildBoss(Request r)
		{
			Player p = r.Player;
			Dictionary<string, object> me, row;
			object refused = BossRequest(r, out me, out row);
			if (refused != null) return refused;
			string fb = r.Str("fb"), gid = me["gid"].ToString();
			if (row["status"].ToString() == "3") return Ok(Obj("response", "guild_fb_boss_died"));
			if (row["status"].ToString() != "1") return Ok(Obj("response", "guild_fb_boss_invalided"));
			var dek = FbDek(p, gid, fb);
			if (Int(dek["dekCount"]) >= Int(T["guildfb"].Get(fb, "enterNum", "0"))) return Info("guild_fb_count_not_enough");
			dek["dekCount"] = Int(dek["dekCount"]) + 1;
			return Ok(Obj("fbInfo", new Dictionary<string, object>(row), "fbDek", Copies(new List<Dictionary<string, object>> { dek })));
		}

		// 7224 {fb, bossHurt} -> GuildBossSceneSettlement: the hurt (at most the hit points left of the row's target4) comes off the
		// boss for every member; the boss is killed at target4.
		[Cmd("7224")]
		object GuildBossEnd(Request r)
		{
			Player p = r.Player;
			Dictionary<string, object> me, row;
			object refused = BossRequest(r, out me, out row);
			if (me == null) return Ok(Obj("GuildOver", "1"));
			if (refused != null) return refused;
			string fb = r.Str("fb"), gid = me["gid"].ToString();
			var dek = FbDek(p, gid, fb);
			if (row["status"].ToString() == "1" && Int(dek["dekCount"]) > 0)
			{
				int hp = Int(T["guildfb"].Get(fb, "target4", "0"));
				int hurt = Math.Max(0, Math.Min(Int(r.Str("bossHurt")), hp - Int(row["bossTotalHurt"])));
				row["bossTotalHurt"] = Int(row["bossTotalHurt"]) + hurt;
				dek["bossHurt"] = Int(dek["bossHurt"]) + hurt;
				if (Int(row["bossTotalHurt"]) >= hp) row["status"] = 3;
			}
			return Ok(Obj("fb", fb, "fbInfoList", FbList(gid), "dekInfo", DekList(gid, null)));
		}

		// 7250 {fb, index} -> GetGuildBossPassReward: a member who hurt the killed boss opens one chest of its KillRewards (id&count;...),
		// one not opened yet.
		[Cmd("7250")]
		object GuildBossChest(Request r)
		{
			Player p = r.Player;
			Dictionary<string, object> me, row;
			object refused = BossRequest(r, out me, out row);
			if (refused != null) return refused;
			string fb = r.Str("fb"), index = r.Str("index"), gid = me["gid"].ToString();
			var dek = FbDek(p, gid, fb);
			string[] chests = T["guildfb"].Get(fb, "KillRewards").Split(';');
			int i;
			if (!int.TryParse(index, out i) || i < 0 || i >= chests.Length) return Info("param_error");
			if (row["status"].ToString() != "3" || Int(dek["bossHurt"]) == 0) return Info("guild_fb_no_reward");
			if (dek["obtains"].ToString().Length > 0) return Info("reward_received");
			string record = row["rewardRecord"].ToString();
			if (Array.Exists(record.Split(';'), e => e.StartsWith(index + "&"))) return Info("reward_received");
			var changed = new Dictionary<string, object>();
			string[] item = chests[i].Split('&');
			GiveItem(p, item[0], Int(item[1]), changed);
			dek["obtains"] = chests[i];
			row["rewardRecord"] = (record.Length > 0 ? record + ";" : string.Empty) + index + "&" + chests[i];
			return Ok(Obj("rewardRecord", row["rewardRecord"], "reward", changed));
		}

		// uid -> the protoss log (GuildProtossLogKey fields; rtype 1 looted, 2 failed, 3 defended, 5/6 avenged or not, else the uid of
		// the looter, to be avenged from the log); uid -> the raid under way (tuid, type 0 loot / 1 revenge, logId).
		readonly Dictionary<string, List<Dictionary<string, object>>> protossLogs = new Dictionary<string, List<Dictionary<string, object>>>();
		readonly Dictionary<string, string[]> protossFights = new Dictionary<string, string[]>();
		readonly HashSet<string> protossStarted = new HashSet<string>();
		int nextProtossLog = 1;

		// p's protoss record, started on first sight: init_loot_protoss protoss to be looted, init_loot_count raids, init_revenge_count revenges.
		void ProtossRecord(Player p)
		{
			if (!protossStarted.Add(p.Uid)) return;
			p.Set("baseProtoss", 0);
			p.Set("lootProtoss", T.ConstantInt("init_loot_protoss", 0));
			p.Set("protossLootCount", T.ConstantInt("init_loot_count", 0));
			p.Set("lootRevengeCount", T.ConstantInt("init_revenge_count", 0));
			foreach (string k in new[] { "protossLootStamp", "protossBrushStamp", "buyProtossLootCount", "buyLootRevengeCount", "xlRewdPot" }) p.Set(k, 0);
		}

		List<Dictionary<string, object>> ProtossLog(Player p)
		{
			if (!protossLogs.ContainsKey(p.Uid)) protossLogs[p.Uid] = new List<Dictionary<string, object>>();
			return protossLogs[p.Uid];
		}

		void AddProtossLog(Player p, string rtype, string info)
		{
			ProtossLog(p).Insert(0, Obj("id", (nextProtossLog++).ToString(), "uid", p.Uid, "rtype", rtype, "info", info, "logTime", DateTime.Now.ToString("MM-dd HH:mm")));
		}

		// p's log entry logId that tells of a loot by looter.
		Dictionary<string, object> LootLog(Player p, string logId, string looter)
		{
			return ProtossLog(p).Find(l => l["id"].ToString() == logId && l["rtype"].ToString() == looter);
		}

		// A raider as PvpUserMgr keeps it (PvpUserKey fields, keyed by uid) and the cells of its defence team (pvpCorpsBox*).
		Dictionary<string, object> ProtossUser(Player o)
		{
			ProtossRecord(o);
			var m = MemberRow(o.Uid);
			var d = Obj("uid", o.Uid, "nickname", o.Str("nickname"), "head", o.Str("head"), "exp", o.Num("exp"), "pvpSword", o.PvpSword,
				"gname", m == null ? string.Empty : Guild(m["gid"].ToString())["name"], "lootProtoss", o.Num("lootProtoss"), "rank", 0);
			foreach (string k in new[] { "pvpCorpsBox1", "pvpCorpsBox2", "pvpCorpsBox3", "pvpSuperiseCorpsBox1", "pvpSuperiseCorpsBox2" }) d[k] = o.Num(k);
			return d;
		}

		// The raid's sides: p and the players of up to three other guilds, their defending heroes, p's defence places.
		Dictionary<string, object> ProtossMatch(Player p, IEnumerable<Player> enemies)
		{
			var users = new List<object> { ProtossUser(p) };
			var roles = new List<object>();
			var self = new List<object>();
			foreach (Player o in enemies)
			{
				users.Add(ProtossUser(o));
				foreach (var role in o.Roles) if (Int(role["defpos"]) > 0) roles.Add(new Dictionary<string, object>(role));
			}
			foreach (var role in p.Roles) self.Add(Obj("id", role["id"], "defPos", role["defpos"]));
			return Obj("users", users, "roles", roles, "equis", new List<object>(), "selfRoles", self);
		}

		List<Player> ProtossEnemies(Player p, string gid)
		{
			var list = new List<Player>();
			foreach (Player o in store.PlayersOn(p.ServerId))
			{
				var m = MemberRow(o.Uid);
				if (o != p && m != null && m["gid"].ToString() != gid && list.Count < 3) list.Add(o);
			}
			return list;
		}

		Dictionary<string, object> ProtossCounts(Player p)
		{
			var d = new Dictionary<string, object>();
			foreach (string k in new[] { "baseProtoss", "lootProtoss", "protossLootCount", "protossLootStamp", "protossBrushStamp", "lootRevengeCount",
				"buyProtossLootCount", "buyLootRevengeCount", "xlRewdPot" }) d[k] = p.Num(k);
			return d;
		}

		long BrushCd(Player p)
		{
			long left = p.Num("protossBrushStamp") + T.ConstantInt("protoss_brush_cd", 0) * 1000L - Store.Now();
			return left > 0 ? left / 1000 : 0;
		}

		// 7225 -> GetGuildProtossData: p's protoss and counts, and the raiders to loot.
		[Cmd("7225")]
		object ProtossData(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			if (me == null) return Info("not_in_guild");
			ProtossRecord(p);
			var data = ProtossCounts(p);
			data["cdTime"] = BrushCd(p);
			data["matchDatas"] = ProtossMatch(p, ProtossEnemies(p, me["gid"].ToString()));
			return Ok(data);
		}

		// 7234 -> BrushProtossEnemyData: other raiders, once protoss_brush_cd seconds have passed.
		[Cmd("7234")]
		object ProtossBrush(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			if (me == null) return Info("not_in_guild");
			ProtossRecord(p);
			if (BrushCd(p) > 0) return Info("刷新对手的冷却时间未到！");
			p.Set("protossBrushStamp", Store.Now());
			var enemies = ProtossEnemies(p, me["gid"].ToString());
			enemies.Reverse();
			return Ok(Obj("protossBrushStamp", p.Num("protossBrushStamp"), "cdTime", BrushCd(p), "matchDatas", ProtossMatch(p, enemies)));
		}

		// 7227 {tuid, type, logId} -> ComeInProtoss: a raid (type 0) spends one of p's raids, a revenge (1) one of p's revenges on the
		// log entry of tuid's loot.
		[Cmd("7227")]
		object ProtossEnter(Request r)
		{
			Player p = r.Player, o;
			if (MemberRow(p.Uid) == null) return Info("not_in_guild");
			if (!store.PlayersByUid.TryGetValue(r.Str("tuid"), out o) || MemberRow(o.Uid) == null) return Info("user_not_exist");
			ProtossRecord(p);
			bool revenge = r.Str("type") == "1";
			string count = revenge ? "lootRevengeCount" : "protossLootCount";
			if (revenge && LootLog(p, r.Str("logId"), o.Uid) == null) return Info("protoss_log_not_exist");
			if (p.Num(count) <= 0) return Info(revenge ? "复仇剩余次数不足！" : "loot_count_not_enough");
			p.Set(count, p.Num(count) - 1);
			if (!revenge) p.Set("protossLootStamp", Store.Now());
			protossFights[p.Uid] = new[] { o.Uid, revenge ? "1" : "0", r.Str("logId") };
			return Ok(Obj("protossLootCount", p.Num("protossLootCount"), "lootRevengeCount", p.Num("lootRevengeCount")));
		}

		// 7228 {tuid, result} -> ProtossSettlement: a raid gives protoss_fight_base protoss; a won raid or revenge moves 5% of the
		// other's protoss to be looted (the share PageGuildProtoss shows) to p's; both logs tell it.
		[Cmd("7228")]
		object ProtossEnd(Request r)
		{
			Player p = r.Player, o;
			string[] fight;
			if (!protossFights.TryGetValue(p.Uid, out fight) || fight[0] != r.Str("tuid") || !store.PlayersByUid.TryGetValue(fight[0], out o)) return Info("protoss_not_fight");
			protossFights.Remove(p.Uid);
			bool won = r.Str("result") == "1", revenge = fight[1] == "1";
			int gotBase = revenge ? 0 : T.ConstantInt("protoss_fight_base", 0), gotLoot = won ? (int)(o.Num("lootProtoss") * 5 / 100) : 0;
			p.Set("baseProtoss", p.Num("baseProtoss") + gotBase);
			p.Set("lootProtoss", p.Num("lootProtoss") + gotLoot);
			o.Set("lootProtoss", o.Num("lootProtoss") - gotLoot);
			if (revenge) ProtossLog(p).RemoveAll(l => l["id"].ToString() == fight[2]);
			AddProtossLog(p, won ? (revenge ? "5" : "1") : (revenge ? "6" : "2"), string.Format("{0} {1}", o.Str("nickname"), gotLoot));
			AddProtossLog(o, won ? p.Uid : "3", string.Format("{0} {1}", p.Str("nickname"), gotLoot));
			return Ok(Obj("baseProtoss", p.Num("baseProtoss"), "lootProtoss", p.Num("lootProtoss"), "obtainsBaseProtoss", gotBase, "obtainsLootProtoss", gotLoot));
		}

		// 7229 -> ProtossFightLog: p's log and protoss.
		[Cmd("7229")]
		object ProtossLogList(Request r)
		{
			Player p = r.Player;
			ProtossRecord(p);
			return Ok(Obj("list", Copies(ProtossLog(p)), "baseProtoss", p.Num("baseProtoss"), "lootProtoss", p.Num("lootProtoss"), "lootRevengeCount", p.Num("lootRevengeCount")));
		}

		// 7232 {tuid, logId} -> GetLootRevengeData: the looter of a log entry of p's, to be avenged.
		[Cmd("7232")]
		object ProtossRevengeData(Request r)
		{
			Player p = r.Player, o;
			if (LootLog(p, r.Str("logId"), r.Str("tuid")) == null || !store.PlayersByUid.TryGetValue(r.Str("tuid"), out o)) return Info("protoss_log_not_exist");
			var match = ProtossMatch(p, new[] { o });
			return Ok(Obj("users", match["users"], "roles", match["roles"], "equis", match["equis"], "talents", new List<object>()));
		}

		// The guilds' members by their protoss (PersonProtossRankKey fields), most first.
		List<Dictionary<string, object>> ProtossRanked()
		{
			var rows = new List<Dictionary<string, object>>();
			foreach (var m in guildMembers)
			{
				Player o;
				if (Int(m["job"]) == 0 || !store.PlayersByUid.TryGetValue(m["uid"].ToString(), out o)) continue;
				ProtossRecord(o);
				rows.Add(Obj("uid", o.Uid, "rank", 0, "baseProtoss", o.Num("baseProtoss"), "lootProtoss", o.Num("lootProtoss"), "sword", o.Sword,
					"exp", o.Num("exp"), "nickname", o.Str("nickname"), "head", o.Str("head"), "recharge", o.Num("recharge")));
			}
			rows.Sort((a, b) => (Int(b["baseProtoss"]) + Int(b["lootProtoss"])).CompareTo(Int(a["baseProtoss"]) + Int(a["lootProtoss"])));
			for (int i = 0; i < rows.Count; i++) rows[i]["rank"] = i + 1;
			return rows;
		}

		// 7226 -> GetProtossRanking: the members of all guilds by protoss, the guilds by their members' (GuildProtossRankKey fields).
		[Cmd("7226")]
		object ProtossRanking(Request r)
		{
			var grank = new List<object>();
			foreach (var g in guilds)
				grank.Add(Obj("id", g["id"], "rank", 0, "name", g["name"], "icon", g["icon"], "manifesto", g["manifesto"], "contribution", g["contribution"], "protoss", GuildProtoss(g)));
			grank.Sort((a, b) => Int(((Dictionary<string, object>)b)["protoss"]).CompareTo(Int(((Dictionary<string, object>)a)["protoss"])));
			for (int i = 0; i < grank.Count; i++) ((Dictionary<string, object>)grank[i])["rank"] = i + 1;
			return Ok(Obj("prank", new List<object>(ProtossRanked()), "grank", grank));
		}

		// 7230 -> BuyprotossLootCount: one raid more, within the VIP level's buyLootCount, for type_buyPower's protossLootCount diamonds.
		[Cmd("7230")]
		object ProtossBuyLoot(Request r)
		{
			int n;
			ProtossRecord(r.Player);
			Dictionary<string, object> changed = BuyTimes(r, "buyProtossLootCount", "buyLootCount", "protossLootCount", out n);
			if (changed.ContainsKey("infocode")) return changed;
			r.Player.Set("protossLootCount", r.Player.Num("protossLootCount") + n);
			changed["protossLootCount"] = r.Player.Num("protossLootCount");
			return Ok(changed);
		}

		// 7231 -> buyLootRevengeCount: one revenge more, within the VIP level's buyRevengeCount, for type_buyPower's lootRevengeCount diamonds.
		[Cmd("7231")]
		object ProtossBuyRevenge(Request r)
		{
			int n;
			ProtossRecord(r.Player);
			Dictionary<string, object> changed = BuyTimes(r, "buyLootRevengeCount", "buyRevengeCount", "lootRevengeCount", out n);
			if (changed.ContainsKey("infocode")) return changed;
			r.Player.Set("lootRevengeCount", r.Player.Num("lootRevengeCount") + n);
			changed["lootRevengeCount"] = r.Player.Num("lootRevengeCount");
			return Ok(changed);
		}

		// 7235 {protoss} -> ProtossGetReward: the reward of the next type_guildProtossReach row above the last taken (xlRewdPot), once p's
		// protoss reaches its id; p's place in the ranking.
		[Cmd("7235")]
		object ProtossReward(Request r)
		{
			Player p = r.Player;
			ProtossRecord(p);
			string next = null;
			foreach (string id in T["guildProtossReach"].Ids)
				if (Int(id) > p.Num("xlRewdPot") && (next == null || Int(id) < Int(next))) next = id;
			if (next == null || next != r.Str("protoss")) return Info("protoss_reward_taken");
			if (p.Num("baseProtoss") + p.Num("lootProtoss") < Int(next)) return Info("protoss_not_reach");
			var changed = new Dictionary<string, object>();
			foreach (string item in T["guildProtossReach"].Get(next, "type_guildProtossReach").Split(','))
				GiveItem(p, item.Split('&')[0], Int(item.Split('&')[1]), changed);
			p.Set("xlRewdPot", Int(next));
			int rank = ProtossRanked().FindIndex(d => d["uid"].ToString() == p.Uid) + 1;
			return Ok(Obj("xlRewdPot", p.Num("xlRewdPot"), "baseProtoss", p.Num("baseProtoss"), "lootProtoss", p.Num("lootProtoss"), "rank", rank, "rewards", changed));
		}
	}
}
