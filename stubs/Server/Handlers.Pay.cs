// Stand-in for the game server: the diamond shop's orders (8887, 8898, 8998, 8899) and the VIP packages (8008).
// Billing is not rebuilt: no payment service ever reports an order paid here, so an order ends unpaid and gives nothing.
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
	}
}
