// Stand-in for the game server: the diamond shop's orders (8887, 8898, 8998, 8899), the VIP packages (8008) and the
// pay-activity page's list (8000), sign-in (8001), level gifts (8003) and fight-value rewards (8009). Billing is not rebuilt: no payment service
// ever reports an order paid here, so an order ends unpaid and gives nothing.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		class Order
		{
			public string Id, ProductId;
			public bool Open = true;
		}

		readonly Dictionary<Player, List<Order>> orders = new Dictionary<Player, List<Order>>();
		int orderCount;

		List<Order> OrdersOf(Player p)
		{
			if (!orders.ContainsKey(p)) orders[p] = new List<Order>();
			return orders[p];
		}

		// 8887 -> HttpCallBack.GetUserIAPData: the player's paid purchases (UserIAPMgr); none is ever paid.
		[Cmd("8887")]
		object Purchases(Request r) { return Ok(new List<object>()); }

		// 8898 {productId} -> HttpCallBack.RequestOrderId: a new order for a type_iap row, which the client hands to
		// the payment SDK.
		[Cmd("8898")]
		object NewOrder(Request r)
		{
			string productId = r.Str("productId");
			if (!T["iap"].Rows.ContainsKey(productId)) return Info("购买失败");
			var o = new Order { Id = r.Player.Uid + "-" + (++orderCount), ProductId = productId };
			OrdersOf(r.Player).Add(o);
			Log.Write("8898: uid " + r.Player.Uid + " order " + o.Id + " for product " + productId);
			return Ok(Obj("orderId", o.Id, "productId", productId));
		}

		// 8998 {platform} -> HttpCallBack.UpdateOrderInfo: the player's oldest order still open (havOld "1"), whose
		// result the client then asks for with 8899; else havOld "0".
		[Cmd("8998")]
		object PendingOrder(Request r)
		{
			foreach (Order o in OrdersOf(r.Player))
				if (o.Open) return Ok(Obj("havOld", "1", "platform", r.Str("platform"), "productId", o.ProductId, "orderId", o.Id));
			return Ok(Obj("havOld", "0"));
		}

		// 8899 {orderId, opcode} -> HttpCallBack.RequestIapResult: the order's result. The payment service never
		// reports it paid, so the order closes unpaid and is refused with the client's own "purchase failed" text.
		[Cmd("8899")]
		object OrderResult(Request r)
		{
			foreach (Order o in OrdersOf(r.Player))
				if (o.Id == r.Str("orderId") && o.Open)
				{
					o.Open = false;
					Log.Write("8899: uid " + r.Player.Uid + " order " + o.Id + " closed unpaid");
				}
			return Info("购买失败");
		}

		// 8008 {vipLv} -> HttpCallBack.BuyVipPackage: a VIP level's package (type_vip vipPackage) for its
		// vipPackagePrice in diamonds, once, when the player's VIP level reaches it.
		[Cmd("8008")]
		object BuyVipPackage(Request r)
		{
			Player p = r.Player;
			string level = r.Str("vipLv");
			string package = T["vip"].Get(level, "vipPackage");
			if (package.Length == 0) return Info("server_error");
			if (int.Parse(level) > Vip(p)) return Info("请先提升VIP等级");
			var bought = new List<string>(p.Str("buyVipPackageState").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
			if (bought.Contains(level)) return Info("已经购买过了");
			var changed = new Dictionary<string, object>();
			if (!Pay(p, "2&" + T["vip"].Get(level, "vipPackagePrice", "0"), changed)) return Info("diam_not_enough");
			var rewards = new Dictionary<string, object>();
			foreach (string item in package.Split(';'))
				GiveItem(p, item.Split('&')[0], int.Parse(item.Split('&')[1]), rewards);
			bought.Add(level);
			p.Set("buyVipPackageState", string.Join(",", bought));
			Log.Write("8008: uid " + p.Uid + " bought VIP " + level + "'s package");
			return Ok(Obj("diamCost", p.Num("diam"), "rewards", rewards, "buyVipPackageState", p.Str("buyVipPackageState")));
		}

		// 8000 -> HttpCallBack.GetPayActivityData (UserPayActivityMgr.ApplyData): the activities of type_amazingActivity
		// open at the player's level; time 0 is always open.
		[Cmd("8000")]
		object PayActivities(Request r)
		{
			var list = new List<object>();
			Table t = T["amazingActivity"];
			foreach (string id in t.Ids)
			{
				int need;
				int.TryParse(t.Get(id, "needLevel", "0"), out need);
				if (need > Level(r.Player)) continue;
				long start = r.Player.RegTime, days;
				long.TryParse(t.Get(id, "time", "0"), out days);
				list.Add(Obj("id", id, "activityType", t.Get(id, "activityType"), "activityId", t.Get(id, "activityId"),
					"starttime", start, "endtime", start + days * 86400000L, "needRemind", "1"));
			}
			return Ok(list);
		}

		// The player's sign-ins: days signed and the time of the last.
		readonly Dictionary<Player, long[]> signIns = new Dictionary<Player, long[]>();

		// 8001 {id, signId, isGet} -> HttpCallBack.GetSignInData (PageSignIn): the days signed (day) and the last
		// (lastDate); isGet 1 signs the next day, once a day, and gives its rewards (type_dailySign's row of signId and
		// that day: "main;cid&n,cid&n").
		[Cmd("8001")]
		object SignIn(Request r)
		{
			Player p = r.Player;
			if (!signIns.ContainsKey(p)) signIns[p] = new long[2];
			long[] s = signIns[p];
			var data = Obj("id", r.Str("id"), "signId", r.Str("signId"), "lastDate", s[1], "day", s[0]);
			if (r.Str("isGet") != "1") return Ok(data);
			string row = null;
			foreach (string id in T["dailySign"].Ids)
				if (T["dailySign"].Get(id, "signId") == r.Str("signId") && T["dailySign"].Get(id, "day") == (s[0] + 1).ToString()) row = id;
			if (row == null) return Info("已领取");
			if (s[1] > 0 && s[1] / 86400000L == Store.Now() / 86400000L) return Info("今日已领取");
			var rewards = new Dictionary<string, object>();
			foreach (string item in T["dailySign"].Get(row, "rewards").Split(';')[1].Split(','))
				GiveItem(p, item.Split('&')[0], int.Parse(item.Split('&')[1]), rewards);
			s[0]++;
			s[1] = Store.Now();
			Log.Write("8001: uid " + p.Uid + " signed day " + s[0]);
			data["day"] = s[0];
			data["lastDate"] = s[1];
			data["rewards"] = rewards;
			return Ok(data);
		}

		// The level gifts each player has taken.
		readonly Dictionary<Player, List<string>> levelGifts = new Dictionary<Player, List<string>>();

		// 8003 {id, isGet 0} -> HttpCallBack.GetLevelReward (LevelRewardMgr.SetData): the levels taken (list);
		// {lv, isGet 1}: type_lvgifts' reward of that level, once, when the player's level reaches it.
		[Cmd("8003")]
		object LevelGift(Request r)
		{
			Player p = r.Player;
			if (!levelGifts.ContainsKey(p)) levelGifts[p] = new List<string>();
			List<string> taken = levelGifts[p];
			if (r.Str("isGet") != "1")
			{
				var list = new List<object>();
				foreach (string lv in taken) list.Add(Obj("lv", lv));
				return Ok(Obj("id", r.Str("id"), "list", list));
			}
			string level = r.Str("lv"), row = null;
			foreach (string id in T["lvgifts"].Ids) if (T["lvgifts"].Get(id, "lv") == level) row = id;
			if (row == null) return Info("server_error");
			if (int.Parse(level) > Level(p)) return Info("等级不足");
			if (taken.Contains(level)) return Info("已领取");
			var rewards = new Dictionary<string, object>();
			foreach (string item in T["lvgifts"].Get(row, "reward").Split(';'))
				GiveItem(p, item.Split('&')[0], int.Parse(item.Split('&')[1]), rewards);
			taken.Add(level);
			Log.Write("8003: uid " + p.Uid + " took level " + level + "'s gift");
			return Ok(Obj("lv", level, "rewards", rewards));
		}

		// The fight-value rewards each player has taken.
		readonly Dictionary<Player, List<string>> swordRewards = new Dictionary<Player, List<string>>();

		// 8009 {id, isGet 0} -> HttpCallBack.GetSwordReward (SwordRewardMgr.SetData): the tiers taken (list); {sword,
		// isGet 1}: type_sword_rewards' rewards of that tier, once, when the fight value the client last sent (1016)
		// reaches it.
		[Cmd("8009")]
		object SwordReward(Request r)
		{
			Player p = r.Player;
			if (!swordRewards.ContainsKey(p)) swordRewards[p] = new List<string>();
			List<string> taken = swordRewards[p];
			if (r.Str("isGet") != "1")
			{
				var list = new List<object>();
				foreach (string sword in taken) list.Add(Obj("sword", sword));
				return Ok(Obj("id", r.Str("id"), "list", list));
			}
			string tier = r.Str("sword"), row = null;
			foreach (string id in T["sword_rewards"].Ids) if (T["sword_rewards"].Get(id, "sword") == tier) row = id;
			if (row == null) return Info("server_error");
			if (int.Parse(tier) > p.Sword) return Info("战力不足");
			if (taken.Contains(tier)) return Info("已领取");
			var rewards = new Dictionary<string, object>();
			foreach (string item in T["sword_rewards"].Get(row, "rewards").Split(';'))
				GiveItem(p, item.Split('&')[0], int.Parse(item.Split('&')[1]), rewards);
			taken.Add(tier);
			Log.Write("8009: uid " + p.Uid + " took fight value " + tier + "'s reward");
			return Ok(Obj("sword", tier, "rewards", rewards));
		}
	}
}
