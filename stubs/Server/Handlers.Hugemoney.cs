// Stand-in for the game server: the guild battle "hugemoney" (7236-7240). At each Wednesday's and Saturday's 17:30 (the server's
// clock, local time) the four guilds of most protoss (their members') meet: till 19:00 their members send teams of three heroes
// (7239), their officers order them (7237) and any player forecasts the places (7238, forecast_gold gold); at 19:00 group B
// (seeds 2 and 4, ftype 4), 19:03 group A (1 and 3, ftype 3), 19:07 the losers (ftype 2), 19:11 the winners (ftype 1) fight: the
// teams of the two guilds in their order, one against one, the higher fight value winning; at 19:15 the places are taken, each
// member of a guild has type_guildRankingReward's row of its place and each forecaster type_guildForecastReward's row of its
// right guesses by mail. The last battle stands till the next one (none when the server started after its 19:00).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The battle of hugemoneyStart: its guilds (Guild_battle_rankKey fields, rank the seed, then the place), teams
		// (Guild_req_battleKey), forecasts (uid -> GuildBattleForecastKey rows), matches fought (Guild_winKey) and their team fights.
		DateTime hugemoneyStart;
		List<Dictionary<string, object>> hugemoneyRank, hugemoneyTeams, hugemoneyEvents;
		Dictionary<string, List<object>> hugemoneyForecasts, hugemoneyFights;
		bool hugemoneySettled;
		int nextHugemoneyTeam = 1;
		static readonly int[] HugemoneyMinutes = { 0, 101, 97, 93, 90 };

		static DateTime LocalNow() { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Store.Now()).ToLocalTime(); }

		// The battle under way or last fought (its 17:30), made on first sight with the guilds of most protoss then; the matches due fought.
		void Hugemoney()
		{
			DateTime now = LocalNow(), start = now.Date.AddMinutes(1050);
			while (start > now || (start.DayOfWeek != DayOfWeek.Wednesday && start.DayOfWeek != DayOfWeek.Saturday)) start = start.AddDays(-1);
			if (start != hugemoneyStart)
			{
				hugemoneyStart = start;
				hugemoneyTeams = new List<Dictionary<string, object>>();
				hugemoneyEvents = new List<Dictionary<string, object>>();
				hugemoneyForecasts = new Dictionary<string, List<object>>();
				hugemoneyFights = new Dictionary<string, List<object>>();
				hugemoneySettled = false;
				var ranked = new List<Dictionary<string, object>>();
				foreach (var g in guilds)
					ranked.Add(Obj("id", g["id"], "gid", g["id"], "gname", g["name"], "gicon", g["icon"], "gprotoss", GuildProtoss(g), "gcontribution", g["contribution"], "rank", 0, "recTime", 0));
				ranked.Sort((a, b) => a["gprotoss"].Equals(b["gprotoss"]) ? Int(a["gid"]) - Int(b["gid"]) : Convert.ToInt64(b["gprotoss"]).CompareTo(Convert.ToInt64(a["gprotoss"])));
				// A battle first seen after its teams were due (the server started later) had no guilds.
				hugemoneyRank = ranked.GetRange(0, now < start.AddMinutes(90) ? Math.Min(4, ranked.Count) : 0);
				for (int i = 0; i < hugemoneyRank.Count; i++) hugemoneyRank[i]["rank"] = i + 1;
			}
			for (int f = 4; f >= 1 && hugemoneyRank.Count > 0; f--)
				if (now >= start.AddMinutes(HugemoneyMinutes[f]) && !hugemoneyFights.ContainsKey(f.ToString())) HugemoneyFight(f);
			if (now >= start.AddMinutes(105) && !hugemoneySettled) HugemoneySettle();
		}

		// A guild's protoss: its members' (the score the four are chosen by).
		long GuildProtoss(Dictionary<string, object> g)
		{
			long protoss = 0;
			foreach (var m in RowsOf(g["id"].ToString()))
			{
				Player o;
				if (Int(m["job"]) == 0 || !store.PlayersByUid.TryGetValue(m["uid"].ToString(), out o)) continue;
				ProtossRecord(o);
				protoss += o.Num("baseProtoss") + o.Num("lootProtoss");
			}
			return protoss;
		}

		bool HugemoneyPreparing() { Hugemoney(); return LocalNow() > hugemoneyStart && LocalNow() < hugemoneyStart.AddMinutes(90); }

		string Seed(int rank) { var g = hugemoneyRank.Find(x => Int(x["rank"]) == rank); return g == null ? string.Empty : g["gid"].ToString(); }

		string Side(string ftype, bool won)
		{
			var e = hugemoneyEvents.Find(x => x["ftype"].ToString() == ftype);
			return e == null ? string.Empty : e[won ? "wgid" : "fgid"].ToString();
		}

		List<Dictionary<string, object>> Teams(string gid)
		{
			var list = hugemoneyTeams.FindAll(t => t["gid"].ToString() == gid && Int(t["idx"]) > 0);
			list.Sort((a, b) => Int(a["idx"]) - Int(b["idx"]));
			return list;
		}

		// Match ftype: the two guilds' teams one against one in their order (a team with none before it wins); more team wins take it,
		// then more fight value, then the first side.
		void HugemoneyFight(int ftype)
		{
			string left = ftype == 4 ? Seed(2) : ftype == 3 ? Seed(1) : Side("3", ftype == 1), right = ftype == 4 ? Seed(4) : ftype == 3 ? Seed(3) : Side("4", ftype == 1);
			List<Dictionary<string, object>> l = Teams(left), rt = Teams(right);
			var fights = new List<object>();
			int leftWins = 0;
			long leftSword = 0, rightSword = 0;
			for (int i = 0; i < Math.Max(l.Count, rt.Count); i++)
			{
				var a = i < l.Count ? l[i] : null;
				var b = i < rt.Count ? rt[i] : null;
				if (a != null) leftSword += Int(a["sword"]);
				if (b != null) rightSword += Int(b["sword"]);
				bool leftWon = b == null || (a != null && Int(a["sword"]) >= Int(b["sword"]));
				var w = leftWon ? a : b;
				var lost = leftWon ? b : a;
				if (leftWon) leftWins++;
				fights.Add(Obj("id", (i + 1).ToString(), "wid", w["id"], "fid", lost == null ? string.Empty : lost["id"], "gwid", w["gid"], "recTime", 0));
			}
			int rightWins = fights.Count - leftWins;
			bool leftTakes = right.Length == 0 || (left.Length > 0 && (leftWins != rightWins ? leftWins > rightWins : leftSword >= rightSword));
			hugemoneyFights[ftype.ToString()] = fights;
			hugemoneyEvents.Add(Obj("id", ftype.ToString(), "wgid", leftTakes ? left : right, "fgid", leftTakes ? right : left, "ftype", ftype.ToString(), "recTime", 0));
		}

		// The places (the final's winner 1, its loser 2, the losers' winner 3, 4) and their rewards by mail.
		void HugemoneySettle()
		{
			hugemoneySettled = true;
			string[] placed = { Side("1", true), Side("1", false), Side("2", true), Side("2", false) };
			for (int i = 0; i < 4; i++)
			{
				var g = hugemoneyRank.Find(x => x["gid"].ToString() == placed[i]);
				if (g == null) continue;
				g["rank"] = i + 1;
				foreach (var m in RowsOf(placed[i]))
				{
					Player o;
					if (Int(m["job"]) > 0 && store.PlayersByUid.TryGetValue(m["uid"].ToString(), out o))
						HugemoneyMail(o, "hugemoney_rank_mail", T["guildRankingReward"].Get((i + 1).ToString(), "type_guildRankingReward"));
				}
			}
			foreach (var kv in hugemoneyForecasts)
			{
				int right = 0;
				foreach (Dictionary<string, object> f in kv.Value) if (Array.IndexOf(placed, f["tgid"].ToString()) + 1 == Int(f["trank"])) right++;
				Player o;
				if (right > 0 && store.PlayersByUid.TryGetValue(kv.Key, out o))
					HugemoneyMail(o, "hugemoney_forecast_mail", T["guildForecastReward"].Get(right == 4 ? "1" : right == 2 ? "2" : "3", "type_guildForecastReward"));
			}
		}

		// A reward "id&count,id&count" by mail (annex "id&count|...").
		void HugemoneyMail(Player p, string title, string reward)
		{
			if (reward.Length > 0) Mails(p).Add(NewMail(p, T.Constant(title, string.Empty), T.Constant(title + "_content", string.Empty), reward.Replace(',', '|'), Store.Now()));
		}

		// p's guild when it is one of the battle's.
		string BattleGuild(Player p)
		{
			var me = MemberRow(p.Uid);
			return me != null && hugemoneyRank.Exists(g => g["gid"].ToString() == me["gid"].ToString()) ? me["gid"].ToString() : null;
		}

		// 7236 {type} -> GetGuildHugemoneyData: the battle's guilds, all guilds by protoss (the score tab), p's forecast, p's guild's teams, the matches fought; type as asked
		// (0 opens the page, 1-3 refresh it).
		[Cmd("7236")]
		object HugemoneyData(Request r)
		{
			Player p = r.Player;
			Hugemoney();
			string gid = BattleGuild(p);
			List<object> forecast;
			if (!hugemoneyForecasts.TryGetValue(p.Uid, out forecast)) forecast = new List<object>();
			var protossRank = new List<object>();
			foreach (var g in guilds)
				protossRank.Add(Obj("id", g["id"], "rank", 0, "name", g["name"], "icon", g["icon"], "manifesto", g["manifesto"], "contribution", g["contribution"], "protoss", GuildProtoss(g)));
			var data = Obj("battleRank", Copies(hugemoneyRank), "protossRank", protossRank, "forecast", forecast, "events", Copies(hugemoneyEvents),
				"battleOrder", Copies(gid == null ? new List<Dictionary<string, object>>() : hugemoneyTeams.FindAll(t => t["gid"].ToString() == gid)));
			if (r.Str("type").Length > 0) data["type"] = r.Str("type");
			return Ok(data);
		}

		// 7239 {rids, sword} -> SendHugemoneyHeroData: a member of a battle's guild sends three of its heroes, once, till 19:00; the team
		// stands next in its guild's order (of ten).
		[Cmd("7239")]
		object HugemoneySendTeam(Request r)
		{
			Player p = r.Player;
			if (!HugemoneyPreparing()) return Info("hugemoney_not_prepare_time");
			string gid = BattleGuild(p);
			if (gid == null) return Info("guild_not_in_battle");
			if (hugemoneyTeams.Exists(t => t["uid"].ToString() == p.Uid)) return Info("hugemoney_team_sent");
			var ids = r.Body.ContainsKey("rids") ? r.Body["rids"] as List<object> : null;
			var roles = new List<Dictionary<string, object>>();
			foreach (object id in ids ?? new List<object>())
			{
				var role = p.Roles.Find(x => x["id"].ToString() == Convert.ToString(id));
				if (role == null || roles.Contains(role)) return Info("param_error");
				roles.Add(role);
			}
			if (roles.Count != 3) return Info("param_error");
			var crops = new List<object>();
			foreach (var role in roles)
			{
				role["hugemoneyPos"] = crops.Count + 1;
				crops.Add(new Dictionary<string, object>(role));
			}
			int sent = hugemoneyTeams.FindAll(t => t["gid"].ToString() == gid).Count;
			var team = Obj("id", (nextHugemoneyTeam++).ToString(), "gid", gid, "idx", sent < 10 ? sent + 1 : 0, "uid", p.Uid, "sword", Int(r.Str("sword")),
				"exp", p.Num("exp"), "head", p.Str("head"), "nickname", p.Str("nickname"), "recharge", p.Num("recharge"), "crops", MiniJSON.Json.Serialize(crops), "recTime", Store.Now());
			hugemoneyTeams.Add(team);
			return Ok(new Dictionary<string, object>(team));
		}

		// 7237 {orders: {team id: place}} -> SendhugemoneyTeamInfor: a leader or vice of a battle's guild orders its teams till 19:00;
		// the teams left out stay home.
		[Cmd("7237")]
		object HugemoneyOrder(Request r)
		{
			Player p = r.Player;
			if (!HugemoneyPreparing()) return Info("hugemoney_not_prepare_time");
			string gid = BattleGuild(p);
			if (gid == null) return Info("guild_not_in_battle");
			if (Int(MemberRow(p.Uid)["job"]) < 2) return Info("guild_no_power");
			var orders = r.Body.ContainsKey("orders") ? r.Body["orders"] as Dictionary<string, object> : null;
			if (orders == null || orders.Count == 0 || orders.Count > 10) return Info("param_error");
			foreach (var t in hugemoneyTeams.FindAll(x => x["gid"].ToString() == gid))
			{
				object place;
				t["idx"] = orders.TryGetValue(t["id"].ToString(), out place) ? Int(place) : 0;
			}
			return Ok(Obj("battleOrder", Copies(hugemoneyTeams.FindAll(t => t["gid"].ToString() == gid))));
		}

		// 7238 {gids: {gid: place}} -> SendForecaseData: p's forecast of the four guilds' places, once a battle, till 19:00, for
		// forecast_gold gold.
		[Cmd("7238")]
		object HugemoneyForecast(Request r)
		{
			Player p = r.Player;
			if (!HugemoneyPreparing()) return Info("hugemoney_not_prepare_time");
			if (hugemoneyForecasts.ContainsKey(p.Uid)) return Info("hugemoney_forecast_sent");
			var gids = r.Body.ContainsKey("gids") ? r.Body["gids"] as Dictionary<string, object> : null;
			var places = new HashSet<string>();
			if (gids == null || gids.Count != hugemoneyRank.Count || gids.Count == 0) return Info("param_error");
			foreach (var g in hugemoneyRank)
			{
				object place;
				if (!gids.TryGetValue(g["gid"].ToString(), out place) || Int(place) < 1 || Int(place) > hugemoneyRank.Count || !places.Add(place.ToString())) return Info("param_error");
			}
			int cost = T.ConstantInt("forecast_gold", 0);
			if (p.Num("gold") < cost) return Info("gold_not_enough");
			p.Set("gold", p.Num("gold") - cost);
			var me = MemberRow(p.Uid);
			var rows = new List<object>();
			foreach (var kv in gids)
				rows.Add(Obj("id", (rows.Count + 1).ToString(), "uid", p.Uid, "ugid", me == null ? string.Empty : me["gid"], "tgid", kv.Key, "trank", kv.Value.ToString(), "recTime", Store.Now()));
			hugemoneyForecasts[p.Uid] = rows;
			return Ok(Obj("gold", p.Num("gold")));
		}

		// 7240 {ftype} -> GetTeamWinOrLoseInfor: a fought match's team fights and the teams in them.
		[Cmd("7240")]
		object HugemoneyMatch(Request r)
		{
			Hugemoney();
			List<object> fights;
			if (!hugemoneyFights.TryGetValue(r.Str("ftype"), out fights)) return Info("hugemoney_not_fight");
			var teams = new Dictionary<string, object>();
			foreach (Dictionary<string, object> f in fights)
				foreach (string side in new[] { "wid", "fid" })
				{
					var t = hugemoneyTeams.Find(x => x["id"].ToString() == f[side].ToString());
					if (t != null) teams[t["id"].ToString()] = new Dictionary<string, object>(t);
				}
			return Ok(Obj("teamWarResults", fights, "teamInfos", teams));
		}
	}
}
