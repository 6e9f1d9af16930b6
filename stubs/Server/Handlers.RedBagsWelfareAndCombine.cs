// Stand-in for the game server: more lobby mini-events: red-bag sharing 8927-8931, time lucky 8911,
// seven good manners 8913, integral gift 8925, server welfare 8926, combine-server gifts 8936 and exchange 7329-7331.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// ---- red-bag sharing (PageRedBagManage, PageSendRedBag): bags of gold (type 0) or diamonds (type 1) that any
		// player of the server sends, in sendNum parts, random (receiveType 1) or equal (0); each other player takes one part ----
		class ShareBag
		{
			public string Id, Type;
			public Player Sender;
			public int Amount, Num;
			public bool Random;
			public List<Player> Takers = new List<Player>();
			public List<int> Parts = new List<int>();
		}

		readonly List<ShareBag> shareBags = new List<ShareBag>();

		// A part of what is left of a bag: random around the mean of the parts left, at least one each; the last takes all.
		int RedBagPart(int left, int parts)
		{
			return parts <= 1 ? left : Math.Min(left - parts + 1, 1 + redBagRandom.Next(Math.Max(1, 2 * left / parts)));
		}

		static int Sum(List<int> parts) { int s = 0; foreach (int n in parts) s += n; return s; }

		// What each sender gave in bags of a type, the most first.
		List<KeyValuePair<Player, int>> BagRanks(string type)
		{
			var sums = new Dictionary<Player, int>();
			foreach (ShareBag b in shareBags)
				if (b.Type == type) { int n; sums.TryGetValue(b.Sender, out n); sums[b.Sender] = n + b.Amount; }
			var list = new List<KeyValuePair<Player, int>>(sums);
			list.Sort((a, b) => b.Value.CompareTo(a.Value));
			return list;
		}

		bool CanTake(ShareBag b, Player p) { return b.Sender != p && !b.Takers.Contains(p) && b.Takers.Count < b.Num; }

		Dictionary<string, object> BagView(ShareBag b, Player p)
		{
			var records = new List<object>();
			for (int i = 0; i < b.Takers.Count; i++) records.Add(Obj("receiveName", b.Takers[i].Str("nickname"), "receiveAmount", b.Parts[i]));
			return Obj("redBagId", b.Id, "sendName", b.Sender.Str("nickname"), "type", b.Type, "receiveMax", b.Num, "receiveNum", b.Takers.Count,
				"canReceive", CanTake(b, p) ? "1" : "0", "receiveRecords", records);
		}

		// A page of a list, with hasNextPage as the paging reads it.
		static Dictionary<string, object> BagPage(List<object> all, Request r, string key)
		{
			int index, length;
			int.TryParse(r.Str("index"), out index);
			if (!int.TryParse(r.Str("length"), out length) || length <= 0) length = 4;
			int from = Math.Min(all.Count, index * length);
			return Obj("hasNextPage", all.Count > from + length ? "1" : "0", key, all.GetRange(from, Math.Min(length, all.Count - from)));
		}

		// 8927 {isGet 0} -> HttpCallBack.SendRedBagData: the kings (who sent the most gold, diamonds), the diamonds the player may
		// send in bags (redBagDiam: diamonds bought while the activity runs, less those sent; the billing stand-in never pays, so
		// none), the gold and whether a bag waits (redRemind). {isGet 1, type, sendAmount, sendNum, receiveType} sends a bag of
		// at least 50000 gold or 100 diamonds in 5-50 parts, paid from the gold or the diamonds it may send.
		[Cmd("8927")]
		object RedShare(Request r)
		{
			Player p = r.Player;
			string success = null;
			if (r.Str("isGet") == "1")
			{
				string type = r.Str("type");
				int amount = Int(r.Str("sendAmount")), num = Int(r.Str("sendNum"));
				if ((type != "0" && type != "1") || num < 5 || num > 50 || amount < (type == "0" ? 50000 : 100)) return Info("param_error");
				string field = type == "0" ? "gold" : "redBagDiam";
				if (p.Num(field) < amount) return Info(type == "0" ? "gold_not_enough" : "diam_not_enough");
				if (r.Str("receiveType") == "0") amount -= amount % num;
				p.Set(field, p.Num(field) - amount);
				shareBags.Add(new ShareBag { Id = (shareBags.Count + 1).ToString(), Type = type, Sender = p, Amount = amount, Num = num, Random = r.Str("receiveType") == "1" });
				success = "红包发送成功";
				Log.Write("8927: uid " + p.Uid + " sent a bag of " + amount + (type == "0" ? " gold" : " diamonds") + " in " + num);
			}
			var gold = BagRanks("0");
			var diam = BagRanks("1");
			var data = Obj("goldKing", gold.Count > 0 ? gold[0].Key.Str("nickname") : "", "goldKingHead", gold.Count > 0 ? gold[0].Key.Str("head") : "",
				"diamKing", diam.Count > 0 ? diam[0].Key.Str("nickname") : "", "diamKingHead", diam.Count > 0 ? diam[0].Key.Str("head") : "",
				"redDiam", p.Num("redBagDiam"), "redGold", p.Num("gold"), "redRemind", shareBags.Exists(b => CanTake(b, p)) ? "1" : "0");
			if (success != null) data["success"] = success;
			return Ok(data);
		}

		// 8928 {index, length} -> HttpCallBack.GrabRedBagData: a page of the bags sent, newest first.
		[Cmd("8928")]
		object RedShareList(Request r)
		{
			var all = new List<object>();
			for (int i = shareBags.Count - 1; i >= 0; i--) all.Add(BagView(shareBags[i], r.Player));
			return Ok(BagPage(all, r, "redBags"));
		}

		// 8929 {redBagId} -> HttpCallBack.GrabRBGetReward: the player takes a part of another's bag, once: rewards (the new total).
		[Cmd("8929")]
		object RedShareTake(Request r)
		{
			Player p = r.Player;
			ShareBag b = shareBags.Find(x => x.Id == r.Str("redBagId"));
			if (b == null || !CanTake(b, p)) return Info(b != null && b.Sender == p ? "red_bag_own" : b != null && b.Takers.Contains(p) ? "red_bag_received" : "red_bag_empty");
			int left = b.Amount - Sum(b.Parts), parts = b.Num - b.Takers.Count;
			int amount = b.Random ? RedBagPart(left, parts) : b.Amount / b.Num;
			b.Takers.Add(p);
			b.Parts.Add(amount);
			var changed = new Dictionary<string, object>();
			GiveItem(p, b.Type == "0" ? "1" : "2", amount, changed);
			Log.Write("8929: uid " + p.Uid + " took " + amount + " of bag " + b.Id);
			return Ok(Obj("rewards", changed));
		}

		// 8930 {isGet 0|1, index, length} -> HttpCallBack.GetMyRedBagData: the parts the player took (receiveRedBags) or the
		// bags it sent with who took them (sendRedBags), newest first.
		[Cmd("8930")]
		object MyRedShare(Request r)
		{
			Player p = r.Player;
			var all = new List<object>();
			for (int i = shareBags.Count - 1; i >= 0; i--)
			{
				ShareBag b = shareBags[i];
				if (r.Str("isGet") == "1" && b.Sender == p) all.Add(BagView(b, p));
				int mine = b.Takers.IndexOf(p);
				if (r.Str("isGet") != "1" && mine >= 0) all.Add(Obj("userName", b.Sender.Str("nickname"), "type", b.Type, "amount", b.Parts[mine]));
			}
			return Ok(BagPage(all, r, r.Str("isGet") == "1" ? "sendRedBags" : "receiveRedBags"));
		}

		// 8931 {type} -> HttpCallBack.GetRedBagRankData: the senders of gold (type 0) or diamond bags by what they sent, the
		// player's rank (-1 when it sent none) and what it sent.
		[Cmd("8931")]
		object RedShareRanks(Request r)
		{
			string type = r.Str("type") == "0" ? "0" : "1";
			var ranks = BagRanks(type);
			var list = new List<object>();
			int mine = -1, sent = 0;
			for (int i = 0; i < ranks.Count; i++)
			{
				list.Add(Obj("head", ranks[i].Key.Str("head"), "nickName", ranks[i].Key.Str("nickname"), "sendMoney", ranks[i].Value));
				if (ranks[i].Key == r.Player) { mine = i + 1; sent = ranks[i].Value; }
			}
			return Ok(Obj("myRank", mine, "mySendMoney", sent, type == "0" ? "goldRanks" : "diamRanks", list));
		}

		// ---- time lucky (PageTimeLucky, activity 24): each pick of a diamond box (PageLucky) while the activity runs is a
		// point; the players rank by points (type_timeLuckyReward shows the rank rewards), and each type_rafflePoint_terRewards
		// row pays its rewards1 once its points are reached ----
		long ActivityEndMs(string id)
		{
			foreach (Dictionary<string, object> a in Activities()) if ((string)a["id"] == id) return (long)a["endtime"];
			return eventsStart;
		}

		// Called by the draws (7001) with the picks of a diamond box.
		void TimeLuckyPoints(Player p, int picks)
		{
			if (Store.Now() < ActivityEndMs("24")) p.Set("rafflePoint", p.Num("rafflePoint") + picks);
		}

		// 8911 {isGet 0} -> HttpCallBack.GetTimeLuckyData: the activity's times, the ranks, the player's rank and points and
		// each stage's state (0 not reached, 1 to take, 2 taken). {isGet 1, index} takes a reached stage: rewards.
		[Cmd("8911")]
		object TimeLucky(Request r)
		{
			Player p = r.Player;
			Table stages = T["rafflePoint_terRewards"];
			var taken = new List<string>(p.Str("rafflePointTaken").Split(','));
			Func<string, int> state = id => taken.Contains(id) ? 2 : p.Num("rafflePoint") >= Rate(stages, id, "point") ? 1 : 0;
			var data = Obj("startTime", eventsStart, "endTime", ActivityEndMs("24"), "curRafflePoint", p.Num("rafflePoint"));
			if (r.Str("isGet") == "1")
			{
				string index = r.Str("index");
				if (!stages.Rows.ContainsKey(index) || state(index) != 1) return Info(taken.Contains(index) ? "reward_already_got" : "integral_not_enough");
				p.Set("rafflePointTaken", p.Str("rafflePointTaken") + "," + index);
				var changed = new Dictionary<string, object>();
				foreach (string prize in stages.Get(index, "rewards1").Split(';')) GivePrize(p, prize, changed);
				data["rewards"] = changed;
				Log.Write("8911: uid " + p.Uid + " took stage " + index);
			}
			var players = new List<Player>(store.PlayersByUid.Values);
			players.RemoveAll(x => x.Num("rafflePoint") <= 0);
			players.Sort((a, b) => b.Num("rafflePoint").CompareTo(a.Num("rafflePoint")));
			var ranks = new List<object>();
			for (int i = 0; i < players.Count; i++)
			{
				ranks.Add(Obj("rank", i + 1, "nickName", players[i].Str("nickname"), "rafflePoint", players[i].Num("rafflePoint")));
				if (players[i] == p) data["curRank"] = i + 1;
			}
			data["allRankInfos"] = ranks;
			var grades = new List<object>();
			for (int i = 1; stages.Rows.ContainsKey(i.ToString()); i++) grades.Add(Obj("state", state(i.ToString())));
			data["gradeInfos"] = grades;
			return Ok(data);
		}

		// ---- seven good manners (PageSevenGoodManners): the type_SevenPrize rows of the player's first seven days; tab 1 a
		// gift to take, 2 and 3 tasks taken once done number times, 4 a pack bought for number diamonds, 5 the VIP shop ----
		// 8913 {isGet 0, day} -> HttpCallBack.GetDailyBenefitsData: the day reached (currDay, from the player's start), the days
		// with a gift to take (remind) and the rows of the day asked (day -1: the day reached) with their state (0 to take or
		// buy, 1 taken, 2 not yet). {isGet 1, id, day} takes or buys a row of a day reached, once: id and rewards.
		[Cmd("8913")]
		object SevenGoodManners(Request r)
		{
			Player p = r.Player;
			Table t = T["SevenPrize"];
			int reached = (int)Math.Min(7, (Store.Now() - p.RegTime) / DayMs + 1);
			var taken = new List<string>(p.Str("sevenTaken").Split(','));
			// A task row (tabs 2 and 3): its type is a type_dailyTask functionId, currNum the times done since the start; under
			// its number it is under way (3).
			Func<string, int> currNum = id => { int n; return Ever(p).TryGetValue(t.Get(id, "type"), out n) ? n : 0; };
			Func<string, bool> task = id => t.Get(id, "tab") == "2" || t.Get(id, "tab") == "3";
			Func<string, int> state = id => taken.Contains(id) ? 1 : Rate(t, id, "dayTime") > reached ? 2 : task(id) && currNum(id) < Rate(t, id, "number") ? 3 : 0;
			string day = Int(r.Str("day")) > 0 ? r.Str("day") : reached.ToString();
			var data = Obj("currDay", reached);
			if (r.Str("isGet") == "1")
			{
				string id = r.Str("id");
				if (!t.Rows.ContainsKey(id) || state(id) != 0) return Info(taken.Contains(id) ? "reward_already_got" : state(id) == 3 ? "task_not_finish" : "time_not_reached");
				var changed = new Dictionary<string, object>();
				if (t.Get(id, "tab") == "4" || t.Get(id, "tab") == "5")
				{
					if (t.Get(id, "tab") == "5" && VipLevel(p) < 1) return Info("请先提升VIP等级");
					if (!Pay(p, "2&" + t.Get(id, "number", "0"), changed)) return Info("diam_not_enough");
				}
				p.Set("sevenTaken", p.Str("sevenTaken") + "," + id);
				taken.Add(id);
				foreach (string prize in t.Get(id, "reward").Split(',')) GivePrize(p, prize, changed);
				data["id"] = id;
				data["rewards"] = changed;
				Log.Write("8913: uid " + p.Uid + " took " + id);
			}
			var list = new List<object>();
			var remind = new List<object>();
			foreach (string id in t.Ids)
			{
				if (t.Get(id, "dayTime") == day) list.Add(Obj("id", id, "state", state(id), "currNum", task(id) ? currNum(id) : 0));
				if (t.Get(id, "tab") == "1" && state(id) == 0 && !remind.Contains(t.Get(id, "dayTime"))) remind.Add(t.Get(id, "dayTime"));
			}
			data["list"] = list;
			data["remind"] = remind;
			return Ok(data);
		}

		// ---- integral gift (PageIntegralGift, activity 37) and server welfare (PageServerWelfare, activity 38): a player's
		// points are the diamonds it spent while the activities run (Spent) ----
		long Points(Player p)
		{
			long[] spent;
			long sum = 0;
			if (diamSpent.TryGetValue(p, out spent)) foreach (long d in spent) sum += d;
			return sum;
		}

		// The players of the server by points, the most first (none without points).
		List<Player> ByPoints()
		{
			var players = new List<Player>(diamSpent.Keys);
			players.RemoveAll(x => Points(x) <= 0);
			players.Sort((a, b) => Points(b).CompareTo(Points(a)));
			return players;
		}

		// Who took each day's first prize (type_pointGift_firstReward gradeId -> player): the first of the ranks once the
		// row's day has passed since the start; its firstReward is given then.
		readonly Dictionary<string, Player> firstPrizes = new Dictionary<string, Player>();

		// 8925 -> HttpCallBack.GetIntegralGiftData: the activity's times, the ranks (type_pointGift_rankReward shows their
		// rewards), the player's rank and points and the day prizes given (receiveGrades).
		[Cmd("8925")]
		object IntegralGift(Request r)
		{
			Player p = r.Player;
			var ranks = ByPoints();
			Table first = T["pointGift_firstReward"];
			foreach (string id in first.Ids)
				if (!firstPrizes.ContainsKey(id) && ranks.Count > 0 && Store.Now() >= eventsStart + Rate(first, id, "day") * DayMs)
				{
					firstPrizes[id] = ranks[0];
					foreach (string prize in first.Get(id, "firstReward").Split(',')) GivePrize(ranks[0], prize, new Dictionary<string, object>());
				}
			var list = new List<object>();
			for (int i = 0; i < ranks.Count; i++) list.Add(Obj("rank", i + 1, "userName", ranks[i].Str("nickname"), "consumeValue", Points(ranks[i])));
			var grades = new List<object>();
			foreach (var kv in firstPrizes) grades.Add(Obj("gradeId", kv.Key, "receiveName", kv.Value.Str("nickname")));
			var data = Obj("startTime", eventsStart, "endTime", ActivityEndMs("37"), "ranks", list, "receiveGrades", grades);
			if (ranks.Contains(p)) { data["myRank"] = ranks.IndexOf(p) + 1; data["myConsumeValue"] = Points(p); }
			return Ok(data);
		}

		// 8926 {isGet 0} -> HttpCallBack.GetServerWelfareData: the end, the tier the player is at (grade, from 1), the points of
		// the server (totalPoint) and the player's, and the buys made (buyNum). {isGet 2} buys pointBenifit_buy_cost_diam points
		// for as many diamonds, pointBenifit_buy_num times; {isGet 1, grade} takes the tier's prize once the server's points
		// reach its totalpoints and the player's its personalPoints (type_pointGift_gradeReward), then the next tier.
		[Cmd("8926")]
		object ServerWelfare(Request r)
		{
			Player p = r.Player;
			Table t = T["pointGift_gradeReward"];
			int grade = (int)p.Num("welfareGrade") + 1;
			long total = 0;
			foreach (Player x in ByPoints()) total += Points(x);
			var changed = new Dictionary<string, object>();
			if (r.Str("isGet") == "1")
			{
				string g = grade.ToString();
				if (r.Str("grade") != g || !t.Rows.ContainsKey(g)) return Info("reward_already_got");
				if (total < Rate(t, g, "totalpoints") || Points(p) < Rate(t, g, "personalPoints")) return Info("integral_not_enough");
				p.Set("welfareGrade", grade);
				foreach (string prize in t.Get(g, "prize").Split(',')) GivePrize(p, prize, changed);
				Log.Write("8926: uid " + p.Uid + " took tier " + g);
				return Ok(Obj("grade", grade + 1, "rewards", changed));
			}
			if (r.Str("isGet") == "2")
			{
				if (p.Num("welfareBuys") >= T.ConstantInt("pointBenifit_buy_num", 0)) return Info("buy_count_not_enough");
				if (!Pay(p, "2&" + T.ConstantInt("pointBenifit_buy_cost_diam", 0), changed)) return Info("diam_not_enough");
				p.Set("welfareBuys", p.Num("welfareBuys") + 1);
				total = 0;
				foreach (Player x in ByPoints()) total += Points(x);
			}
			var data = Obj("totalPoint", total, "personalPoint", Points(p), "buyNum", p.Num("welfareBuys"));
			if (r.Str("isGet") == "2")
			{
				data["diam"] = p.Num("diam");
				data["rewards"] = new Dictionary<string, object>();
				return Ok(data);
			}
			data["endTime"] = ActivityEndMs("38");
			data["grade"] = grade;
			return Ok(data);
		}

		// ---- combine-server gifts (PageCombineActivity): the type_giftPackage rows of a type_giftPackage activity; a row of
		// money_type 0 is taken once the player's recharge reaches its needs, another is bought for needs of that resource ----
		int GiftState(Player p, Table t, string id)
		{
			if (new List<string>(p.Str("giftPackages").Split(',')).Contains(id)) return 1;
			if (t.Get(id, "money_type", "0") != "0") return 2;
			return p.Num("recharge") >= Rate(t, id, "needs") ? 0 : 2;
		}

		// 8936 {activityId, isGet 0} -> HttpCallBack.GetCombineActivityData: the activity's rows with their state (0 to take,
		// 1 taken, 2 not reached or to buy) and the recharge. {isGet 1, activityId, id} takes or buys a row: rewards.
		[Cmd("8936")]
		object CombineActivity(Request r)
		{
			Player p = r.Player;
			Table t = T["giftPackage"];
			string id = r.Str("id");
			if (r.Str("isGet") == "1")
			{
				if (t.Get(id, "activityId") != r.Str("activityId") || GiftState(p, t, id) == 1) return Info("reward_already_got");
				var changed = new Dictionary<string, object>();
				if (t.Get(id, "money_type", "0") != "0")
				{
					string price = t.Get(id, "money_type") + "&" + t.Get(id, "needs", "0");
					if (!Pay(p, price, changed)) return Info(ShortCode(T["resources"], price));
				}
				else if (GiftState(p, t, id) != 0) return Info("recharge_not_enough");
				p.Set("giftPackages", p.Str("giftPackages") + "," + id);
				foreach (string prize in t.Get(id, "rewards").Split(';')) GivePrize(p, prize, changed);
				Log.Write("8936: uid " + p.Uid + " took gift " + id);
				return Ok(Obj("rewards", changed));
			}
			var list = new List<object>();
			foreach (string row in t.Ids) if (t.Get(row, "activityId") == r.Str("activityId")) list.Add(Obj("id", row, "state", GiftState(p, t, row)));
			return Ok(Obj("list", list, "recharge", p.Num("recharge")));
		}

		// ---- combine-server exchange (PageCombineExchange): type_exchange_activity rows by tab (signId); a tab whose
		// conditionType is a type_resources id is a store paid in it (needNum, buyLimit times, 0 without limit), another a
		// list of tasks on that condition (consumeDiam: the diamonds spent while the activities run), each taken once ----
		Dictionary<string, object> ExchangeInfo(Player p)
		{
			Table t = T["exchange_activity"];
			var bought = new Dictionary<string, object>();
			var tasks = new Dictionary<string, object>();
			var taken = new Dictionary<string, object>();
			foreach (string id in t.Ids)
			{
				string type = t.Get(id, "conditionType"), numId = t.Get(id, "numId");
				if (T["resources"].Rows.ContainsKey(type)) bought[numId] = p.Num("exchangeBuy" + numId);
				else
				{
					tasks[type] = type == "consumeDiam" ? Points(p) : 0;
					var got = new List<object>();
					foreach (string n in p.Str("exchangeTasks" + type).Split(',')) if (n.Length > 0) got.Add(n);
					taken[type] = got;
				}
			}
			return Obj("exchangeCoin", p.Num("exchangeCoin"), "exchangeBuyInfos", bought, "taskInfos", tasks, "taskRewardInfos", taken);
		}

		// 7329 -> HttpCallBack.OpenCombineExchange: the end of activity 42, the coin held and the buys and tasks.
		[Cmd("7329")]
		object CombineExchange(Request r)
		{
			var data = ExchangeInfo(r.Player);
			data["endTime"] = ActivityEndMs("42");
			return Ok(data);
		}

		// 7330 {numId} -> BuyCombineExchange: a store row bought for its price, within its limit: rewards, the coin, the buys.
		[Cmd("7330")]
		object CombineExchangeBuy(Request r)
		{
			Player p = r.Player;
			Table t = T["exchange_activity"];
			string row = null;
			foreach (string id in t.Ids) if (t.Get(id, "numId") == r.Str("numId") && T["resources"].Rows.ContainsKey(t.Get(id, "conditionType"))) row = id;
			if (row == null) return Info("param_error");
			string numId = t.Get(row, "numId"), price = t.Get(row, "conditionType") + "&" + t.Get(row, "needNum", "0");
			if (Rate(t, row, "buyLimit") > 0 && p.Num("exchangeBuy" + numId) >= Rate(t, row, "buyLimit")) return Info("buy_count_not_enough");
			if (!Pay(p, price, new Dictionary<string, object>())) return Info(ShortCode(T["resources"], price));
			p.Set("exchangeBuy" + numId, p.Num("exchangeBuy" + numId) + 1);
			var data = ExchangeInfo(p);
			data["rewards"] = GivePrize(p, t.Get(row, "rewards"), new Dictionary<string, object>());
			data["exchangeCoin"] = p.Num("exchangeCoin");
			Log.Write("7330: uid " + p.Uid + " bought " + row);
			return Ok(data);
		}

		// 7331 {numId, type} -> GetCombineExchange: a task whose condition reached its needNum, once: rewards, the tasks.
		[Cmd("7331")]
		object CombineExchangeTask(Request r)
		{
			Player p = r.Player;
			Table t = T["exchange_activity"];
			string type = r.Str("type"), row = null;
			foreach (string id in t.Ids) if (t.Get(id, "numId") == r.Str("numId") && t.Get(id, "conditionType") == type) row = id;
			if (row == null || T["resources"].Rows.ContainsKey(type)) return Info("param_error");
			var info = ExchangeInfo(p);
			if (((List<object>)((Dictionary<string, object>)info["taskRewardInfos"])[type]).Contains(r.Str("numId"))) return Info("reward_already_got");
			if (Convert.ToInt64(((Dictionary<string, object>)info["taskInfos"])[type]) < Rate(t, row, "needNum")) return Info("task_not_finished");
			p.Set("exchangeTasks" + type, p.Str("exchangeTasks" + type) + "," + r.Str("numId"));
			var changed = new Dictionary<string, object>();
			foreach (string prize in t.Get(row, "rewards").Split(',')) GivePrize(p, prize, changed);
			var data = ExchangeInfo(p);
			data["rewards"] = changed;
			Log.Write("7331: uid " + p.Uid + " took task " + row);
			return Ok(data);
		}
	}
}
