// Stand-in for the game server: rankings of the players of a server (1014 level, 1015 and 1017 fight value) and of the
// guilds (7241); achievements (type_task) and titles (type_title) reached by what the player ever did; bounty tasks
// (type_bountyTask, 4002-4006); invite codes (12201-12203, type_friendprize).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The players of p's server, best first by key (ties: the earlier player first), as LeaderboardKey rows with their place.
		List<object> Ranking(Player p, Func<Player, long> key)
		{
			var players = new List<Player>(store.PlayersOn(p.ServerId));
			players.Sort((a, b) => a == b ? 0 : key(a) != key(b) ? key(b).CompareTo(key(a)) : a.RegTime != b.RegTime ? a.RegTime.CompareTo(b.RegTime) : string.CompareOrdinal(a.Uid, b.Uid));
			var list = new List<object>();
			for (int i = 0; i < players.Count; i++)
			{
				Player o = players[i];
				list.Add(Obj("rank", i + 1, "uid", o.Uid, "name", o.Str("nickname"), "nickname", o.Str("nickname"), "head", o.Str("head"),
					"lv", Level(o), "sword", o.Sword));
			}
			return list;
		}

		// 1014 -> GetLevelRankingData; 1015 -> GerPowerRankingData; 1017 -> GetMaxPowerData (the lobby's ranking button: the
		// first four by fight value). data is the list.
		[Cmd("1014")]
		object LevelRanking(Request r) { return Ok(Ranking(r.Player, o => o.Num("exp"))); }

		[Cmd("1015")]
		object PowerRanking(Request r) { return Ok(Ranking(r.Player, o => o.Sword)); }

		[Cmd("1017")]
		object MaxPowerRanking(Request r)
		{
			List<object> list = Ranking(r.Player, o => o.Sword);
			return Ok(list.GetRange(0, Math.Min(4, list.Count)));
		}

		// 7241 -> GetGuildRankingData: the guilds by contribution (then age), with their leader, and the player's guild id.
		[Cmd("7241")]
		object GuildRanking(Request r)
		{
			var sorted = new List<Dictionary<string, object>>(guilds);
			sorted.Sort((a, b) => Int(a["contribution"]) != Int(b["contribution"]) ? Int(b["contribution"]).CompareTo(Int(a["contribution"])) : Int(a["id"]).CompareTo(Int(b["id"])));
			var list = new List<object>();
			foreach (var g in sorted)
			{
				var leader = RowsOf(g["id"].ToString()).Find(m => Int(m["job"]) == 3);
				Player lp = null;
				if (leader != null) store.PlayersByUid.TryGetValue(leader["uid"].ToString(), out lp);
				list.Add(Obj("rank", list.Count + 1, "id", g["id"], "icon", g["icon"], "contribution", g["contribution"], "name", g["name"],
					"nickname", lp != null ? lp.Str("nickname") : string.Empty, "manifesto", g["manifesto"]));
			}
			var mine = MemberRow(r.Player.Uid);
			return Ok(Obj("guild_id", mine != null ? mine["gid"] : string.Empty, "guild_rank_data", list));
		}

		// Per player: what it ever did (functionId -> count), the achievements claimed and the titles obtained.
		readonly Dictionary<string, Dictionary<string, int>> everDone = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, HashSet<string>> achieved = new Dictionary<string, HashSet<string>>();
		readonly Dictionary<string, List<string>> titles = new Dictionary<string, List<string>>();

		Dictionary<string, int> Ever(Player p)
		{
			Dictionary<string, int> d;
			if (!everDone.TryGetValue(p.Uid, out d)) everDone[p.Uid] = d = new Dictionary<string, int>();
			return d;
		}

		HashSet<string> Achieved(Player p)
		{
			HashSet<string> s;
			if (!achieved.TryGetValue(p.Uid, out s)) achieved[p.Uid] = s = new HashSet<string>();
			return s;
		}

		List<string> Titles(Player p)
		{
			List<string> l;
			if (!titles.TryGetValue(p.Uid, out l)) titles[p.Uid] = l = new List<string>();
			return l;
		}

		int EverDone(Player p, string functionId)
		{
			int n;
			return Ever(p).TryGetValue(functionId, out n) ? n : 0;
		}

		// One achievement as a UserDailyTaskKey row (type 3); state 1 claimed, 2 under way, 3 finished.
		Dictionary<string, object> AchievementEntry(Player p, string id)
		{
			Table t = T["task"];
			int amount = int.Parse(t.Get(id, "amount", "1"));
			int progress = Math.Min(amount, EverDone(p, t.Get(id, "functionId")));
			string state = Achieved(p).Contains(id) ? "1" : progress >= amount ? "3" : "2";
			return Obj("id", id, "uid", p.Uid, "task", id, "type", "3", "progress", progress, "stamp", Store.Now(), "state", state, "submitTime", 0);
		}

		// The achievements open to p (not claimed, the one before claimed), those counting functionId when it is given.
		List<object> Achievements(Player p, string functionId)
		{
			var list = new List<object>();
			foreach (string id in T["task"].Ids)
			{
				string pre = T["task"].Get(id, "preId", "0");
				if (Achieved(p).Contains(id) || (pre != "0" && !Achieved(p).Contains(pre))) continue;
				if (functionId == null || T["task"].Get(id, "functionId") == functionId) list.Add(AchievementEntry(p, id));
			}
			return list;
		}

		// 4000 for an achievement: its rewards ("id&num;id&num") to the record; "task" = it claimed, and the ones it opens.
		object ClaimAchievement(Player p, string id)
		{
			if (!Achievements(p, null).Exists(o => ((Dictionary<string, object>)o)["task"].ToString() == id)) return Info(Achieved(p).Contains(id) ? "reward_already_got" : "task_not_exist");
			if (AchievementEntry(p, id)["state"].ToString() != "3") return Info("task_not_finish");
			var data = new Dictionary<string, object>();
			foreach (string pair in T["task"].Get(id, "rewards", "0").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length == 2) GiveItem(p, kv[0], int.Parse(kv[1]), data);
			}
			Achieved(p).Add(id);
			var next = new List<object>();
			foreach (string n in T["task"].Ids) if (T["task"].Get(n, "preId") == id) next.Add(AchievementEntry(p, n));
			var reply = Ok(data);
			reply["task"] = Obj("progress", new List<object> { AchievementEntry(p, id) }, "add", next);
			return reply;
		}

		// The daily task page's title tab: per type 1-3 the titles not obtained yet, each with its progress (what the player
		// ever did of the title's obtainType), and how many of the type are obtained.
		Dictionary<string, object> TitleTab(Player p)
		{
			var types = new List<object>();
			foreach (string type in new[] { "1", "2", "3" })
			{
				var list = new List<object>();
				int all = 0, got = 0;
				foreach (string id in T["title"].Ids)
				{
					if (T["title"].Get(id, "type") != type) continue;
					all++;
					if (Titles(p).Contains(id)) got++;
					else list.Add(Obj("titleId", id, "process", Math.Min(EverDone(p, T["title"].Get(id, "obtainType")), int.Parse(T["title"].Get(id, "obtainParam", "1")))));
				}
				types.Add(Obj("type", type, "maxTypeProcess", all, "curTypeProcess", got, "titleInfos", list));
			}
			return Obj("titleInfos", types);
		}

		// 4012 {titleId} -> OpenTitlePage: a title whose progress is reached is obtained; data = the title tab.
		[Cmd("4012")]
		object ObtainTitle(Request r)
		{
			Player p = r.Player;
			string id = r.Str("titleId");
			if (!T["title"].Rows.ContainsKey(id) || Titles(p).Contains(id)) return Info("title_not_exist");
			if (EverDone(p, T["title"].Get(id, "obtainType")) < int.Parse(T["title"].Get(id, "obtainParam", "1"))) return Info("title_not_finish");
			Titles(p).Add(id);
			return Ok(TitleTab(p));
		}

		// 4010 -> GetTitleData (PageTitle): the titles obtained, as JSON text, and the one worn ("0" none).
		[Cmd("4010")]
		object TitleData(Request r)
		{
			string worn = r.Player.Str("titleId");
			return Ok(Obj("obtainTitles", MiniJSON.Json.Serialize(Titles(r.Player)), "wearTitleId", worn.Length > 0 ? worn : "0"));
		}

		// 4011 {titleId, wear 1 put on / 2 take off} -> ChangeCurTitle.
		[Cmd("4011")]
		object WearTitle(Request r)
		{
			Player p = r.Player;
			if (!Titles(p).Contains(r.Str("titleId"))) return Info("title_not_exist");
			p.Set("titleId", r.Str("wear") == "1" ? r.Str("titleId") : string.Empty);
			return Ok(Obj("wearTitleId", p.Str("titleId").Length > 0 ? p.Str("titleId") : "0"));
		}

		// Per player and day: one bounty task per row of type_bountyTask (id = its slot), how many were started today, the
		// box states (one digit each, 1 to take, 2 taken) and the tasks finished today.
		class BountyDay
		{
			public string Day;
			public int Received, Finished;
			public char[] Fetch = "0000".ToCharArray();
			public readonly List<Dictionary<string, object>> Tasks = new List<Dictionary<string, object>>();
		}
		readonly Dictionary<string, BountyDay> bounties = new Dictionary<string, BountyDay>();

		BountyDay Bounty(Player p)
		{
			string day = DateTime.Now.ToString("yyyy-MM-dd");
			BountyDay b;
			if (!bounties.TryGetValue(p.Uid, out b) || b.Day != day)
			{
				bounties[p.Uid] = b = new BountyDay { Day = day };
				foreach (string cid in T["bountyTask"].Ids) b.Tasks.Add(NewBounty((b.Tasks.Count + 1).ToString(), cid));
			}
			return b;
		}

		static Dictionary<string, object> NewBounty(string id, string cid) { return Obj("id", id, "task", cid, "state", 0, "stamp", 0, "heros", string.Empty); }

		// The reply of 4002 and the login packet's "bountytask".
		Dictionary<string, object> BountyData(Player p)
		{
			BountyDay b = Bounty(p);
			return Obj("taskList", new List<object>(b.Tasks), "taskInfo", Obj("receiveCount", b.Received, "fetchState", new string(b.Fetch)));
		}

		// 4002 {view} -> GetBountyTaskData
		[Cmd("4002")]
		object BountyTasks(Request r) { return Ok(BountyData(r.Player)); }

		// 4003 {taskId, heros: role ids} -> OpenBountyTask: up to heroNum of the player's heroes of starLimit stars or more, none
		// busy on another task; at most type_constant max_bounty_task started a day.
		[Cmd("4003")]
		object StartBounty(Request r)
		{
			Player p = r.Player;
			BountyDay b = Bounty(p);
			var task = b.Tasks.Find(t => t["id"].ToString() == r.Str("taskId"));
			if (task == null || task["state"].ToString() != "0") return Info("task_not_exist");
			if (b.Received >= T.ConstantInt("max_bounty_task", 3)) return Info("bounty_times_limit");
			string cid = task["task"].ToString();
			string[] heros = r.Str("heros").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (heros.Length == 0 || heros.Length > int.Parse(T["bountyTask"].Get(cid, "heroNum", "1"))) return Info("bounty_hero_error");
			foreach (string hid in heros)
			{
				var role = p.Roles.Find(x => x["id"].ToString() == hid);
				if (role == null || int.Parse(role["starlv"].ToString()) < int.Parse(T["bountyTask"].Get(cid, "starLimit", "1"))) return Info("bounty_hero_error");
				if (b.Tasks.Exists(t => t["state"].ToString() == "2" && Array.IndexOf(t["heros"].ToString().Split(','), hid) >= 0)) return Info("bounty_hero_busy");
			}
			task["state"] = 2;
			task["stamp"] = Store.Now();
			task["heros"] = string.Join(",", heros);
			b.Received++;
			return Ok(Obj("taskId", task["id"], "stamp", task["stamp"], "heros", task["heros"], "receiveCount", b.Received));
		}

		// 4004 {taskId} -> GetBountyReward: a task whose hours have passed pays its type_bountyTask rewards ("id&num"); its slot
		// gets a new task of the row. 4005 {taskId} -> CostGetBountyReward: the same before time, for a diamond per five
		// minutes left (the client's CostAmount); diamCost is the diamonds left.
		[Cmd("4004"), Cmd("4005")]
		object FinishBounty(Request r)
		{
			Player p = r.Player;
			BountyDay b = Bounty(p);
			var task = b.Tasks.Find(t => t["id"].ToString() == r.Str("taskId"));
			if (task == null || task["state"].ToString() != "2") return Info("task_not_exist");
			string cid = task["task"].ToString();
			long left = Convert.ToInt64(task["stamp"]) + long.Parse(T["bountyTask"].Get(cid, "hours", "0")) * 3600000 - Store.Now();
			var data = new Dictionary<string, object>();
			if (r.Cmd == "4004" && left > 0) return Info("task_not_finish");
			if (r.Cmd == "4005")
			{
				long cost = (long)Math.Ceiling(Math.Max(0, left) / 300000.0);
				if (p.Num("diam") < cost) return Info("diam_not_enough");
				p.Set("diam", p.Num("diam") - cost);
				data["diamCost"] = p.Num("diam");
			}
			var rewards = new Dictionary<string, object>();
			string[] kv = T["bountyTask"].Get(cid, "rewards").Split('&');
			if (kv.Length == 2) GiveItem(p, kv[0], int.Parse(kv[1]), rewards);
			var roles = new Dictionary<string, object>();
			foreach (string hid in task["heros"].ToString().Split(','))
			{
				var role = p.Roles.Find(x => x["id"].ToString() == hid);
				if (role != null) roles[hid] = role["exp"];
			}
			b.Finished++;
			for (int i = 0; i < b.Fetch.Length; i++) if (b.Fetch[i] == '0' && b.Finished >= i + 2) b.Fetch[i] = '1';
			var next = NewBounty(task["id"].ToString(), cid);
			b.Tasks[b.Tasks.IndexOf(task)] = next;
			CountDone(p, "bounty");
			data["fetchState"] = new string(b.Fetch);
			data["taskList"] = new List<object> { next };
			data["roles"] = roles;
			data["rewards"] = rewards;
			var reply = Ok(data);
			reply["task"] = TaskUpdate(p, "bounty");
			return reply;
		}

		// 4006 {chestIndex} -> GetBountyBoxReward: a box reached by the day's finished tasks pays type_dailyActivity
		// "100<index>" bountyRewards ("id&num,id&num").
		[Cmd("4006")]
		object BountyBox(Request r)
		{
			Player p = r.Player;
			BountyDay b = Bounty(p);
			int i;
			if (!int.TryParse(r.Str("chestIndex"), out i) || i < 1 || i > b.Fetch.Length || b.Fetch[i - 1] != '1') return Info("task_not_finish");
			var rewards = new Dictionary<string, object>();
			foreach (string pair in T["dailyActivity"].Get("100" + i, "bountyRewards").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length == 2) GiveItem(p, kv[0], int.Parse(kv[1]), rewards);
			}
			b.Fetch[i - 1] = '2';
			return Ok(Obj("rewards", rewards, "fetchState", new string(b.Fetch)));
		}

		// Per player: its own invite code, the code it entered, and the type_friendprize rewards taken (row id -> times).
		readonly Dictionary<string, string> inviteCodes = new Dictionary<string, string>();
		readonly Dictionary<string, string> enteredCodes = new Dictionary<string, string>();
		readonly Dictionary<string, Dictionary<string, int>> invitesTaken = new Dictionary<string, Dictionary<string, int>>();

		string InviteCode(Player p)
		{
			string code;
			if (!inviteCodes.TryGetValue(p.Uid, out code)) inviteCodes[p.Uid] = code = store.RandomLetters(8);
			return code;
		}

		Player CodeOwner(string code)
		{
			foreach (var kv in inviteCodes)
				if (kv.Value == code) return store.PlayersByUid[kv.Key];
			return null;
		}

		// The players who entered p's code.
		List<Player> Invited(Player p)
		{
			var list = new List<Player>();
			foreach (var kv in enteredCodes)
				if (kv.Value == InviteCode(p)) list.Add(store.PlayersByUid[kv.Key]);
			return list;
		}

		// Row id -> "rewards to take,rewards taken" for the type_friendprize rows of functionId: each `number` players who
		// entered p's code and reached level numberlimit earn the row's reward once more, up to `times` (0: no limit).
		Dictionary<string, object> InviteRecords(Player p, string functionId)
		{
			Table t = T["friendprize"];
			Dictionary<string, int> taken;
			if (!invitesTaken.TryGetValue(p.Uid, out taken)) invitesTaken[p.Uid] = taken = new Dictionary<string, int>();
			var records = new Dictionary<string, object>();
			foreach (string id in t.Ids)
			{
				if (t.Get(id, "functionId") != functionId) continue;
				int need = Math.Max(1, int.Parse(t.Get(id, "number", "1"))), level = int.Parse(t.Get(id, "numberlimit", "0"));
				int times = int.Parse(t.Get(id, "times", "0")), got, count = Invited(p).FindAll(o => Level(o) >= level).Count;
				taken.TryGetValue(id, out got);
				int earned = times > 0 ? Math.Min(times, count / need) : count / need;
				records[id] = Math.Max(0, earned - got) + "," + got;
			}
			return records;
		}

		// The fields of the invite page's replies: p's code, the code it entered and its owner, how many entered p's code.
		Dictionary<string, object> InviteData(Player p, string functionId)
		{
			var data = Obj("invitedCode", InviteCode(p), "usedCount", Invited(p).Count, "functionId", functionId,
				"rewardsRecords", InviteRecords(p, functionId));
			string used;
			if (enteredCodes.TryGetValue(p.Uid, out used))
			{
				data["usedInvitedCode"] = used;
				data["targetNickname"] = CodeOwner(used).Str("nickname");
			}
			return data;
		}

		// 12201 {functionId} -> GetInviteCdkInfo (opens PageFriendInvite).
		[Cmd("12201")]
		object InviteInfo(Request r) { return Ok(InviteData(r.Player, r.Str("functionId"))); }

		// 12203 {code} -> GetFriendCDKCallBack: another player's code, entered once; it counts for its owner.
		[Cmd("12203")]
		object EnterInviteCode(Request r)
		{
			Player p = r.Player, owner = CodeOwner(r.Str("code"));
			if (owner == null) return Info("cdk_not_exist");
			if (owner == p) return Info("my_cdk_code");
			if (enteredCodes.ContainsKey(p.Uid)) return Info("cdk_used");
			enteredCodes[p.Uid] = r.Str("code");
			return Ok(Obj("usedInvitedCode", r.Str("code"), "invitedCode", InviteCode(p), "targetNickname", owner.Str("nickname")));
		}

		// 12202 {functionId, rewardId} -> GetInviteReward: an earned type_friendprize reward ("id&num;id&num") to the record.
		[Cmd("12202")]
		object TakeInviteReward(Request r)
		{
			Player p = r.Player;
			string id = r.Str("rewardId"), functionId = T["friendprize"].Get(id, "functionId");
			object record;
			if (!InviteRecords(p, functionId).TryGetValue(id, out record) || record.ToString().StartsWith("0,")) return Info("reward_not_reach");
			var rewards = new Dictionary<string, object>();
			foreach (string pair in T["friendprize"].Get(id, "reward").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length == 2) GiveItem(p, kv[0], int.Parse(kv[1]), rewards);
			}
			int got;
			invitesTaken[p.Uid].TryGetValue(id, out got);
			invitesTaken[p.Uid][id] = got + 1;
			var data = InviteData(p, functionId);
			data["rewards"] = rewards;
			return Ok(data);
		}
	}
}
