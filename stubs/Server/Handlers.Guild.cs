// Stand-in for the game server: guilds (7200-7215, 7242-7244, 7260-7263) and the auction houses (12001-12004): create, find, apply and accept, members, the log, prayer and its chests, red bags, soul-stone wishes, bids and buys.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// Guilds (GuildKey fields); members of all guilds (GuildMemberKey fields, job 0 = applicant, 1 member, 2 vice, 3 leader);
		// gid -> log (GuildLogKey fields); uid -> the prayer chests claimed ("0000", one char per stage).
		readonly List<Dictionary<string, object>> guilds = new List<Dictionary<string, object>>();
		readonly List<Dictionary<string, object>> guildMembers = new List<Dictionary<string, object>>();
		readonly Dictionary<string, List<object>> guildLogs = new Dictionary<string, List<object>>();
		readonly Dictionary<string, string> prayChests = new Dictionary<string, string>();
		// uid -> when the player last left a guild (left, expelled or dissolved): joining again waits guild_into_interval seconds.
		readonly Dictionary<string, long> guildExits = new Dictionary<string, long>();
		int nextGuild = 1, nextMember = 1;

		Dictionary<string, object> Guild(string gid)
		{
			foreach (var g in guilds) if (g["id"].ToString() == gid) return g;
			return null;
		}

		// The player's row in a guild (not an application).
		Dictionary<string, object> MemberRow(string uid)
		{
			foreach (var m in guildMembers) if (m["uid"].ToString() == uid && Int(m["job"]) > 0) return m;
			return null;
		}

		List<Dictionary<string, object>> RowsOf(string gid)
		{
			return guildMembers.FindAll(m => m["gid"].ToString() == gid);
		}

		int MemberCount(string gid) { return RowsOf(gid).FindAll(m => Int(m["job"]) > 0).Count; }

		// TypeGuildMgr.LevelAndProgress: each type_guild row's demand of contribution takes the guild one level up.
		int GuildLevel(Dictionary<string, object> g)
		{
			int level = 1, left = Int(g["contribution"]);
			while (T["guild"].Rows.ContainsKey((level + 1).ToString()) && left >= Int(T["guild"].Get(level.ToString(), "demand", "0")))
			{
				left -= Int(T["guild"].Get(level.ToString(), "demand", "0"));
				level++;
			}
			return level;
		}

		string GuildRule(Dictionary<string, object> g, string column) { return T["guild"].Get(GuildLevel(g).ToString(), column, "0"); }

		// The guild as the lists show it to p: curMembers counted, limitType "2" where p has applied.
		Dictionary<string, object> GuildView(Dictionary<string, object> g, Player p)
		{
			var d = new Dictionary<string, object>(g);
			d["curMembers"] = MemberCount(g["id"].ToString());
			if (guildMembers.Exists(m => m["gid"].ToString() == g["id"].ToString() && m["uid"].ToString() == p.Uid && Int(m["job"]) == 0)) d["limitType"] = "2";
			return d;
		}

		List<object> MemberList(string gid)
		{
			var list = new List<object>();
			foreach (var m in RowsOf(gid)) list.Add(new Dictionary<string, object>(m));
			return list;
		}

		string Chests(Player p) { string c; return prayChests.TryGetValue(p.Uid, out c) ? c : "0000"; }

		void GuildLog(string gid, string title, string info)
		{
			if (!guildLogs.ContainsKey(gid)) guildLogs[gid] = new List<object>();
			guildLogs[gid].Insert(0, Obj("id", (guildLogs[gid].Count + 1).ToString(), "title", title, "info", info, "logTime", DateTime.Now.ToString("MM-dd HH:mm")));
		}

		Dictionary<string, object> NewMemberRow(Player p, string gid, int job)
		{
			var m = Obj("id", (nextMember++).ToString(), "uid", p.Uid, "gid", gid, "job", job, "contribution", 0, "stateTime", Store.Now(),
				"nickname", p.Str("nickname"), "head", p.Str("head"), "logintime", p.Num("logintime"), "exp", p.Num("exp"), "recharge", p.Num("recharge"),
				"guildCoin", p.Num("guildCoin"), "blessCount", 0, "dailyMaterial", 0, "protossLootCount", 0, "protossLootStamp", 0, "protossSafeStamp", 0, "title", p.Str("titleId").Length > 0 ? p.Str("titleId") : "0");
			guildMembers.Add(m);
			return m;
		}

		// The guild, its members and p's prayer chests, as CreateGuild / GetGuildInfor / JoinGuild read them.
		Dictionary<string, object> GuildData(Dictionary<string, object> g, Player p)
		{
			return Obj("guildInfo", GuildView(g, p), "memberList", MemberList(g["id"].ToString()), "rewardProgress", Chests(p));
		}

		// Joins p to g: p's applications elsewhere are dropped.
		void Enter(Player p, Dictionary<string, object> g, int job)
		{
			guildMembers.RemoveAll(m => m["uid"].ToString() == p.Uid);
			NewMemberRow(p, g["id"].ToString(), job);
			p.Set("guildName", g["name"]);
			GuildLog(g["id"].ToString(), "加入战队", p.Str("nickname"));
		}

		// The level type_module asks for the guild pages.
		string GuildOpenLevel()
		{
			foreach (var row in T["module"].Rows.Values) if (row["pageName"] == "PageCreateGuild") return row["levelLimit"];
			return "1";
		}

		// 7202 -> HttpCallBack.GetGuildInfor: the guild with its members, or (no guild) the first page of guilds to join.
		[Cmd("7202")]
		object GuildInfo(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			if (m != null) return Ok(GuildData(Guild(m["gid"].ToString()), r.Player));
			var data = Obj("guildPage", "1", "guildList", GuildPage(r.Player, 1));
			if (guildExits.ContainsKey(r.Player.Uid)) data["exitTime"] = guildExits[r.Player.Uid];
			return Ok(data);
		}

		List<object> GuildPage(Player p, int page)
		{
			const int size = 10;
			var list = new List<object>();
			for (int i = (page - 1) * size; i >= 0 && i < guilds.Count && i < page * size; i++) list.Add(GuildView(guilds[i], p));
			return list;
		}

		// 7208 {guildPage} -> RefreshGuildList: the next page of guilds, back to the first after the last.
		[Cmd("7208")]
		object GuildList(Request r)
		{
			int page = Int(r.Str("guildPage")) + 1;
			if (GuildPage(r.Player, page).Count == 0) page = 1;
			return Ok(Obj("guildList", GuildPage(r.Player, page), "guildPage", page.ToString()));
		}

		// 7204 {param} -> FindGuildList: guilds whose name holds the text, or of that id.
		[Cmd("7204")]
		object FindGuild(Request r)
		{
			string q = r.Str("param");
			var list = new List<object>();
			foreach (var g in guilds) if (q.Length > 0 && (g["name"].ToString().Contains(q) || g["id"].ToString() == q)) list.Add(GuildView(g, r.Player));
			return Ok(list);
		}

		// 7201 {name, icon, manifesto} -> CreateGuild: costs type_constant create_guild_cost diamonds; the creator leads it.
		[Cmd("7201")]
		object CreateGuild(Request r)
		{
			Player p = r.Player;
			string name = r.Str("name").Trim();
			int cost = T.ConstantInt("create_guild_cost", 0);
			if (MemberRow(p.Uid) != null) return Info("already_in_guild");
			if (name.Length == 0) return Info("guild_name_empty");
			if (guilds.Exists(g => g["name"].ToString() == name)) return Info("guild_name_exist");
			if (p.Num("diam") < cost) return Info("diam_not_enough");
			p.Set("diam", p.Num("diam") - cost);
			var guild = Obj("id", (nextGuild++).ToString(), "name", name, "icon", r.Str("icon"), "manifesto", r.Str("manifesto"), "curMembers", 1,
				"contribution", 0, "material", 0, "limitType", "1", "requireLv", GuildOpenLevel(), "createTime", Store.Now(), "protoss", 0, "blessProgress", 0);
			guilds.Add(guild);
			Enter(p, guild, 3);
			var data = GuildData(guild, p);
			data["diam"] = p.Num("diam");
			return Ok(data);
		}

		// 7203 {gid} -> JoinGuild: an open guild (limitType 0) takes p at once, else p's application waits for a leader.
		[Cmd("7203")]
		object JoinGuild(Request r)
		{
			Player p = r.Player;
			var g = Guild(r.Str("gid"));
			if (g == null) return Info("guild_not_exist");
			if (MemberRow(p.Uid) != null) return Info("already_in_guild");
			if (guildExits.ContainsKey(p.Uid) && Store.Now() < guildExits[p.Uid] + T.ConstantInt("guild_into_interval", 0) * 1000L) return Info("guild_join_cd");
			if (LevelOf(p.Num("exp"), "userExp") < Int(g["requireLv"])) return Info("level_not_enough");
			if (MemberCount(g["id"].ToString()) >= Int(GuildRule(g, "maxmember"))) return Info("guild_member_full");
			if (g["limitType"].ToString() == "0")
			{
				Enter(p, g, 1);
				return Ok(GuildData(g, p));
			}
			var row = guildMembers.Find(m => m["gid"].ToString() == g["id"].ToString() && m["uid"].ToString() == p.Uid) ?? NewMemberRow(p, g["id"].ToString(), 0);
			return Ok(Obj("memberInfo", new Dictionary<string, object>(row)));
		}

		// 7206 -> GetMemberList: the members and applicants of p's guild.
		[Cmd("7206")]
		object GuildMemberList(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			return m == null ? Info("not_in_guild") : Ok(MemberList(m["gid"].ToString()));
		}

		// 7207 {target, action} -> AgreeGuildMember: a leader or vice accepts (1) or refuses (2) an applicant.
		[Cmd("7207")]
		object AgreeMember(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			if (me == null) return Info("not_in_guild");
			if (Int(me["job"]) < 2) return Info("guild_no_power");
			var g = Guild(me["gid"].ToString());
			var row = guildMembers.Find(m => m["gid"].ToString() == g["id"].ToString() && m["uid"].ToString() == r.Str("target") && Int(m["job"]) == 0);
			Player target;
			if (row == null || !store.PlayersByUid.TryGetValue(r.Str("target"), out target)) return Info("guild_apply_not_exist");
			if (r.Str("action") != "1")
			{
				guildMembers.Remove(row);
				return Ok(Obj("refuse", target.Uid));
			}
			if (MemberRow(target.Uid) != null)
			{
				guildMembers.Remove(row);
				return Info("already_in_guild");
			}
			if (MemberCount(g["id"].ToString()) >= Int(GuildRule(g, "maxmember"))) return Info("guild_member_full");
			Enter(target, g, 1);
			return Ok(Obj("agree", Obj("uid", target.Uid, "job", 1)));
		}

		// p leaves the guild (its applications elsewhere stay).
		void Leave(Player p, Dictionary<string, object> row)
		{
			guildMembers.Remove(row);
			p.Set("guildName", string.Empty);
			guildExits[p.Uid] = Store.Now();
			GuildLog(row["gid"].ToString(), "离开战队", p.Str("nickname"));
		}

		// 7205 {manifesto | icon, type 1} or {name, icon, limitType, requireLv, type 2} -> CorrectGuildInformation: a leader or vice
		// edits the guild; a new name costs type_constant modify_guildName_cost diamonds.
		[Cmd("7205")]
		object EditGuild(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			if (me == null) return Info("not_in_guild");
			if (Int(me["job"]) < 2) return Info("guild_no_power");
			var g = Guild(me["gid"].ToString());
			string name = r.Str("name").Trim();
			int cost = T.ConstantInt("modify_guildName_cost", 0);
			bool rename = name.Length > 0 && name != g["name"].ToString();
			if (rename && guilds.Exists(x => x["name"].ToString() == name)) return Info("guild_name_exist");
			if (rename && p.Num("diam") < cost) return Info("diam_not_enough");
			if (rename)
			{
				p.Set("diam", p.Num("diam") - cost);
				g["name"] = name;
				foreach (var m in RowsOf(g["id"].ToString())) if (Int(m["job"]) > 0) store.PlayersByUid[m["uid"].ToString()].Set("guildName", name);
			}
			foreach (string k in new[] { "manifesto", "icon", "limitType", "requireLv" }) if (r.Body.ContainsKey(k)) g[k] = r.Str(k);
			var data = Obj("guildInfo", GuildView(g, p), "type", r.Str("type"));
			if (rename) data["diam"] = p.Num("diam");
			return Ok(data);
		}

		// 7210 -> DissolutionGuild: the leader ends the guild; its members and applications go.
		[Cmd("7210")]
		object DissolveGuild(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			if (me == null) return Info("not_in_guild");
			if (Int(me["job"]) != 3) return Info("guild_no_power");
			string gid = me["gid"].ToString();
			foreach (var m in RowsOf(gid))
			{
				if (Int(m["job"]) > 0) Leave(store.PlayersByUid[m["uid"].ToString()], m);
				else guildMembers.Remove(m);
			}
			guilds.Remove(Guild(gid));
			return Ok(new Dictionary<string, object>());
		}

		// 7211 -> ExitGuild: a member who does not lead it leaves.
		[Cmd("7211")]
		object ExitGuild(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			if (me == null) return Info("not_in_guild");
			if (Int(me["job"]) == 3) return Info("guild_leader_cannot_exit");
			Leave(r.Player, me);
			return Ok(new Dictionary<string, object>());
		}

		// 7212 {target, action} -> ExChangeGuildPost: the leader makes a member vice (1) or a vice member again (2).
		[Cmd("7212")]
		object ChangePost(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			var target = MemberRow(r.Str("target"));
			if (me == null) return Info("not_in_guild");
			if (Int(me["job"]) != 3) return Info("guild_no_power");
			if (target == null || target["gid"].ToString() != me["gid"].ToString() || Int(target["job"]) != (r.Str("action") == "1" ? 1 : 2)) return Info("param_error");
			target["job"] = r.Str("action") == "1" ? 2 : 1;
			return Ok(new List<object> { Obj("uid", target["uid"], "job", target["job"]) });
		}

		// 7213 {target} -> ExpulsionGuild: a leader or vice sends away a member of a lower post.
		[Cmd("7213")]
		object ExpelMember(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			var target = MemberRow(r.Str("target"));
			if (me == null) return Info("not_in_guild");
			if (target == null || target["gid"].ToString() != me["gid"].ToString()) return Info("param_error");
			if (Int(me["job"]) < 2 || Int(target["job"]) >= Int(me["job"])) return Info("guild_no_power");
			Leave(store.PlayersByUid[target["uid"].ToString()], target);
			return Ok(Obj("target", target["uid"]));
		}

		// 7214 -> GuilLogList
		[Cmd("7214")]
		object GuildLogList(Request r)
		{
			var m = MemberRow(r.Player.Uid);
			List<object> log;
			if (m == null) return Info("not_in_guild");
			return Ok(guildLogs.TryGetValue(m["gid"].ToString(), out log) ? new List<object>(log) : new List<object>());
		}

		int VipLevel(Player p)
		{
			int level = 0;
			foreach (string id in T["vip"].Ids) if (Int(T["vip"].Get(id, "rmb", "0")) <= p.Num("recharge")) level = Math.Max(level, Int(id));
			return level;
		}

		// 7215 {type} -> GuildPray: a type_guildqf row: its sale (id&num) is paid, output1 (15&n) adds n to the guild's contribution and
		// material and the member's, output2 (16&n) n guild coins, progress to the guild's blessProgress; type_guild pray plus the VIP
		// row's guildBlessCount prayers a day.
		[Cmd("7215")]
		object Pray(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			string type = r.Str("type");
			if (me == null) return Info("not_in_guild");
			if (!T["guildqf"].Rows.ContainsKey(type)) return Info("param_error");
			var g = Guild(me["gid"].ToString());
			if (Int(me["blessCount"]) >= Int(GuildRule(g, "pray")) + Int(T["vip"].Get(VipLevel(p).ToString(), "guildBlessCount", "0"))) return Info("guild_pray_count_limit");
			string[] sale = T["guildqf"].Get(type, "sale", "1&0").Split('&');
			string field = T["resources"].Get(sale[0], "userField");
			if (p.Num(field) < Int(sale[1])) return Info(field + "_not_enough");
			p.Set(field, p.Num(field) - Int(sale[1]));
			int contribution = Int(T["guildqf"].Get(type, "output1", "15&0").Split('&')[1]);
			int coins = Int(T["guildqf"].Get(type, "output2", "16&0").Split('&')[1]);
			foreach (string k in new[] { "contribution", "material" }) g[k] = Int(g[k]) + contribution;
			foreach (string k in new[] { "contribution", "dailyMaterial" }) me[k] = Int(me[k]) + contribution;
			g["blessProgress"] = Int(g["blessProgress"]) + Int(T["guildqf"].Get(type, "progress", "0"));
			me["blessCount"] = Int(me["blessCount"]) + 1;
			p.Set("guildCoin", p.Num("guildCoin") + coins);
			me["guildCoin"] = p.Num("guildCoin");
			GuildLog(g["id"].ToString(), "战队祈福", p.Str("nickname"));
			var data = Obj(field, p.Num(field), "guildCoin", p.Num("guildCoin"), "contribution", contribution, "progress", g["blessProgress"],
				"blessCount", me["blessCount"], "type", type, "rewardProgress", Chests(p));
			return Ok(data);
		}

		// 7200 {stage} -> GetPrayProgressRewards: once the guild's blessProgress reaches stageN of the type_guildqfjd row of its level,
		// each member takes rewardN (id&num,...) once.
		[Cmd("7200")]
		object PrayChest(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			int stage = Int(r.Str("stage"));
			if (me == null) return Info("not_in_guild");
			var g = Guild(me["gid"].ToString());
			string level = GuildLevel(g).ToString();
			string need = T["guildqfjd"].Get(level, "stage" + stage);
			if (stage < 1 || stage > 4 || need.Length == 0) return Info("param_error");
			if (Int(g["blessProgress"]) < Int(need)) return Info("guild_pray_progress_not_enough");
			char[] chests = Chests(p).ToCharArray();
			if (chests[stage - 1] == '1') return Info("reward_received");
			var reward = new Dictionary<string, object>();
			foreach (string pair in T["guildqfjd"].Get(level, "reward" + stage).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				GiveItem(p, pair.Split('&')[0], Int(pair.Split('&')[1]), reward);
			chests[stage - 1] = '1';
			prayChests[p.Uid] = new string(chests);
			return Ok(Obj("reward", reward, "rewardProgress", prayChests[p.Uid]));
		}

		// Red bags (7242-7244) and soul-stone wishes (7260-7263) of a guild.
		// Sent red bags: id (sender uid _ taskId), gid, uid, taskId, createTime, records (who took how much), totalTime once emptied.
		readonly List<Dictionary<string, object>> redBags = new List<Dictionary<string, object>>();
		// Wishes (uid, ssId, progress, prayTime, donors) and each player's wish record (WishRecordInfor: time, ssId, tName, type 1 given / 2 got).
		readonly List<Dictionary<string, object>> wishes = new List<Dictionary<string, object>>();
		readonly Dictionary<string, List<object>> wishRecords = new Dictionary<string, List<object>>();
		readonly Random redBagRandom = new Random();

		static string[] Reward(string text) { return (text.Length > 0 ? text : "1&0").Split('&'); }

		// A bag as viewer p sees it (PageGuildRedBag.SetDatas): state 0 not sent (own), 1 can be taken, 2 taken by p, 3 all taken.
		Dictionary<string, object> RedBagView(Dictionary<string, object> bag, Player p)
		{
			var records = (List<object>)bag["records"];
			int total = 0, mine = 0;
			foreach (Dictionary<string, object> r in records)
			{
				total += Int(r["receiveAmount"]);
				if (r["uid"].ToString() == p.Uid) mine = Int(r["receiveAmount"]);
			}
			bool empty = records.Count >= Int(T["guildRedBag"].Get(bag["taskId"].ToString(), "redBagNum", "1"));
			Player sender = store.PlayersByUid[bag["uid"].ToString()];
			return Obj("id", bag["id"], "state", mine > 0 ? 2 : empty ? 3 : 1, "taskId", bag["taskId"], "createTime", bag["createTime"], "sendName", sender.Str("nickname"),
				"sendIcon", sender.Str("head"), "sendLv", LevelOf(sender.Num("exp"), "userExp"), "hasReceiveAmount", total.ToString(), "hasReceiveNum", records.Count,
				"ownReceiveAmount", mine.ToString(), "receiveRecords", new List<object>(records), "totalTime", bag["totalTime"]);
		}

		// 7242 {gid} -> GetGuildRedBagData: p's bags, one per type_guildRedBag task (sendable once the member's count named by tasktype
		// reaches param), the bags the other members sent, and what p sent and took in diamonds and gold.
		[Cmd("7242")]
		object RedBagList(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			if (me == null) return Info("not_in_guild");
			var mine = new List<object>();
			var guild = new List<object>();
			long sendDiam = 0, sendGold = 0, obtainDiam = 0, obtainGold = 0;
			foreach (string task in T["guildRedBag"].Ids)
			{
				var bag = redBags.Find(b => b["id"].ToString() == p.Uid + "_" + task);
				if (bag != null) mine.Add(RedBagView(bag, p));
				else mine.Add(Obj("id", p.Uid + "_" + task, "state", 0, "taskId", task, "taskNum", Int(me[T["guildRedBag"].Get(task, "tasktype")]),
					"createTime", 0, "sendIcon", p.Str("head"), "sendLv", LevelOf(p.Num("exp"), "userExp")));
			}
			foreach (var bag in redBags)
			{
				string[] reward = Reward(T["guildRedBag"].Get(bag["taskId"].ToString(), "taskReward"));
				var view = RedBagView(bag, p);
				if (bag["uid"].ToString() == p.Uid)
				{
					if (reward[0] == "2") sendDiam += Int(reward[1]); else sendGold += Int(reward[1]);
				}
				else if (bag["gid"].ToString() == me["gid"].ToString()) guild.Add(view);
				if (reward[0] == "2") obtainDiam += Int(view["ownReceiveAmount"]); else obtainGold += Int(view["ownReceiveAmount"]);
			}
			return Ok(Obj("myRedBags", mine, "guildRedBags", guild, "sendDiam", sendDiam, "sendGold", sendGold, "obtainDiam", obtainDiam, "obtainGold", obtainGold));
		}

		// 7244 {gid, id} -> SendGuildRedBag: p hands a finished task's bag (taskReward, in redBagNum parts) to the guild.
		[Cmd("7244")]
		object SendRedBag(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			string id = r.Str("id"), task = id.Substring(id.IndexOf('_') + 1);
			if (me == null) return Info("not_in_guild");
			if (!id.StartsWith(p.Uid + "_") || !T["guildRedBag"].Rows.ContainsKey(task)) return Info("param_error");
			if (redBags.Exists(b => b["id"].ToString() == id)) return Info("red_bag_sent");
			if (Int(me[T["guildRedBag"].Get(task, "tasktype")]) < Int(T["guildRedBag"].Get(task, "param", "0"))) return Info("red_bag_task_not_done");
			redBags.Add(Obj("id", id, "gid", me["gid"], "uid", p.Uid, "taskId", task, "createTime", Store.Now(), "records", new List<object>(), "totalTime", ""));
			GuildLog(me["gid"].ToString(), "发出红包", p.Str("nickname"));
			return Ok(Obj("id", id));
		}

		// 7243 {gid, id} -> GetGuildRedBagReward: another member of the guild takes a random part of what is left (the last part all of it);
		// data = the new total of that resource.
		[Cmd("7243")]
		object TakeRedBag(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			var bag = redBags.Find(b => b["id"].ToString() == r.Str("id"));
			if (me == null) return Info("not_in_guild");
			if (bag == null || bag["gid"].ToString() != me["gid"].ToString() || bag["uid"].ToString() == p.Uid) return Info("param_error");
			var view = RedBagView(bag, p);
			if (Int(view["state"]) == 2) return Info("red_bag_received");
			if (Int(view["state"]) == 3) return Info("red_bag_empty");
			string[] reward = Reward(T["guildRedBag"].Get(bag["taskId"].ToString(), "taskReward"));
			int left = Int(reward[1]) - Int(view["hasReceiveAmount"]);
			int parts = Int(T["guildRedBag"].Get(bag["taskId"].ToString(), "redBagNum", "1")) - Int(view["hasReceiveNum"]);
			int amount = RedBagPart(left, parts);
			var records = (List<object>)bag["records"];
			records.Add(Obj("uid", p.Uid, "receiveName", p.Str("nickname"), "receiveIcon", p.Str("head"), "receiveLv", LevelOf(p.Num("exp"), "userExp"),
				"receiveAmount", amount, "receiveTime", DateTime.Now.ToString("HH:mm")));
			if (parts <= 1) bag["totalTime"] = DateTime.Now.ToString("HH:mm");
			var data = new Dictionary<string, object>();
			GiveItem(p, reward[0], amount, data);
			return Ok(data);
		}

		List<object> WishRecords(string uid)
		{
			if (!wishRecords.ContainsKey(uid)) wishRecords[uid] = new List<object>();
			return wishRecords[uid];
		}

		// The guild's wishes as PageGuildWish reads them (hasDonate where p gave to it) and whether p may still wish.
		Dictionary<string, object> WishData(Player p, Dictionary<string, object> me)
		{
			var list = new List<object>();
			foreach (var w in wishes)
			{
				var row = MemberRow(w["uid"].ToString());
				if (row == null || row["gid"].ToString() != me["gid"].ToString()) continue;
				Player who = store.PlayersByUid[w["uid"].ToString()];
				var d = Obj("uid", who.Uid, "nickname", who.Str("nickname"), "head", who.Str("head"), "job", row["job"], "recharge", who.Num("recharge"),
					"ssId", w["ssId"], "progress", w["progress"], "prayTime", w["prayTime"]);
				if (((List<string>)w["donors"]).Contains(p.Uid)) d["hasDonate"] = "1";
				list.Add(d);
			}
			return Obj("canPray", wishes.Exists(w => w["uid"].ToString() == p.Uid) ? "0" : "1", "prayInfo", list);
		}

		// 7260 -> GetGuildWishData
		[Cmd("7260")]
		object WishList(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			return me == null ? Info("not_in_guild") : Ok(WishData(r.Player, me));
		}

		// 7261 {ssid} -> StartOnGuildWishData: p wishes for a hero's soul stone (a type_item row), once.
		[Cmd("7261")]
		object MakeWish(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			string ss = r.Str("ssid");
			if (me == null) return Info("not_in_guild");
			if (!ss.StartsWith("122") || !T["item"].Rows.ContainsKey(ss)) return Info("param_error");
			if (wishes.Exists(w => w["uid"].ToString() == r.Player.Uid)) return Info("guild_wish_done");
			wishes.Add(Obj("uid", r.Player.Uid, "ssId", ss, "progress", 0, "prayTime", Store.Now(), "donors", new List<string>()));
			return Ok(WishData(r.Player, me));
		}

		// 7262 {tuid} -> GuildWishDonateMagicStone: one of p's stones goes to a guild mate's wish, up to soul_pray_max_progress; p gets
		// soul_pray_donate_reward (id&num).
		[Cmd("7262")]
		object DonateStone(Request r)
		{
			Player p = r.Player;
			var me = MemberRow(p.Uid);
			var w = wishes.Find(x => x["uid"].ToString() == r.Str("tuid"));
			if (me == null) return Info("not_in_guild");
			var row = w == null ? null : MemberRow(w["uid"].ToString());
			if (row == null || row["gid"].ToString() != me["gid"].ToString() || w["uid"].ToString() == p.Uid) return Info("param_error");
			string ss = w["ssId"].ToString();
			if (((List<string>)w["donors"]).Contains(p.Uid)) return Info("guild_wish_donated");
			if (Int(w["progress"]) >= T.ConstantInt("soul_pray_max_progress", 10)) return Info("guild_wish_full");
			if (ItemCount(p, ss) < 1) return Info("props_not_enough");
			Player to = store.PlayersByUid[w["uid"].ToString()];
			p.Items[ss] = ItemCount(p, ss) - 1;
			to.Items[ss] = ItemCount(to, ss) + 1;
			w["progress"] = Int(w["progress"]) + 1;
			((List<string>)w["donors"]).Add(p.Uid);
			long now = Store.Now();
			WishRecords(p.Uid).Add(Obj("time", now, "ssId", ss, "tName", to.Str("nickname"), "type", "1"));
			WishRecords(to.Uid).Add(Obj("time", now, "ssId", ss, "tName", p.Str("nickname"), "type", "2"));
			var rewards = new Dictionary<string, object>();
			string[] reward = Reward(T.Constant("soul_pray_donate_reward", string.Empty));
			GiveItem(p, reward[0], Int(reward[1]), rewards);
			return Ok(Obj("mItem", MiniJSON.Json.Serialize(p.Items), "tPrayInfo", Obj("uid", to.Uid, "progress", w["progress"], "ssId", ss), "rewards", rewards));
		}

		// 7263 -> ShowGuildWishRecord: what p gave and got.
		[Cmd("7263")]
		object WishRecordList(Request r)
		{
			return Ok(new List<object>(WishRecords(r.Player.Uid)));
		}

		// The auction houses (12001-12004): each guild's (status 1) and the world's (status 2), with the goods of auction.txt.
		// Goods on sale (AuctionItemKey fields) and the sales (AuctionRecordKey fields, with status, gid and the buyer's uid).
		readonly List<Dictionary<string, object>> goods = new List<Dictionary<string, object>>();
		readonly List<Dictionary<string, object>> auctionLogs = new List<Dictionary<string, object>>();
		readonly HashSet<string> stockedHouses = new HashSet<string>();
		int nextGoods = 1;

		// The rows of auction.txt of that status put up in a house the first time it is opened ("0" is the world's).
		void Stock(string gid, string status)
		{
			if (!stockedHouses.Add(gid)) return;
			foreach (string id in T["auction.txt"].Ids)
				if (T["auction.txt"].Get(id, "status") == status)
					goods.Add(Obj("id", (nextGoods++).ToString(), "gid", gid, "fixedPrice", Int(T["auction.txt"].Get(id, "fixedPrice")), "item", T["auction.txt"].Get(id, "item"),
						"callUid", "0", "endtime", Store.Now() + Int(T["auction.txt"].Get(id, "hours", "24")) * 3600000L, "salePrice", Int(T["auction.txt"].Get(id, "salePrice")), "status", status));
		}

		// Goods past their end: the highest bid buys them; a guild's unbid goods go on to the world's house, the world's are taken down.
		void SettleAuctions()
		{
			foreach (var g in goods.ToArray())
			{
				if (Convert.ToInt64(g["endtime"]) > Store.Now()) continue;
				if (g["callUid"].ToString() != "0") Sell(g, store.PlayersByUid[g["callUid"].ToString()], Int(g["salePrice"]), "2");
				else if (g["status"].ToString() == "1")
				{
					g["status"] = "2";
					g["gid"] = "0";
					g["endtime"] = Store.Now() + 24 * 3600000L;
				}
				else goods.Remove(g);
			}
		}

		// The goods go to the buyer by mail and the sale into the log (type 1 fixed price, 2 highest bid).
		void Sell(Dictionary<string, object> g, Player buyer, int cost, string type)
		{
			goods.Remove(g);
			string item = g["item"].ToString(), id = item.Split('&')[0];
			string name = T["item"].Get(id, "name", T["resources"].Get(id, "name"));
			Mails(buyer).Add(NewMail(buyer, T.Constant("auction_mail_title", string.Empty), T.Constant("auction_mail_content", string.Empty), item, Store.Now()));
			auctionLogs.Add(Obj("time", Store.Now(), "cost", cost, "type", type, "nickname", buyer.Str("nickname"), "itemname", name,
				"status", g["status"], "gid", g["gid"], "uid", buyer.Uid));
		}

		// 12001 / 12002 {page} -> Get{Guild,World}AuctionProductData: 30 goods a page; "page" answers 0-based, as the page adds one.
		[Cmd("12001")]
		[Cmd("12002")]
		object AuctionGoods(Request r)
		{
			var me = MemberRow(r.Player.Uid);
			string status = r.Cmd == "12001" ? "1" : "2", gid = status == "2" ? "0" : me == null ? null : me["gid"].ToString();
			if (gid != null) Stock(gid, status);
			SettleAuctions();
			var list = goods.FindAll(g => g["status"].ToString() == status && g["gid"].ToString() == gid);
			int page = Math.Max(1, Int(r.Str("page")));
			var shown = new List<object>();
			foreach (var g in list.GetRange(Math.Min(list.Count, (page - 1) * 30), Math.Max(0, Math.Min(30, list.Count - (page - 1) * 30)))) shown.Add(new Dictionary<string, object>(g));
			return Ok(Obj("goods", shown, "page", page - 1, "totalSize", list.Count));
		}

		// 12003 {itemid, type, price} -> AuctionBuyProduct: the fixed price buys at once; a lower price is a bid of at least the next
		// price the page shows (the sale price, or 15% over the last bid), the last bidder getting his diamonds back.
		[Cmd("12003")]
		object AuctionBuy(Request r)
		{
			Player p = r.Player;
			SettleAuctions();
			var g = goods.Find(x => x["id"].ToString() == r.Str("itemid"));
			if (g == null) return Ok(Obj("isRefresh", 1, "isDown", 1, "diam", p.Num("diam")));
			var me = MemberRow(p.Uid);
			if (g["status"].ToString() == "1" && (me == null || me["gid"].ToString() != g["gid"].ToString())) return Info("not_in_guild");
			int price = Int(r.Str("price")), fixedPrice = Int(g["fixedPrice"]), sale = Int(g["salePrice"]);
			bool bid = g["callUid"].ToString() != "0";
			int least = bid ? Math.Min(fixedPrice, (int)(sale * 1.15)) : sale;
			if (price < least) return Ok(Obj("isRefresh", 1, "isDown", 0, "goods", new Dictionary<string, object>(g), "diam", p.Num("diam")));
			price = Math.Min(price, fixedPrice);
			if (p.Num("diam") < price) return Info("diam_not_enough");
			p.Set("diam", p.Num("diam") - price);
			if (bid)
			{
				Player last = store.PlayersByUid[g["callUid"].ToString()];
				last.Set("diam", last.Num("diam") + sale);
			}
			if (price >= fixedPrice)
			{
				Sell(g, p, price, "1");
				return Ok(Obj("isRefresh", 0, "isDown", 1, "goods", new Dictionary<string, object>(g), "diam", p.Num("diam")));
			}
			g["salePrice"] = price;
			g["callUid"] = p.Uid;
			return Ok(Obj("isRefresh", 0, "isDown", 0, "goods", new Dictionary<string, object>(g), "diam", p.Num("diam")));
		}

		// 12004 {type} -> GetAuctionRecord: the sales of the player's guild house (1), of the world's (2), or the player's own (3).
		[Cmd("12004")]
		object AuctionRecord(Request r)
		{
			SettleAuctions();
			var me = MemberRow(r.Player.Uid);
			string type = r.Str("type");
			var logs = new List<object>();
			foreach (var l in auctionLogs)
				if (type == "3" ? l["uid"].ToString() == r.Player.Uid : type == "2" ? l["status"].ToString() == "2" : me != null && l["status"].ToString() == "1" && l["gid"].ToString() == me["gid"].ToString())
					logs.Add(new Dictionary<string, object>(l));
			return Ok(Obj("logs", logs));
		}
	}
}
