// Stand-in for the game server: the pay activities of PagePayActivity whose tiers are type_activity_reward rows (reward_type: the
// activity's activityId, number: the days logged, diamonds spent or recharge reached): cumulative login 8897, single-day and
// cumulative spending 8895/8896, cumulative and daily recharge 8891/8890, continuous recharge 8892 with its chest 8893;
// the recharge draw 8894 (a draw for each order paid today, its items type_raffleitem's bag of the activity's type_raffle row);
// the cornucopia 8901 (its chests bought for diamonds once the recharge reaches comucopiaRMB); the first recharge's gifts 8007
// and 8889 (type_firstPunch); the recharge's diamonds given back 8912; the happy purchase's packs 8935 (bought as the shop's);
// the team buy 8902 (type_teamBuy tiers bought for diamonds, their prizes by the server's number of buyers); the dimension
// chests 8917-8919 (opened with the keys of the cornucopia's chests bought, then one chest a day); the free stamina 2051;
// the growth fund's level rewards 8004 (type_growupFund, at the player's level and the row's VIP level). The recharge is the
// record's, which only a paid order raises (8899), so while nothing is paid a recharge tier is refused as not reached.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The tiers each player took ("type|row", "|day" added for a daily activity) and the local days it logged in (1001).
		readonly Dictionary<Player, HashSet<string>> tiersTaken = new Dictionary<Player, HashSet<string>>();
		readonly Dictionary<Player, HashSet<DateTime>> loginDays = new Dictionary<Player, HashSet<DateTime>>();
		// What each player recharged on each local day (8899, a paid order's vipExp) and the orders paid.
		readonly Dictionary<Player, Dictionary<DateTime, long>> dayRecharge = new Dictionary<Player, Dictionary<DateTime, long>>();
		readonly Dictionary<Player, Dictionary<DateTime, long>> dayOrders = new Dictionary<Player, Dictionary<DateTime, long>>();

		public void LoggedIn(Player p)
		{
			if (!loginDays.ContainsKey(p)) loginDays[p] = new HashSet<DateTime>();
			loginDays[p].Add(LocalDay(Store.Now()));
		}

		void Recharged(Player p, long amount)
		{
			AddToday(dayRecharge, p, amount);
			AddToday(dayOrders, p, 1);
		}

		static void AddToday(Dictionary<Player, Dictionary<DateTime, long>> days, Player p, long n)
		{
			if (!days.ContainsKey(p)) days[p] = new Dictionary<DateTime, long>();
			days[p][LocalDay(Store.Now())] = Today(days, p) + n;
		}

		static long Today(Dictionary<Player, Dictionary<DateTime, long>> days, Player p)
		{
			long have = 0;
			if (days.ContainsKey(p)) days[p].TryGetValue(LocalDay(Store.Now()), out have);
			return have;
		}

		long RechargedToday(Player p) { return Today(dayRecharge, p); }

		// The type_amazingActivity row of an activity type (null when none).
		string ActivityRow(string type)
		{
			foreach (string id in T["amazingActivity"].Ids) if (T["amazingActivity"].Get(id, "activityType") == type) return id;
			return null;
		}

		// The activity's window as 8000 lists it for the player (from its start, the row's time in days).
		Dictionary<string, object> ActivityTimes(Player p, string row)
		{
			double days;
			double.TryParse(T["amazingActivity"].Get(row, "time", "0"), out days);
			return Obj("startTime", LocalTime(p.RegTime), "endTime", LocalTime(p.RegTime + (long)(days * DayMs)));
		}

		// An activity's tiers as its page reads them ({key: row id or number, state}: 0 reached, 1 taken, 2 not yet), with the
		// activity's times; {isGet 1, key} takes a reached tier once, its rewards (column, "a|b|..": the set of the activity's
		// day) in rewards. reached is the player's days, diamonds or recharge; day marks a tier taken once a day.
		object Tiers(Request r, string type, long reached, string key, string notReached, string column = "rewards", string day = "")
		{
			Player p = r.Player;
			string row = ActivityRow(type);
			if (row == null) return Info("activity_over");
			Table t = T["activity_reward"];
			if (!tiersTaken.ContainsKey(p)) tiersTaken[p] = new HashSet<string>();
			HashSet<string> taken = tiersTaken[p];
			string activityId = T["amazingActivity"].Get(row, "activityId");
			Func<string, string> keyOf = id => key == "id" ? id : t.Get(id, "number");
			Func<string, int> state = id => taken.Contains(type + "|" + id + day) ? 1 : Rate(t, id, "number") <= reached ? 0 : 2;
			var data = ActivityTimes(p, row);
			if (r.Str("isGet") == "1")
			{
				string want = null;
				foreach (string id in t.Ids) if (t.Get(id, "reward_type") == activityId && keyOf(id) == r.Str(key)) want = id;
				if (want == null) return Info("param_error");
				if (state(want) != 0) return Info(state(want) == 1 ? "reward_already_got" : notReached);
				string[] sets = t.Get(want, column).Split('|');
				int curDay = (int)((Store.Now() - p.RegTime) / DayMs) + 1;
				if (sets.Length < curDay) curDay = curDay % sets.Length == 0 ? 1 : curDay % sets.Length;
				var changed = new Dictionary<string, object>();
				foreach (string prize in sets[curDay - 1].Split(';')) GivePrize(p, prize, changed);
				taken.Add(type + "|" + want + day);
				data[key] = r.Str(key);
				data["rewards"] = changed;
				Log.Write(r.Cmd + ": uid " + p.Uid + " took " + type + " tier " + want);
			}
			var list = new List<object>();
			foreach (string id in t.Ids)
				if (t.Get(id, "reward_type") == activityId) list.Add(Obj(key, keyOf(id), "state", state(id)));
			data["list"] = list;
			return Ok(data);
		}

		// 8897 {isGet, day} -> HttpCallBack.GetActivityLJDLData (PageCumulativeLanding): the tiers by the days the player logged in.
		[Cmd("8897")]
		object CumulativeLogin(Request r)
		{
			HashSet<DateTime> days;
			loginDays.TryGetValue(r.Player, out days);
			return Tiers(r, "type_ljdl", days == null ? 0 : days.Count, "day", "reward_not_reach");
		}

		// 8895 {isGet, id} -> HttpCallBack.GetActivityDRXFData (PageSingleDayConsumption): the tiers by the diamonds spent today
		// (consume), each taken once a day.
		[Cmd("8895")]
		object DaySpending(Request r)
		{
			long day = (Store.Now() - eventsStart) / DayMs, spent = 0;
			long[] days;
			if (diamSpent.TryGetValue(r.Player, out days) && day < days.Length) spent = days[day];
			var reply = (Dictionary<string, object>)Tiers(r, "type_activity_mrxf", spent, "id", "diam_not_enough", "rewards", "|" + day);
			if (reply.ContainsKey("data")) ((Dictionary<string, object>)reply["data"])["consume"] = spent;
			return reply;
		}

		// 8896 {isGet, id} -> HttpCallBack.GetActivityLJXFData (PageCumulativeConsumption): the tiers by the diamonds spent while
		// the activities run (consume).
		[Cmd("8896")]
		object Spending(Request r)
		{
			var reply = (Dictionary<string, object>)Tiers(r, "type_activity_ljxf", Points(r.Player), "id", "diam_not_enough");
			if (reply.ContainsKey("data")) ((Dictionary<string, object>)reply["data"])["consume"] = Points(r.Player);
			return reply;
		}

		// 8891 {isGet, activityId, id} -> HttpCallBack.GetActivityLJCZData (PageCumulativeCharge): the tiers by the player's
		// recharge.
		[Cmd("8891")]
		object CumulativeRecharge(Request r)
		{
			var reply = (Dictionary<string, object>)Tiers(r, "type_activity_ljcz", r.Player.Num("recharge"), "id", "recharge_not_enough");
			if (reply.ContainsKey("data")) ((Dictionary<string, object>)reply["data"])["recharge"] = r.Player.Num("recharge");
			return reply;
		}

		// 8890 {isGet, activityId, id} -> HttpCallBack.GetActivityMRCZData (PageDailyRecharge): the tiers by today's recharge, each
		// taken once a day, their rewards2 the set of the activity's day (curOpenDay).
		[Cmd("8890")]
		object DailyRecharge(Request r)
		{
			long day = (Store.Now() - r.Player.RegTime) / DayMs;
			var reply = (Dictionary<string, object>)Tiers(r, "type_activity_mrcz", RechargedToday(r.Player), "id", "recharge_not_enough", "rewards2", "|" + day);
			if (!reply.ContainsKey("data")) return reply;
			((Dictionary<string, object>)reply["data"])["recharge"] = RechargedToday(r.Player);
			((Dictionary<string, object>)reply["data"])["curOpenDay"] = day + 1;
			return reply;
		}

		// The local days on which the player recharged.
		int RechargeDays(Player p) { return dayRecharge.ContainsKey(p) ? dayRecharge[p].Count : 0; }

		// 8892 {isGet, activityId, id} -> HttpCallBack.GetActivityLXCZData (PageContinuousRecharge): the tiers by the days on which
		// the player recharged (number: the day count), today's recharge and the chest's state (chestState and bigRewardState: 0
		// not taken, 1 taken).
		[Cmd("8892")]
		object ContinuousRecharge(Request r)
		{
			var reply = (Dictionary<string, object>)Tiers(r, "type_activity_lxcz", RechargeDays(r.Player), "id", "recharge_not_enough");
			if (!reply.ContainsKey("data")) return reply;
			string chest = tiersTaken[r.Player].Contains("type_activity_lxcz|chest") ? "1" : "0";
			var data = (Dictionary<string, object>)reply["data"];
			data["days"] = RechargeDays(r.Player);
			data["dailyRecharge"] = RechargedToday(r.Player);
			data["chestState"] = chest;
			reply["bigRewardState"] = chest;
			return reply;
		}

		// 8893 {activityId} -> HttpCallBack.GetLXCZChestRewardData: the chest (the first tier's rewards1), once, when the days
		// recharged reach the number of tiers.
		[Cmd("8893")]
		object ContinuousRechargeChest(Request r)
		{
			Player p = r.Player;
			string row = ActivityRow("type_activity_lxcz");
			if (row == null) return Info("activity_over");
			Table t = T["activity_reward"];
			var tiers = new List<string>();
			foreach (string id in t.Ids) if (t.Get(id, "reward_type") == T["amazingActivity"].Get(row, "activityId")) tiers.Add(id);
			if (!tiersTaken.ContainsKey(p)) tiersTaken[p] = new HashSet<string>();
			if (tiersTaken[p].Contains("type_activity_lxcz|chest")) return Info("reward_already_got");
			if (tiers.Count == 0 || RechargeDays(p) < tiers.Count) return Info("recharge_not_enough");
			tiersTaken[p].Add("type_activity_lxcz|chest");
			var changed = new Dictionary<string, object>();
			GivePrize(p, t.Get(tiers[0], "rewards1"), changed);
			Log.Write("8893: uid " + p.Uid + " took the continuous recharge's chest");
			return Ok(Obj("rewards", changed));
		}

		// The recharge draws: the server's record (nickname, rewards "cid:num", time) and each player's draws of the day.
		readonly List<object> luckDrawRecords = new List<object>();
		readonly Dictionary<Player, KeyValuePair<DateTime, List<object>>> luckDraws = new Dictionary<Player, KeyValuePair<DateTime, List<object>>>();

		// 8894 {isGet 0} -> HttpCallBack.GetActivityLuckDrawData (PageLuckDraw): the items drawn today (ids; count of them), the
		// draws earned (totalCount: the orders paid today), today's recharge, the times and the server's records. {isGet 1, id}
		// draws the item the page stopped on, which must be of the bag (bags1 of the activity's type_raffle row), while a draw
		// is left and daily_luck_draw_number is not reached: its rewards.
		[Cmd("8894")]
		object LuckDraw(Request r)
		{
			Player p = r.Player;
			string row = ActivityRow("type_raffle");
			if (row == null) return Info("activity_over");
			if (!luckDraws.ContainsKey(p) || luckDraws[p].Key != LocalDay(Store.Now()))
				luckDraws[p] = new KeyValuePair<DateTime, List<object>>(LocalDay(Store.Now()), new List<object>());
			List<object> drawn = luckDraws[p].Value;
			var data = ActivityTimes(p, row);
			if (r.Str("isGet") == "1")
			{
				string bag = T["raffle"].Get(T["amazingActivity"].Get(row, "activityId"), "bags1"), id = r.Str("id");
				if (T["raffleitem"].Get(id, "bags") != bag || Rate(T["raffleitem"], id, "rate") <= 0) return Info("param_error");
				if (drawn.Count >= Today(dayOrders, p) || drawn.Count >= T.ConstantInt("daily_luck_draw_number", 0)) return Info("recharge_not_enough");
				string[] item = T["raffleitem"].Get(id, "item").Split('&');
				data["rewards"] = GivePrize(p, item[0] + "&" + item[1], new Dictionary<string, object>());
				drawn.Add(id);
				luckDrawRecords.Insert(0, Obj("nickname", p.Str("nickname"), "rewards", item[0] + ":" + item[1], "time", LocalTime(Store.Now())));
				data["id"] = id;
				Log.Write("8894: uid " + p.Uid + " drew " + id);
			}
			else data["ids"] = new List<object>(drawn);
			data["count"] = drawn.Count;
			data["totalCount"] = Today(dayOrders, p);
			data["recharge"] = RechargedToday(p);
			data["records"] = new List<object>(luckDrawRecords);
			return Ok(data);
		}

		// The cornucopia's chests each player bought and the day each last gave its daily rewards.
		readonly Dictionary<Player, Dictionary<string, DateTime>> chests = new Dictionary<Player, Dictionary<string, DateTime>>();

		// 8901 {isGet 0} -> HttpCallBack.GetActivityJBPData (PageComucopia): each type_cornucopia chest's state (3 until the recharge
		// reaches comucopiaRMB, 2 to buy, 0 bought with its daily rewards to take, 1 taken today), the times and the recharge.
		// {isGet 1, id} buys a chest for its cost: its rewards, the diamonds left (diam); {isGet 2, id} takes a bought chest's
		// dailyRewards once a day.
		[Cmd("8901")]
		object Cornucopia(Request r)
		{
			Player p = r.Player;
			string row = ActivityRow("type_cornucopia");
			if (row == null) return Info("activity_over");
			Table t = T["cornucopia"];
			if (!chests.ContainsKey(p)) chests[p] = new Dictionary<string, DateTime>();
			Dictionary<string, DateTime> bought = chests[p];
			Func<string, int> state = id => !bought.ContainsKey(id) ? (p.Num("recharge") >= T.ConstantInt("comucopiaRMB", 0) ? 2 : 3)
				: bought[id] == LocalDay(Store.Now()) ? 1 : 0;
			var data = ActivityTimes(p, row);
			string want = r.Str("id");
			if (r.Str("isGet") == "1" || r.Str("isGet") == "2")
			{
				if (!t.Rows.ContainsKey(want)) return Info("param_error");
				var changed = new Dictionary<string, object>();
				if (r.Str("isGet") == "1")
				{
					if (state(want) != 2) return Info(state(want) == 3 ? "recharge_not_enough" : "reward_already_got");
					if (!Pay(p, t.Get(want, "cost"), changed)) return Info("diam_not_enough");
					bought[want] = DateTime.MinValue;
					foreach (string prize in t.Get(want, "rewards").Split(',')) GivePrize(p, prize, changed);
					data["diam"] = p.Num("diam");
				}
				else
				{
					if (state(want) != 0) return Info(state(want) == 1 ? "reward_already_got" : "param_error");
					bought[want] = LocalDay(Store.Now());
					foreach (string prize in t.Get(want, "dailyRewards").Split(',')) GivePrize(p, prize, changed);
				}
				data["id"] = want;
				data["rewards"] = changed;
				Log.Write("8901: uid " + p.Uid + (r.Str("isGet") == "1" ? " bought chest " : " took chest ") + want);
			}
			var list = new List<object>();
			foreach (string id in t.Ids) list.Add(Obj("id", id, "state", state(id)));
			data["list"] = list;
			data["recharge"] = p.Num("recharge");
			return Ok(data);
		}

		// A type_firstPunch gift's state: 1 taken, 0 reached (the record's recharge, in tenths as PageNewFirstPay reads it), 2 not.
		int FirstPayState(Player p, string id)
		{
			if (!tiersTaken.ContainsKey(p)) tiersTaken[p] = new HashSet<string>();
			if (tiersTaken[p].Contains("type_firstPunch|" + id)) return 1;
			return p.Num("recharge") > 0 && p.Num("recharge") / 10 >= Rate(T["firstPunch"], id, "recharge") ? 0 : 2;
		}

		// Takes a reached gift once; null, or the refusal.
		Dictionary<string, object> TakeFirstPay(Player p, string id, Dictionary<string, object> changed)
		{
			if (!T["firstPunch"].Rows.ContainsKey(id)) return Info("param_error");
			if (FirstPayState(p, id) != 0) return Info(FirstPayState(p, id) == 1 ? "reward_already_got" : "recharge_not_enough");
			tiersTaken[p].Add("type_firstPunch|" + id);
			foreach (string prize in T["firstPunch"].Get(id, "rewards").Split(';')) GivePrize(p, prize, changed);
			Log.Write("uid " + p.Uid + " took the first recharge's gift " + id);
			return null;
		}

		// 8007 {isGet} -> HttpCallBack.GetFirstPayData (PageFirstPay): the first gift's result (0 nothing paid, 1 to take, 2 taken);
		// isGet 1 takes it: rewards.
		[Cmd("8007")]
		object FirstPay(Request r)
		{
			var data = new Dictionary<string, object>();
			if (r.Str("isGet") == "1")
			{
				var changed = new Dictionary<string, object>();
				Dictionary<string, object> refused = TakeFirstPay(r.Player, "1", changed);
				if (refused != null) return refused;
				data["rewards"] = changed;
			}
			int state = FirstPayState(r.Player, "1");
			data["result"] = state == 0 ? 1 : state == 1 ? 2 : 0;
			return Ok(data);
		}

		// 8889 {isGet 0} -> HttpCallBack.GetNewFirstPayData (PageNewFirstPay): each gift's state (list); {isGet 1, id} takes one:
		// id and rewards.
		[Cmd("8889")]
		object NewFirstPay(Request r)
		{
			if (r.Str("isGet") == "1")
			{
				var changed = new Dictionary<string, object>();
				Dictionary<string, object> refused = TakeFirstPay(r.Player, r.Str("id"), changed);
				return refused ?? Ok(Obj("id", r.Str("id"), "rewards", changed));
			}
			var list = new List<object>();
			foreach (string id in T["firstPunch"].Ids) list.Add(Obj("id", id, "state", FirstPayState(r.Player, id)));
			return Ok(Obj("list", list));
		}

		// The diamonds each player got back.
		readonly Dictionary<Player, long> rechargeFetched = new Dictionary<Player, long>();

		// 8912 {isGet 0} -> HttpCallBack.GetRechargeBenefitsData (PageRechargeBenefits): the diamonds recharged (the record's
		// recharge) and those given back (fetched), with the times; {isGet 1} gives back the rest: rewards.
		[Cmd("8912")]
		object RechargeBenefits(Request r)
		{
			Player p = r.Player;
			string row = ActivityRow("recharge_benefits");
			if (row == null) return Info("activity_over");
			var data = ActivityTimes(p, row);
			long fetched;
			rechargeFetched.TryGetValue(p, out fetched);
			if (r.Str("isGet") == "1")
			{
				long rest = p.Num("recharge") - fetched;
				if (rest <= 0) return Info("recharge_not_enough");
				rechargeFetched[p] = fetched = p.Num("recharge");
				data["rewards"] = GivePrize(p, "2&" + rest, new Dictionary<string, object>());
				Log.Write("8912: uid " + p.Uid + " got back " + rest + " diamonds");
			}
			data["recharge"] = p.Num("recharge");
			data["fetched"] = fetched;
			return Ok(data);
		}

		// 8935 -> HttpCallBack.GetHappyPurchaseData (PageHappyPurchase): each type_iap pack of type 5 with whether it may be bought
		// (oneBuyState 1: no paid purchase of it yet). The packs are bought through the diamond shop's orders (8898/8899).
		[Cmd("8935")]
		object HappyPurchase(Request r)
		{
			var list = new List<object>();
			foreach (string id in T["iap"].Ids)
				if (T["iap"].Get(id, "type") == "5")
					list.Add(Obj("id", id, "oneBuyState", PurchasesOf(r.Player).Exists(b => b["cid"].ToString() == id) ? "0" : "1"));
			return Ok(Obj("buyInfos", list));
		}

		// The team buy's buyers of each tier (the server's) and the prizes each player took ("tier|index").
		readonly Dictionary<string, List<Player>> teamBuyers = new Dictionary<string, List<Player>>();
		readonly Dictionary<Player, HashSet<string>> teamPrizes = new Dictionary<Player, HashSet<string>>();

		// 8902 {isGet 0} -> HttpCallBack.GetTeamBuyData (PageTeamBuy): each type_teamBuy tier's state (1 bought), buyers (buyNum) and
		// its numprize prizes' states (fetchState: 0 to take, 1 taken, 2 not yet), with the times. {isGet 1, id} buys a tier for
		// its buydiam diamonds: its rewards, diam; {isGet 2, id, index} takes a prize of a tier bought whose buyers reach its number.
		[Cmd("8902")]
		object TeamBuy(Request r)
		{
			Player p = r.Player;
			string row = ActivityRow("type_grouponrewards");
			if (row == null) return Info("activity_over");
			Table t = T["teamBuy"];
			foreach (string id in t.Ids) if (!teamBuyers.ContainsKey(id)) teamBuyers[id] = new List<Player>();
			if (!teamPrizes.ContainsKey(p)) teamPrizes[p] = new HashSet<string>();
			Func<string, int, string> prize = (id, i) => teamPrizes[p].Contains(id + "|" + i) ? "1"
				: teamBuyers[id].Contains(p) && teamBuyers[id].Count >= Int(t.Get(id, "numprize").Split(',')[i].Split('&')[0]) ? "0" : "2";
			var data = ActivityTimes(p, row);
			string want = r.Str("id");
			if (r.Str("isGet") == "1")
			{
				if (!t.Rows.ContainsKey(want)) return Info("param_error");
				if (teamBuyers[want].Contains(p)) return Info("reward_already_got");
				var changed = new Dictionary<string, object>();
				if (!Pay(p, "2&" + t.Get(want, "buydiam"), changed)) return Info("diam_not_enough");
				teamBuyers[want].Add(p);
				foreach (string item in t.Get(want, "rewards").Split(',')) GivePrize(p, item, changed);
				data["rewards"] = changed;
				data["diam"] = p.Num("diam");
				Log.Write("8902: uid " + p.Uid + " bought team buy " + want);
			}
			else if (r.Str("isGet") == "2")
			{
				int index = Int(r.Str("index"));
				if (!t.Rows.ContainsKey(want) || index < 0 || index >= t.Get(want, "numprize").Split(',').Length) return Info("param_error");
				if (prize(want, index) != "0") return Info(prize(want, index) == "1" ? "reward_already_got" : "reward_not_reach");
				teamPrizes[p].Add(want + "|" + index);
				string[] item = t.Get(want, "numprize").Split(',')[index].Split('&');
				data["rewards"] = GivePrize(p, item[1] + "&" + item[2], new Dictionary<string, object>());
				Log.Write("8902: uid " + p.Uid + " took team buy " + want + "'s prize " + index);
			}
			var list = new List<object>();
			foreach (string id in t.Ids)
			{
				var states = new List<string>();
				for (int i = 0; i < t.Get(id, "numprize").Split(',').Length; i++) states.Add(prize(id, i));
				list.Add(Obj("state", teamBuyers[id].Contains(p) ? 1 : 0, "buyNum", teamBuyers[id].Count, "fetchState", string.Join(",", states)));
			}
			data["list"] = list;
			return Ok(data);
		}

		// The day each player opened the dimension chests (its keys spent) and the chests it took.
		readonly Dictionary<Player, DateTime> dimensionOpened = new Dictionary<Player, DateTime>();

		// The dimension's state as its page reads it: the keys (comucopiaKey: a cornucopia chest bought is a key), isLock (0 until
		// opened, 1 opened) and infos: the activity's type_activity_reward rows, the n-th given on the n-th day from the opening
		// (state 1 to take, 2 taken, 0 not yet).
		object Dimension(Player p, Dictionary<string, object> changed)
		{
			string row = ActivityRow("type_dimensionGift");
			if (row == null) return Info("activity_over");
			if (!tiersTaken.ContainsKey(p)) tiersTaken[p] = new HashSet<string>();
			int keys = (chests.ContainsKey(p) ? chests[p].Count : 0) - (dimensionOpened.ContainsKey(p) ? T.ConstantInt("boxDimension_keyNumber", 0) : 0);
			var data = ActivityTimes(p, row);
			var infos = new List<object>();
			int n = 0;
			foreach (string id in T["activity_reward"].Ids)
				if (T["activity_reward"].Get(id, "reward_type") == T["amazingActivity"].Get(row, "activityId"))
				{
					bool due = dimensionOpened.ContainsKey(p) && (LocalDay(Store.Now()) - dimensionOpened[p]).TotalDays >= n++;
					infos.Add(Obj("rewardId", id, "state", tiersTaken[p].Contains("type_dimensionGift|" + id) ? 2 : due ? 1 : 0));
				}
			data["comucopiaKey"] = keys;
			data["isLock"] = dimensionOpened.ContainsKey(p) ? "1" : "0";
			data["infos"] = infos;
			if (changed != null) data["rewards"] = changed;
			return Ok(data);
		}

		// 8917 -> HttpCallBack.OpenBoxDimensionData (PageBoxDimension): the dimension's state.
		[Cmd("8917")]
		object DimensionChests(Request r) { return Dimension(r.Player, null); }

		// 8918 -> HttpCallBack.OpenBoxDimensionLock: opens the chests for boxDimension_keyNumber keys, once.
		[Cmd("8918")]
		object OpenDimension(Request r)
		{
			Player p = r.Player;
			int keys = chests.ContainsKey(p) ? chests[p].Count : 0;
			if (dimensionOpened.ContainsKey(p)) return Info("reward_already_got");
			if (keys < T.ConstantInt("boxDimension_keyNumber", 0)) return Info("props_not_enough");
			dimensionOpened[p] = LocalDay(Store.Now());
			Log.Write("8918: uid " + p.Uid + " opened the dimension chests");
			return Dimension(p, null);
		}

		// 8919 {rewardId} -> HttpCallBack.GetBoxDimensionReward: a chest of the day reached, once: its rewards ("cid&n,...").
		[Cmd("8919")]
		object DimensionChest(Request r)
		{
			Player p = r.Player;
			var state = (Dictionary<string, object>)((Dictionary<string, object>)Dimension(p, null))["data"];
			object chest = ((List<object>)state["infos"]).Find(c => (string)((Dictionary<string, object>)c)["rewardId"] == r.Str("rewardId"));
			if (chest == null) return Info("param_error");
			int at = (int)((Dictionary<string, object>)chest)["state"];
			if (at != 1) return Info(at == 2 ? "reward_already_got" : "reward_not_reach");
			tiersTaken[p].Add("type_dimensionGift|" + r.Str("rewardId"));
			var changed = new Dictionary<string, object>();
			foreach (string prize in T["activity_reward"].Get(r.Str("rewardId"), "rewards").Split(',')) GivePrize(p, prize, changed);
			Log.Write("8919: uid " + p.Uid + " took dimension chest " + r.Str("rewardId"));
			return Dimension(p, changed);
		}

		// The free stamina's hours (local, from-to), as PageGetPower shows them, and its amount, as its tip says.
		static readonly int[][] powerHours = { new[] { 12, 14 }, new[] { 17, 19 }, new[] { 21, 22 } };
		const int FreePower = 60;
		readonly Dictionary<Player, long> powerTaken = new Dictionary<Player, long>();

		// 2051 {isGet 0} -> HttpCallBack.GetPowerData (PageGetPower): the last take (fetchPowerTime) and whether its stamina pack
		// (type_iap 15) may still be bought (OneBuyPowerState 1). {isGet 1} gives FreePower stamina once in each of the hours.
		[Cmd("2051")]
		object FreeStamina(Request r)
		{
			Player p = r.Player;
			var data = Obj("OneBuyPowerState", PurchasesOf(p).Exists(b => b["cid"].ToString() == "15") ? "0" : "1");
			if (r.Str("isGet") == "1")
			{
				DateTime now = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(Store.Now()).ToLocalTime();
				long taken;
				powerTaken.TryGetValue(p, out taken);
				DateTime last = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(taken).ToLocalTime();
				int[] hours = Array.Find(powerHours, h => now.Hour >= h[0] && now.Hour < h[1]);
				if (hours == null) return Info("get_power_not_time");
				if (last.Date == now.Date && last.Hour >= hours[0]) return Info("reward_already_got");
				p.Set("power", p.Num("power") + FreePower);
				powerTaken[p] = Store.Now();
				data["power"] = p.Num("power");
				Log.Write("2051: uid " + p.Uid + " took " + FreePower + " stamina");
			}
			long at;
			powerTaken.TryGetValue(p, out at);
			data["fetchPowerTime"] = at;
			return Ok(data);
		}

		// 8004 {isGet 0, activityId} -> HttpCallBack.GetGowupFundData (PageGowupFund): the levels taken of that fund (a list of lv);
		// {isGet 1, lv, activityId} takes a type_growupFund row of the fund, once, when the player's level and VIP level reach it:
		// lv and rewards.
		[Cmd("8004")]
		object GrowthFund(Request r)
		{
			Player p = r.Player;
			Table t = T["growupFund"];
			string fund = r.Str("activityId"), lv = r.Str("lv");
			if (!tiersTaken.ContainsKey(p)) tiersTaken[p] = new HashSet<string>();
			if (r.Str("isGet") != "1")
			{
				var list = new List<object>();
				foreach (string id in t.Ids) if (t.Get(id, "activityId") == fund && tiersTaken[p].Contains("type_gowupFund|" + id)) list.Add(Obj("lv", id));
				return Ok(list);
			}
			if (!t.Rows.ContainsKey(lv) || t.Get(lv, "activityId") != fund) return Info("param_error");
			if (tiersTaken[p].Contains("type_gowupFund|" + lv)) return Info("已领取");
			if (Int(lv) > Level(p)) return Info("等级不足");
			if (Rate(t, lv, "viplv") > Vip(p)) return Info("请先提升VIP等级");
			tiersTaken[p].Add("type_gowupFund|" + lv);
			var changed = new Dictionary<string, object>();
			foreach (string prize in t.Get(lv, "reward").Split(';')) GivePrize(p, prize, changed);
			Log.Write("8004: uid " + p.Uid + " took the growth fund's level " + lv);
			return Ok(Obj("lv", lv, "rewards", changed));
		}
	}
}
