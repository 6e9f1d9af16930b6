// Stand-in for the game server: the lobby mini-events: lucky turntable 8903, golden eggs 8904, dice 8923/8924, slot machine 8932;
// 30-day sign-in 8002, online gift 8012, module-open reward 8013; resource retrieval 8920/8921; points draw 8905 and store 8907/8908;
// staff level-up 8909, red envelope 8910, wishing pool 8922.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// A player's state in the events: the day it was counted for, the wheel and the eggs on show.
		class EventState
		{
			public long Day = -1;
			public int TurnFree, TurnLeft, EggFree, EggLeft, EggSmashed, PointsToday;
			public HashSet<string> Gifts = new HashSet<string>();
			public List<string> Wheel = new List<string>(), Eggs = new List<string>();
		}

		readonly Dictionary<Player, EventState> events = new Dictionary<Player, EventState>();
		readonly long eventsStart = Store.Now();

		// The day's counts come back each day: type_constant *_free_count (free) and *_max_count (paid); online gifts and points too.
		EventState Events(Player p)
		{
			EventState s;
			if (!events.TryGetValue(p, out s)) events[p] = s = new EventState();
			if (s.Day != Store.Now() / DayMs)
			{
				s.Day = Store.Now() / DayMs;
				s.TurnFree = T.ConstantInt("luckyturning_free_count", 1);
				s.TurnLeft = T.ConstantInt("luckyturning_max_count", 10);
				s.EggFree = T.ConstantInt("poundsEgg_free_count", 1);
				s.EggLeft = T.ConstantInt("poundsEgg_max_count", 10);
				s.Gifts.Clear();
				s.PointsToday = 0;
			}
			return s;
		}

		// The activities on now, as UserPayActivityMgr.ApplyData reads them: each type_amazingActivity row, from the
		// server's start for its time in days.
		List<object> Activities()
		{
			var list = new List<object>();
			Table t = T["amazingActivity"];
			foreach (string id in t.Ids)
			{
				double days;
				double.TryParse(t.Get(id, "time", "0"), out days);
				list.Add(Obj("id", id, "activityType", t.Get(id, "activityType"), "activityId", t.Get(id, "activityId"),
					"starttime", eventsStart, "endtime", eventsStart + (long)(days * DayMs), "needRemind", 0));
			}
			return list;
		}

		// A weighted pick among ids by their rate; null when none has weight.
		string Weighted(List<string> ids, Func<string, int> rate)
		{
			int total = 0;
			foreach (string id in ids) total += Math.Max(0, rate(id));
			if (total <= 0) return null;
			int roll = drawRandom.Next(total);
			foreach (string id in ids)
			{
				roll -= Math.Max(0, rate(id));
				if (roll < 0) return id;
			}
			return null;
		}

		static int Rate(Table t, string id, string column)
		{
			int v;
			return int.TryParse(t.Get(id, column, "0"), out v) ? v : 0;
		}

		// The prizes of a type_raffleitem bag, one for each row in a random order: the row's item is the id prefix of
		// a type_store pool, drawn by the pool's rate (as StoreMgr.GetRandomIdByIdString reads it); "item&num&rate".
		List<string> DrawBag(string bag)
		{
			Table items = T["raffleitem"], stores = T["store"];
			var rows = new List<string>();
			foreach (string id in items.Ids) if (items.Get(id, "bags") == bag) rows.Add(id);
			var prizes = new List<string>();
			while (rows.Count > 0)
			{
				string row = rows[drawRandom.Next(rows.Count)];
				rows.Remove(row);
				string prefix = items.Get(row, "item").Split('&')[0];
				var pool = new List<string>();
				foreach (string id in stores.Ids) if (id.StartsWith(prefix)) pool.Add(id);
				string pick = Weighted(pool, id => Rate(stores, id, "rate"));
				if (pick != null) prizes.Add(stores.Get(pick, "item") + "&" + items.Get(row, "rate", "0"));
			}
			return prizes;
		}

		// Gives "cid&num[&rate]" and returns the changed fields (the rewards the client shows).
		Dictionary<string, object> GivePrize(Player p, string prize, Dictionary<string, object> changed)
		{
			string[] kv = prize.Split('&');
			int n;
			if (kv.Length < 2 || !int.TryParse(kv[1], out n)) n = 1;
			if (T["hero"].Rows.ContainsKey(kv[0])) Grant(p, kv[0] + "&" + n, changed);
			else GiveItem(p, kv[0], n, changed);
			return changed;
		}

		// ---- lucky turntable (PageLuckyTurntable): the wheel is type_raffleitem bag 14 ----
		// 8903 {isGet 0} -> HttpCallBack.GetLuckyTurntableReward: free turns left today (count), paid turns left
		// (maxCount) and the wheel (rewardData "item&num&rate,..."). {isGet 1, item} spins: the item the pointer
		// stopped on must be on the wheel; a free turn is used first, else luckyturning_expend_diam diamonds;
		// the reply carries the rewards, the diamonds and the next wheel.
		[Cmd("8903")]
		object LuckyTurntable(Request r)
		{
			Player p = r.Player;
			EventState s = Events(p);
			if (s.Wheel.Count == 0) s.Wheel = DrawBag("14");
			if (r.Str("isGet") != "1") return Ok(Obj("count", s.TurnFree, "maxCount", s.TurnLeft, "rewardData", string.Join(",", s.Wheel)));
			string item = r.Str("item");
			string slot = s.Wheel.Find(w => w.StartsWith(item + "&"));
			if (item.Length == 0 || slot == null) return Info("turntable_item_not_exist");
			var changed = new Dictionary<string, object>();
			if (s.TurnFree > 0) s.TurnFree--;
			else if (s.TurnLeft <= 0) return Info("今日剩余次数不足!");
			else if (!Pay(p, "2&" + T.Constant("luckyturning_expend_diam", "0"), new Dictionary<string, object>())) return Info("diam_not_enough");
			else s.TurnLeft--;
			GivePrize(p, slot, changed);
			s.Wheel = DrawBag("14");
			Log.Write("8903: uid " + p.Uid + " turned " + item);
			return Ok(Obj("count", s.TurnFree, "maxCount", s.TurnLeft, "rewardData", string.Join(",", s.Wheel), "rewards", changed, "diam", p.Num("diam")));
		}

		// ---- golden eggs (PageSmashGoldEgg, PageGetGoldEggReward): the eggs are type_raffleitem bag 16 ----
		// 8904 {isGet 0} -> HttpCallBack.GetSmashGoldEggData: free openings (count) and openings left today (maxCount).
		// {isGet 3} opens the eggs with a free opening, {isGet 1} for poundsEgg_expend_diam diamonds: the eggs
		// drawn ("item&num" each) come as items. {isGet 2, number} smashes one: the first is free, the second costs
		// poundsEgg_cost_diam; the prize is drawn among the eggs not smashed, by their rate.
		[Cmd("8904")]
		object SmashGoldEgg(Request r)
		{
			Player p = r.Player;
			EventState s = Events(p);
			string isGet = r.Str("isGet");
			var changed = new Dictionary<string, object>();
			if (isGet == "1" || isGet == "3")
			{
				if (s.EggLeft <= 0) return Info("egg_count_not_enough");
				if (isGet == "3" && s.EggFree <= 0) return Info("egg_free_not_enough");
				if (isGet == "1" && !Pay(p, "2&" + T.Constant("poundsEgg_expend_diam", "0"), changed)) return Info("diam_not_enough");
				if (isGet == "3") s.EggFree--;
				s.EggLeft--;
				s.EggSmashed = 0;
				s.Eggs = DrawBag("16");
				var items = new List<object>();
				foreach (string egg in s.Eggs) items.Add(egg.Substring(0, egg.LastIndexOf('&')));
				var data = Obj("count", s.EggFree, "maxCount", s.EggLeft, "isGet", isGet, "items", items);
				if (isGet == "1") data["diam"] = p.Num("diam");
				return Ok(data);
			}
			if (isGet == "2")
			{
				if (s.Eggs.Count == 0 || s.EggSmashed >= 2) return Info("egg_not_exist");
				if (s.EggSmashed == 1 && !Pay(p, "2&" + T.Constant("poundsEgg_cost_diam", "0"), new Dictionary<string, object>())) return Info("diam_not_enough");
				string egg = Weighted(s.Eggs, e => int.Parse(e.Substring(e.LastIndexOf('&') + 1)));
				if (egg == null) egg = s.Eggs[0];
				s.Eggs.Remove(egg);
				s.EggSmashed++;
				GivePrize(p, egg, changed);
				Log.Write("8904: uid " + p.Uid + " smashed " + egg);
				return Ok(Obj("rewards", changed, "count", s.EggFree, "diam", p.Num("diam")));
			}
			return Ok(Obj("count", s.EggFree, "maxCount", s.EggLeft));
		}

		// ---- gold-diamond dice (PageBaccarat, PageBaccaratRank): the board is the type_raffleitem bag of the
		// activity's type_raffle row (bags1); a raffleitem id's 4th-5th digits are its square ----
		class DiceDraw { public string Uid, UserName, Item; public int Number, Issue; }
		readonly List<DiceDraw> diceDraws = new List<DiceDraw>();

		// The board's round (issue): one a day of the activity, from its start.
		int DiceIssue() { return (int)((Store.Now() - eventsStart) / DayMs) + 1; }

		// The round, the player's gold diamonds (item 28), the round's pool (the diamonds paid for its throws), whether it is
		// the activity's last day, and the last winners.
		Dictionary<string, object> DiceData(Player p)
		{
			var records = new List<object>();
			for (int i = diceDraws.Count - 1; i >= 0 && records.Count < 15; i--) records.Add(Obj("userName", diceDraws[i].UserName, "item", diceDraws[i].Item));
			int issue = DiceIssue(), pool = 0;
			foreach (DiceDraw d in diceDraws) if (d.Issue == issue) pool += T.ConstantInt("goldDiam_extract_cost_diam", 0);
			long end = eventsStart;
			foreach (Dictionary<string, object> a in Activities()) if ((string)a["activityType"] == "type_goldDiam") end = (long)a["endtime"];
			return Obj("issue", issue.ToString(), "myGoldDiam", ItemCount(p, "28").ToString(), "goldDiamPool", pool.ToString(),
				"isEndDay", (end - eventsStart) / DayMs == issue ? "1" : "0", "records", records);
		}

		// 8923 {isGet 0} -> HttpCallBack.GetBaccaratData: the board's round, the last winners. {isGet 1, extractNum}
		// draws that many times (1, 10 or 50) for goldDiam_extract_cost_diam diamonds each, each by the bag's rates;
		// the reply lists the squares hit (raffleList) and the prizes (extractList), applied by rewards.
		[Cmd("8923")]
		object Dice(Request r)
		{
			Player p = r.Player;
			var data = DiceData(p);
			if (r.Str("isGet") != "1") return Ok(data);
			int n;
			if (!int.TryParse(r.Str("extractNum"), out n) || (n != 1 && n != 10 && n != 50)) return Info("activity_over");
			string activity = "";
			foreach (string id in T["amazingActivity"].Ids) if (T["amazingActivity"].Get(id, "activityType") == "type_goldDiam") activity = T["amazingActivity"].Get(id, "activityId");
			Table items = T["raffleitem"];
			var board = new List<string>();
			foreach (string id in items.Ids) if (items.Get(id, "bags") == T["raffle"].Get(activity, "bags1", "-")) board.Add(id);
			if (board.Count == 0) return Info("activity_over");
			if (!Pay(p, "2&" + T.ConstantInt("goldDiam_extract_cost_diam", 0) * n, new Dictionary<string, object>())) return Info("diam_not_enough");
			var changed = new Dictionary<string, object>();
			var extract = new List<object>();
			var raffle = new List<object>();
			int mine = 0;
			foreach (DiceDraw d in diceDraws) if (d.Uid == p.Uid) mine++;
			for (int i = 0; i < n; i++)
			{
				string hit = Weighted(board, id => Rate(items, id, "rate"));
				GivePrize(p, items.Get(hit, "item"), changed);
				var draw = new DiceDraw { Uid = p.Uid, UserName = p.Str("nickname"), Item = items.Get(hit, "item"), Number = ++mine, Issue = DiceIssue() };
				diceDraws.Add(draw);
				extract.Add(Obj("userName", draw.UserName, "item", draw.Item));
				raffle.Add(Obj("raffleIndex", hit));
			}
			Log.Write("8923: uid " + p.Uid + " threw " + n + " times");
			data = DiceData(p);
			data["diam"] = p.Num("diam");
			data["rewards"] = changed;
			data["extractList"] = extract;
			data["raffleList"] = raffle;
			return Ok(data);
		}

		// 8924 {isGet 0|1, index, length} -> HttpCallBack.GetBaccaratRankData: a page of the gold-diamond prizes
		// (item 28) of all players, or of the player's own draws (newest first).
		[Cmd("8924")]
		object DiceRecords(Request r)
		{
			bool own = r.Str("isGet") == "1";
			int index, length;
			int.TryParse(r.Str("index"), out index);
			if (!int.TryParse(r.Str("length"), out length) || length <= 0) length = 15;
			var all = new List<object>();
			for (int i = diceDraws.Count - 1; i >= 0; i--)
			{
				DiceDraw d = diceDraws[i];
				if (own && d.Uid == r.Player.Uid) all.Add(Obj("extractNum", d.Number, "item", d.Item));
				else if (!own && d.Item.StartsWith("28&")) all.Add(Obj("issue", d.Issue.ToString(), "userName", d.UserName, "item", d.Item));
			}
			var page = all.GetRange(Math.Min(all.Count, index * length), Math.Max(0, Math.Min(length, all.Count - index * length)));
			return Ok(Obj("hasNextPage", all.Count > (index + 1) * length ? "1" : "0", own ? "myRecords" : "bigRewardRecords", page));
		}

		// ---- slot machine (PageLHJ): each pull is one row of type_raffleitem bag 40 drawn by its rate: item
		// "stop&diamonds", three reels on that stop (1-10), or with stop 0 three stops that don't all match ----
		class SlotState { public long Day = -1; public int Pulls; public List<object> Records = new List<object>(); }
		readonly Dictionary<Player, SlotState> slots = new Dictionary<Player, SlotState>();
		readonly List<object> slotRecords = new List<object>();

		// Pulls come back each day (type_constant lhj_pull_count).
		SlotState Slot(Player p)
		{
			SlotState s;
			if (!slots.TryGetValue(p, out s)) slots[p] = s = new SlotState();
			if (s.Day != Store.Now() / DayMs) { s.Day = Store.Now() / DayMs; s.Pulls = T.ConstantInt("lhj_pull_count", 0); }
			return s;
		}

		// 8932 {isGet 0} -> HttpCallBack.GetLHJData: the activity's times, the pool base (lhj_pool_base), the money
		// paid in, pulls left and the pull records of all and of the player. {isGet 1} pulls: the reels' stops
		// (pullIds), the diamonds won (rewardDiam) and the diamonds held.
		[Cmd("8932")]
		object SlotMachine(Request r)
		{
			Player p = r.Player;
			SlotState s = Slot(p);
			var data = Obj("pullTimes", s.Pulls, "records", new List<object>(slotRecords), "myRecords", new List<object>(s.Records));
			if (r.Str("isGet") != "1")
			{
				long end = eventsStart;
				foreach (Dictionary<string, object> a in Activities()) if ((string)a["id"] == "40") end = (long)a["endtime"];
				data["startTime"] = eventsStart;
				data["endTime"] = end;
				data["poolBase"] = T.Constant("lhj_pool_base", "0");
				data["rechargeMoney"] = p.Num("recharge");
				return Ok(data);
			}
			if (s.Pulls <= 0) return Info("您的拉杆次数已用完，请充值");
			Table items = T["raffleitem"];
			var rows = new List<string>();
			foreach (string id in items.Ids) if (items.Get(id, "bags") == "40") rows.Add(id);
			string row = Weighted(rows, id => Rate(items, id, "rate"));
			if (row == null) return Info("activity_over");
			string[] prize = items.Get(row, "item").Split('&');
			int stop = int.Parse(prize[0]), diam = prize.Length > 1 ? int.Parse(prize[1]) : 0;
			var ids = new List<object>();
			for (int i = 0; i < 3; i++) ids.Add(stop > 0 ? stop : drawRandom.Next(1, 11));
			if (stop == 0 && ids[0].Equals(ids[1]) && ids[1].Equals(ids[2])) ids[2] = (int)ids[2] % 10 + 1;
			s.Pulls--;
			p.Set("diam", p.Num("diam") + diam);
			string record = p.Str("nickname") + " 拉出 " + ids[0] + "-" + ids[1] + "-" + ids[2] + "，获得" + diam + "钻石";
			slotRecords.Add(record);
			s.Records.Add(record);
			Log.Write("8932: uid " + p.Uid + " pulled " + record);
			return Ok(Obj("pullIds", ids, "rewardDiam", diam, "diam", p.Num("diam"), "pullTimes", s.Pulls,
				"records", new List<object>(slotRecords), "myRecords", new List<object>(s.Records)));
		}

		// ---- sign-ins and gifts ----
		static DateTime LocalDay(long ms) { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime().Date; }

		// The 30-day sign-in as SignIn30DayMgr.SetData reads it: a '1' for each day signed, the days since the
		// player's start (up to 30), the make-ups done, the last sign-in and each day's reward id.
		Dictionary<string, object> ThirtySign(Player p)
		{
			int days = (int)Math.Min(30, (Store.Now() - p.RegTime) / DayMs + 1);
			return Obj("signDays", p.Str("signDays").Length > 0 ? p.Str("signDays") : new string('0', 30), "canSignDays", days,
				"resignCount", p.Num("resignCount"), "lastDate", p.Num("lastSignDate"), "thirtydaysData", ThirtyDaysData());
		}

		// 8002 {isGet 0} -> HttpCallBack.Get30SignInData: the sign-in. {isGet 1} signs the next day: once a (local)
		// day, else as a make-up of a day since the start for type_buyPower thirtyDayResetCost of the make-up's
		// ordinal (diam in the reply is the cost); the day's type_thirtydailySign reward comes as rewards.
		[Cmd("8002")]
		object ThirtyDaySignIn(Request r)
		{
			Player p = r.Player;
			var data = ThirtySign(p);
			if (r.Str("isGet") != "1") return Ok(data);
			string signed = (string)data["signDays"];
			int day = signed.Replace("0", "").Length + 1;
			bool today = p.Num("lastSignDate") > 0 && LocalDay(p.Num("lastSignDate")) == LocalDay(Store.Now());
			if (day > 30 || (today && day > (int)data["canSignDays"])) return Info("sign_already");
			int cost = 0;
			if (today)
			{
				cost = int.Parse(T["buyPower"].Get((p.Num("resignCount") + 1).ToString(), "thirtyDayResetCost", "0"));
				if (!Pay(p, "2&" + cost, new Dictionary<string, object>())) return Info("diam_not_enough");
				p.Set("resignCount", p.Num("resignCount") + 1);
			}
			else p.Set("lastSignDate", Store.Now());
			p.Set("signDays", signed.Substring(0, day - 1) + "1" + signed.Substring(day));
			data = ThirtySign(p);
			data["rewards"] = GivePrize(p, T["thirtydailySign"].Get(day.ToString(), "reward"), new Dictionary<string, object>());
			if (cost > 0) data["diam"] = cost;
			Log.Write("8002: uid " + p.Uid + " signed day " + day + (cost > 0 ? " for " + cost : ""));
			return Ok(data);
		}

		// 8012 {isGet 0} -> HttpCallBack.GetOnlineGift: the seconds online today (olTime, from the login) and each
		// type_online_reward row's state (0 to take, 1 taken today, 2 not yet online long enough). {isGet 1, id}
		// takes a gift whose time is reached: its rewards ("cid&num;...").
		[Cmd("8012")]
		object OnlineGift(Request r)
		{
			Player p = r.Player;
			EventState s = Events(p);
			long now = Store.Now(), midnight = (long)(LocalDay(now).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds;
			long seconds = (now - Math.Max(p.Num("logintime"), midnight)) / 1000;
			Table t = T["online_reward"];
			string id = r.Str("id");
			if (r.Str("isGet") == "1")
			{
				if (!t.Rows.ContainsKey(id) || s.Gifts.Contains(id)) return Info("gift_already_got");
				if (seconds < int.Parse(t.Get(id, "online", "0")) * 60L) return Info("online_time_not_enough");
				s.Gifts.Add(id);
				var changed = new Dictionary<string, object>();
				foreach (string prize in t.Get(id, "rewards").Split(';')) GivePrize(p, prize, changed);
				Log.Write("8012: uid " + p.Uid + " took online gift " + id);
				return Ok(Obj("id", id, "rewards", changed));
			}
			var list = new List<object>();
			foreach (string row in t.Ids)
				list.Add(Obj("id", row, "state", s.Gifts.Contains(row) ? 1 : seconds >= int.Parse(t.Get(row, "online", "0")) * 60L ? 0 : 2));
			return Ok(Obj("olTime", seconds, "list", list));
		}

		// 8013 {isGet 0} -> HttpCallBack.GetModuleOpenReward: each type_moduleOpen_rewards row's state (0 to take:
		// its module's type_module levelLimit is reached; 1 taken; 2 not open yet). {isGet 1, id} takes one: id
		// (a list) and its rewards.
		[Cmd("8013")]
		object ModuleOpenReward(Request r)
		{
			Player p = r.Player;
			Table t = T["moduleOpen_rewards"], modules = T["module"];
			var taken = new List<string>(p.Str("moduleRewards").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			Func<string, int> state = id =>
			{
				if (taken.Contains(id)) return 1;
				foreach (string m in modules.Ids)
					if (modules.Get(m, "pageName") == t.Get(id, "module")) return Level(p) >= int.Parse(modules.Get(m, "levelLimit", "1")) ? 0 : 2;
				return 2;
			};
			string want = r.Str("id");
			if (r.Str("isGet") == "1")
			{
				if (!t.Rows.ContainsKey(want) || state(want) != 0) return Info(taken.Contains(want) ? "reward_already_got" : "module_not_open");
				taken.Add(want);
				p.Set("moduleRewards", string.Join(",", taken));
				var changed = new Dictionary<string, object>();
				foreach (string prize in t.Get(want, "rewards").Split(',')) GivePrize(p, prize, changed);
				Log.Write("8013: uid " + p.Uid + " took module reward " + want);
				return Ok(Obj("id", new List<object> { want }, "rewards", changed));
			}
			var list = new List<object>();
			foreach (string id in t.Ids) list.Add(Obj("id", id, "state", state(id)));
			return Ok(Obj("list", list));
		}

		// ---- resource retrieval (PageResFind): each type_resourcerecover row can be bought back maxnumber times a day,
		// each time for its cost ("resId&amount") and its reward ----
		class FindState { public long Day = -1; public Dictionary<string, int> Bought = new Dictionary<string, int>(); }
		readonly Dictionary<Player, FindState> finds = new Dictionary<Player, FindState>();

		List<object> FindList(Player p, FindState s)
		{
			var list = new List<object>();
			foreach (string id in T["resourcerecover"].Ids) list.Add(Obj("id", id, "num", FindLeft(s, id)));
			return list;
		}

		int FindLeft(FindState s, string id)
		{
			int bought;
			s.Bought.TryGetValue(id, out bought);
			return Math.Max(0, Rate(T["resourcerecover"], id, "maxnumber") - bought);
		}

		// 8920 -> HttpCallBack.GetResFindData: the times left of each row (list). 8921 {id, batch} ->
		// BuyResFindData: batch 0 buys one time of id, batch 1 every time left of id (id -1: of every row); the cost
		// and the rewards come as rewards, with the list again.
		[Cmd("8920")]
		[Cmd("8921")]
		object ResFind(Request r)
		{
			Player p = r.Player;
			FindState s;
			if (!finds.TryGetValue(p, out s)) finds[p] = s = new FindState();
			if (s.Day != Store.Now() / DayMs) { s.Day = Store.Now() / DayMs; s.Bought.Clear(); }
			if (r.Cmd == "8920") return Ok(Obj("list", FindList(p, s)));
			Table t = T["resourcerecover"];
			var buy = new Dictionary<string, int>();
			foreach (string id in t.Ids)
				if (r.Str("id") == "-1" || r.Str("id") == id) buy[id] = r.Str("batch") == "1" ? FindLeft(s, id) : Math.Min(1, FindLeft(s, id));
			int total = 0;
			foreach (var kv in buy) total += kv.Value * int.Parse(t.Get(kv.Key, "cost", "2&0").Split('&')[1]);
			var changed = new Dictionary<string, object>();
			if (total == 0) return Info("没有可找回的资源了！");
			if (!Pay(p, "2&" + total, changed)) return Info("diam_not_enough");
			foreach (var kv in buy)
			{
				if (kv.Value == 0) continue;
				string[] reward = t.Get(kv.Key, "reward").Split('&');
				GivePrize(p, reward[0] + "&" + int.Parse(reward[1]) * kv.Value, changed);
				int bought;
				s.Bought.TryGetValue(kv.Key, out bought);
				s.Bought[kv.Key] = bought + kv.Value;
			}
			Log.Write("8921: uid " + p.Uid + " bought back " + r.Str("id") + " for " + total);
			return Ok(Obj("rewards", changed, "list", FindList(p, s)));
		}

		// ---- points (PageIntegralLucky, PageIntegralStore): the player's points of the activities (integralPoints) ----
		// A time as Tools.GetActivityTime parses it: local date and time text.
		static string LocalTime(long ms) { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"); }

		string ActivityEnd(string id)
		{
			foreach (Dictionary<string, object> a in Activities()) if ((string)a["id"] == id) return LocalTime((long)a["endtime"]);
			return LocalTime(eventsStart);
		}

		// 8905 {isGet 0} -> HttpCallBack.GetIntegralLucky: the points held, the day's points earned and the time of activity 19.
		// {isGet 1, index} draws for accumulationLottery_expend points, refused when short: the nine cards of type_raffleitem
		// bag 19 in a random order, the prize (drawn by their rates) on the card tapped (list), and rewards.
		[Cmd("8905")]
		object IntegralLucky(Request r)
		{
			Player p = r.Player;
			EventState s = Events(p);
			var data = Obj("accumulation", p.Num("integralPoints"), "total", s.PointsToday, "startTime", LocalTime(eventsStart), "endTime", ActivityEnd("19"));
			if (r.Str("isGet") != "1") return Ok(data);
			int cost = T.ConstantInt("accumulationLottery_expend", 1), index;
			if (p.Num("integralPoints") < cost) return Info("integral_not_enough");
			Table items = T["raffleitem"];
			var cards = new List<string>();
			foreach (string id in items.Ids) if (items.Get(id, "bags") == "19") cards.Insert(drawRandom.Next(cards.Count + 1), id);
			string prize = Weighted(cards, id => Rate(items, id, "rate"));
			if (prize == null || !int.TryParse(r.Str("index"), out index) || index < 0 || index >= cards.Count) return Info("activity_over");
			cards[cards.IndexOf(prize)] = cards[index];
			cards[index] = prize;
			p.Set("integralPoints", p.Num("integralPoints") - cost);
			var list = new List<object>();
			foreach (string id in cards)
			{
				string[] item = items.Get(id, "item").Split('&');
				list.Add(Obj("id", item[0], "num", item.Length > 1 ? item[1] : "1"));
			}
			data["accumulation"] = p.Num("integralPoints");
			data["rewards"] = GivePrize(p, items.Get(prize, "item"), new Dictionary<string, object>());
			data["list"] = list;
			Log.Write("8905: uid " + p.Uid + " drew " + items.Get(prize, "item"));
			return Ok(data);
		}

		// 8907 -> HttpCallBack.GetIntegralStoreData: the points held, the time of activity 20 and the type_store rows of
		// that store (dataTable 20): "item", "num", bought ("buy"). 8908 {item} -> BuyIntegralStoreData: a row not
		// bought yet, for its sale price in points, refused when short; the reply's "points" are those left.
		[Cmd("8907")]
		object IntegralStore(Request r)
		{
			Player p = r.Player;
			Table t = T["store"];
			var bought = new List<string>(p.Str("integralBought").Split(','));
			var items = new List<object>();
			foreach (string id in t.Ids)
			{
				if (t.Get(id, "dataTable") != "20") continue;
				string[] item = t.Get(id, "item").Split('&');
				items.Add(Obj("id", id, "item", item[0], "num", item.Length > 1 ? item[1] : "1", "buy", bought.Contains(id) ? "1" : "0"));
			}
			return Ok(Obj("points", p.Num("integralPoints"), "startTime", LocalTime(eventsStart), "endTime", ActivityEnd("20"), "items", items));
		}

		[Cmd("8908")]
		object IntegralStoreBuy(Request r)
		{
			Player p = r.Player;
			string id = r.Str("item");
			Table t = T["store"];
			if (t.Get(id, "dataTable") != "20") return Info("store_item_not_exist");
			if (new List<string>(p.Str("integralBought").Split(',')).Contains(id)) return Info("store_item_sold");
			int price = int.Parse(t.Get(id, "sale", "0&0").Split('&')[1]);
			if (p.Num("integralPoints") < price) return Info("integral_not_enough");
			p.Set("integralPoints", p.Num("integralPoints") - price);
			p.Set("integralBought", p.Str("integralBought") + "," + id);
			return Ok(GivePrize(p, t.Get(id, "item"), new Dictionary<string, object> { { "points", p.Num("integralPoints") } }));
		}

		// ---- staff level-up (PageStaffLevelUp): type_lv_up rows, reached at the player's level lv, taken once ----
		// 8909 {isGet 0} -> HttpCallBack.GetStaffLevelUpData: the time of activity 28 and each row's state (0 to take,
		// 1 taken, 2 not reached). {isGet 1, id} takes a reached row: id and its rewards ("cid&num;...").
		[Cmd("8909")]
		object StaffLevelUp(Request r)
		{
			Player p = r.Player;
			Table t = T["lv_up"];
			var taken = new List<string>(p.Str("lvUpRewards").Split(','));
			Func<string, int> state = id => taken.Contains(id) ? 1 : Level(p) >= Rate(t, id, "lv") ? 0 : 2;
			string want = r.Str("id");
			if (r.Str("isGet") == "1")
			{
				if (!t.Rows.ContainsKey(want) || state(want) != 0) return Info(taken.Contains(want) ? "reward_already_got" : "level_not_enough");
				p.Set("lvUpRewards", p.Str("lvUpRewards") + "," + want);
				var changed = new Dictionary<string, object>();
				foreach (string prize in t.Get(want, "rewards").Split(';')) GivePrize(p, prize, changed);
				return Ok(Obj("id", want, "rewards", changed));
			}
			var list = new List<object>();
			foreach (string id in t.Ids) list.Add(Obj("id", id, "state", state(id)));
			return Ok(Obj("startTime", LocalTime(eventsStart), "endTime", ActivityEnd("28"), "list", list));
		}

		// ---- red envelope (PageGetRedBag): RedBagPercent % of the diamonds spent each day of activity 21 is kept,
		// seven days, and taken on the eighth ----
		readonly Dictionary<Player, long[]> diamSpent = new Dictionary<Player, long[]>();

		// Called by Pay for each payment in diamonds. Each type_integraldraw row 1 number of diamonds spent is also a point of
		// the points draw and store, up to accumulationLottery_max points a day.
		void Spent(Player p, int amount)
		{
			long day = (Store.Now() - eventsStart) / DayMs;
			if (day >= 7) return;
			if (!diamSpent.ContainsKey(p)) diamSpent[p] = new long[7];
			diamSpent[p][day] += amount;
			int per = Rate(T["integraldraw"], "1", "number");
			if (per <= 0) return;
			EventState s = Events(p);
			long diams = p.Num("integralDiam") + amount, points = Math.Min(diams / per, Math.Max(0, T.ConstantInt("accumulationLottery_max", 0) - s.PointsToday));
			p.Set("integralDiam", diams % per);
			p.Set("integralPoints", p.Num("integralPoints") + points);
			s.PointsToday += (int)points;
		}

		// 8910 {isGet 0} -> HttpCallBack.GetRedBagData: the day of the activity (1-8), each past day's keeping (list of
		// num) and whether it was taken (state). {isGet 1} on the eighth day takes it all: rewards.
		[Cmd("8910")]
		object RedEnvelope(Request r)
		{
			Player p = r.Player;
			long[] spent;
			if (!diamSpent.TryGetValue(p, out spent)) spent = new long[7];
			int day = (int)Math.Min(8, (Store.Now() - eventsStart) / DayMs + 1), total = 0;
			var list = new List<object>();
			for (int i = 0; i < Math.Min(day, 7); i++)
			{
				int num = (int)(spent[i] * T.ConstantInt("RedBagPercent", 0) / 100);
				list.Add(Obj("num", num));
				total += num;
			}
			var data = Obj("days", day, "state", p.Str("redEnvelopeTaken").Length > 0 ? "1" : "0", "list", list);
			if (r.Str("isGet") != "1") return Ok(data);
			if (day < 8 || p.Str("redEnvelopeTaken").Length > 0) return Info("red_bag_not_open");
			p.Set("redEnvelopeTaken", "1");
			data["state"] = "1";
			data["rewards"] = GivePrize(p, "2&" + total, new Dictionary<string, object>());
			return Ok(data);
		}

		// ---- wishing pool (PageXuYuanChi): the grades of type_wishwell, one wish each ----
		readonly List<object> poolWishes = new List<object>();

		// 8922 {isGet 0} -> HttpCallBack.GetXuYuanChiData: the player's next grade, the end of activity 36 and the wishes
		// made by all players (newest first). {isGet 1}: a wish of the next grade, from its needvip, for its needdiam diamonds,
		// gives back more diamonds (getDiam: from needdiam + 1 to twice needdiam, the rule's "more"); "diam" the new total.
		[Cmd("8922")]
		object WishingPool(Request r)
		{
			Player p = r.Player;
			int grade = (int)p.Num("wishGrade") + 1;
			string g = grade.ToString();
			long end = eventsStart;
			foreach (Dictionary<string, object> a in Activities()) if ((string)a["id"] == "36") end = (long)a["endtime"];
			if (r.Str("isGet") != "1") return Ok(Obj("grade", grade, "endTime", end, "wishRecords", new List<object>(poolWishes)));
			if (!T["wishwell"].Rows.ContainsKey(g)) return Info("wish_not_open");
			if (VipLevel(p) < int.Parse(T["wishwell"].Get(g, "needvip", "0"))) return Info("请先提升VIP等级");
			int cost = int.Parse(T["wishwell"].Get(g, "needdiam", "0"));
			if (!Pay(p, "2&" + cost, new Dictionary<string, object>())) return Info("diam_not_enough");
			int won = cost + 1 + store.Roll(cost);
			p.Set("diam", p.Num("diam") + won);
			p.Set("wishGrade", grade);
			poolWishes.Insert(0, Obj("userName", p.Str("nickname"), "costDiam", cost, "wishDiam", won));
			return Ok(Obj("grade", grade + 1, "getDiam", won, "diam", p.Num("diam"), "wishRecords", new List<object>(poolWishes)));
		}
	}
}
