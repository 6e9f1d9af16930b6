// Stand-in for the game server: the diamond shop's orders (8887, 8898, 8998, 8899), the VIP packages (8008) and the
// pay-activity page's list (8000), sign-in (8001), level gifts (8003) and fight-value rewards (8009). Billing is not rebuilt: an
// order is paid only by the payment service's notice, which the SDK stand-in sends only when a test sets it paid; else it
// ends unpaid and gives nothing.
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		class Order
		{
			public string Id, ProductId;
			public bool Open = true, Paid;
		}

		readonly Dictionary<Player, List<Order>> orders = new Dictionary<Player, List<Order>>();
		int orderCount;

		List<Order> OrdersOf(Player p)
		{
			if (!orders.ContainsKey(p)) orders[p] = new List<Order>();
			return orders[p];
		}

		// The paid purchases of each player, one row a product (UserIAPMgr: cid, effictive, lastBuyDate, buyCount, expiryDate).
		readonly Dictionary<Player, List<Dictionary<string, object>>> purchases = new Dictionary<Player, List<Dictionary<string, object>>>();

		List<Dictionary<string, object>> PurchasesOf(Player p)
		{
			if (!purchases.ContainsKey(p)) purchases[p] = new List<Dictionary<string, object>>();
			return purchases[p];
		}

		// 8887 -> HttpCallBack.GetUserIAPData: the player's paid purchases (UserIAPMgr).
		[Cmd("8887")]
		object Purchases(Request r) { return Ok(new List<object>(PurchasesOf(r.Player))); }

		// The payment service's notice (/pay/notify, "orderId=..&amount=.."): an open order is paid when the amount is its
		// type_iap price.
		public string PaymentNotice(string body)
		{
			var form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&'))
				if (pair.IndexOf('=') > 0) form[pair.Substring(0, pair.IndexOf('='))] = System.Uri.UnescapeDataString(pair.Substring(pair.IndexOf('=') + 1));
			lock (store.Lock)
				foreach (var list in orders)
					foreach (Order o in list.Value)
						if (form.ContainsKey("orderId") && o.Id == form["orderId"] && o.Open && form.ContainsKey("amount") && T["iap"].Get(o.ProductId, "price") == form["amount"])
						{
							o.Paid = true;
							Log.Write("pay notice: order " + o.Id + " paid");
							return "success";
						}
			return "fail";
		}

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

		// 8899 {orderId, opcode} -> HttpCallBack.RequestIapResult: the order's result. Unpaid, the order closes and is refused
		// with the client's own "purchase failed" text; paid, it closes giving type_iap's diamonds (and firstGet on the product's
		// first buy) and its vipExp to the recharge (the VIP level).
		[Cmd("8899")]
		object OrderResult(Request r)
		{
			Player p = r.Player;
			foreach (Order o in OrdersOf(p))
				if (o.Id == r.Str("orderId") && o.Open)
				{
					o.Open = false;
					if (!o.Paid)
					{
						Log.Write("8899: uid " + p.Uid + " order " + o.Id + " closed unpaid");
						break;
					}
					var bought = PurchasesOf(p).Find(row => row["cid"].ToString() == o.ProductId);
					bool firstPay = p.Num("recharge") == 0;
					var rewards = new Dictionary<string, object>();
					GiveItem(p, "2", Int(T["iap"].Get(o.ProductId, "diamond", "0")) + (bought == null ? Int(T["iap"].Get(o.ProductId, "firstGet", "0")) : 0), rewards);
					p.Set("recharge", p.Num("recharge") + Int(T["iap"].Get(o.ProductId, "vipExp", "0")));
					Recharged(p, Int(T["iap"].Get(o.ProductId, "vipExp", "0")));
					if (bought == null) PurchasesOf(p).Add(bought = Obj("cid", o.ProductId, "effictive", "1", "buyCount", 0, "expiryDate", 0));
					bought["buyCount"] = Int(bought["buyCount"]) + 1;
					bought["lastBuyDate"] = Store.Now();
					rewards["recharge"] = p.Num("recharge");
					rewards["isFirst"] = firstPay ? "1" : "0";
					Log.Write("8899: uid " + p.Uid + " order " + o.Id + " paid: " + rewards["diam"] + " diamonds");
					// The client applies rewards under dailyReward's branch: empty, the daily rewards of a card are not taken here.
					return Ok(Obj("orderId", o.Id, "productId", o.ProductId, "purchase", new Dictionary<string, object>(bought), "rewards", rewards,
						"dailyReward", new Dictionary<string, object>()));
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
					"starttime", start, "endtime", start + days * DayMs, "needRemind", "1"));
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
			if (s[1] > 0 && s[1] / DayMs == Store.Now() / DayMs) return Info("今日已领取");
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
