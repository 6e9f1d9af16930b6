// Stand-in for the game server: stamina and gold purchase (7010/7011), stamina over time (2012), the profile's name
// (2026/2027), icon (2029) and gift codes (2030).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// The player's VIP level, as VipMgr.VipLevel counts it: the last type_vip row whose rmb the recharge reaches.
		int Vip(Player p)
		{
			int vip = 0;
			foreach (string id in T["vip"].Ids)
			{
				int rmb;
				if (int.TryParse(T["vip"].Get(id, "rmb", "0"), out rmb) && rmb <= p.Num("recharge")) int.TryParse(id, out vip);
			}
			return vip;
		}

		int VipLimit(Player p, string column) { return int.Parse(T["vip"].Get(Vip(p).ToString(), column, "0")); }

		// The sum of a type_buyPower column over the next n purchases after those bought (rows bought+1..bought+n),
		// as BuyPowerMgr.GetAddValue counts the price; -1 when the rows run out.
		int BuyRows(int bought, int n, string column)
		{
			int sum = 0;
			for (int i = bought + 1; i <= bought + n; i++)
			{
				int v;
				if (!T["buyPower"].Rows.ContainsKey(i.ToString())) return -1;
				int.TryParse(T["buyPower"].Get(i.ToString(), column, "0"), out v);
				sum += v;
			}
			return sum;
		}

		// n (count) more purchases within the VIP level's limit, paid in diamonds at the table's price of those purchases:
		// the changed fields, or the refusal (infocode).
		Dictionary<string, object> BuyTimes(Request r, string counter, string limit, string costColumn, out int n)
		{
			Player p = r.Player;
			if (!int.TryParse(r.Str("count"), out n) || n < 1) n = 1;
			int bought = (int)p.Num(counter), cost = BuyRows(bought, n, costColumn);
			if (bought + n > VipLimit(p, limit) || cost < 0) return Info("你的购买的次数用完，请提升VIP等级。");
			var changed = new Dictionary<string, object>();
			if (!Pay(p, "2&" + cost, changed)) return Info("diam_not_enough");
			p.Set(counter, bought + n);
			changed["diam"] = p.Num("diam");
			changed[counter] = bought + n;
			return changed;
		}

		// 7010 {count} -> HttpCallBack.BuyPower (PageBuyPower.BuyPower): purchase_power stamina a purchase.
		[Cmd("7010")]
		object BuyPowerTimes(Request r)
		{
			int n;
			Dictionary<string, object> changed = BuyTimes(r, "buyPowerCount", "powerLimit", "powerCost", out n);
			if (changed.ContainsKey("infocode")) return changed;
			Player p = r.Player;
			p.Set("power", p.Num("power") + n * T.ConstantInt("purchase_power", 0));
			changed["power"] = p.Num("power");
			Log.Write("7010: uid " + p.Uid + " bought stamina x" + n + ", diam now " + p.Num("diam"));
			return Ok(changed);
		}

		// 7011 {count} -> HttpCallBack.PurchaseGoldCoin: the gold column of those purchases; goldOffset is the gold given.
		[Cmd("7011")]
		object BuyGoldTimes(Request r)
		{
			int n;
			Player p = r.Player;
			Dictionary<string, object> changed = BuyTimes(r, "buyGoldCount", "clickGoldLimit", "goldHandCost", out n);
			if (changed.ContainsKey("infocode")) return changed;
			int gold = BuyRows((int)p.Num("buyGoldCount") - n, n, "gold");
			p.Set("gold", p.Num("gold") + gold);
			changed["gold"] = p.Num("gold");
			changed["goldOffset"] = gold;
			Log.Write("7011: uid " + p.Uid + " bought gold x" + n + " (" + gold + "), diam now " + p.Num("diam"));
			return Ok(changed);
		}

		// 2012 -> HttpCallBack.UpdatePowerCallBack: stamina grows by one each power_cd seconds since powtims, up to the
		// level's manual (type_level); at the top, powtims restarts from now.
		[Cmd("2012")]
		object PowerOverTime(Request r)
		{
			Player p = r.Player;
			long now = Store.Now(), cd = T.ConstantInt("power_cd", 360) * 1000L, since = p.Num("powtims");
			int max;
			int.TryParse(T["level"].Get(Level(p).ToString(), "manual", "0"), out max);
			long grown = p.Num("power") < max ? (now - since) / cd : 0;
			if (grown > 0) p.Set("power", Math.Min(max, p.Num("power") + grown));
			p.Set("powtims", p.Num("power") >= max ? now : since + grown * cd);
			return Ok(Obj("power", p.Num("power"), "powtims", p.Num("powtims")));
		}

		// 2026 -> HttpCallBack.RandomSummonerName: a name no player of the server holds.
		[Cmd("2026")]
		object RandomName(Request r)
		{
			string name;
			do name = "player" + store.RandomLetters(6); while (NameTaken(r.Player, name));
			return Ok(Obj("name", name));
		}

		bool NameTaken(Player self, string name)
		{
			foreach (Player p in store.PlayersOn(self.ServerId)) if (p != self && p.Str("nickname") == name) return true;
			return false;
		}

		// 2027 {name} -> HttpCallBack.CorrectSummonerName: the first rename is free, each later one costs
		// modify_user_name_cost diamonds (the client's default, 100, unless type_constant holds it); a name held by
		// another player is refused.
		[Cmd("2027")]
		object Rename(Request r)
		{
			Player p = r.Player;
			string name = r.Str("name").Trim();
			if (name.Length == 0) return Info("您没有输入战队名称，请输入!");
			if (NameTaken(p, name)) return Info("name_exist");
			var changed = new Dictionary<string, object>();
			if (p.Num("modifyNameCount") >= 1 && !Pay(p, "2&" + T.ConstantInt("modify_user_name_cost", 100), changed)) return Info("diam_not_enough");
			p.Set("nickname", name);
			p.Set("modifyNameCount", p.Num("modifyNameCount") + 1);
			Log.Write("2027: uid " + p.Uid + " renamed to " + name);
			return Ok(Obj("name", name, "diam", p.Num("diam"), "modifyNameCount", p.Num("modifyNameCount")));
		}

		// 2029 {head: "heroCid&skinId[&1]"} -> HttpCallBack.CorrectSummonerIcon: the icon of a hero the player holds (that
		// cid), in a skin of that hero (type_heroSkin heroId); "&1" is the awakened look.
		[Cmd("2029")]
		object ChangeIcon(Request r)
		{
			Player p = r.Player;
			string[] head = r.Str("head").Split('&');
			bool owned = false;
			foreach (var role in p.Roles) if (role["cid"].ToString() == head[0]) owned = true;
			if (!owned || head.Length < 2 || T["heroSkin"].Get(head[1], "heroId") != T["hero"].Get(head[0], "heroId")) return Info("暂时没有获得此皮肤！");
			p.Set("head", r.Str("head"));
			Log.Write("2029: uid " + p.Uid + " took icon " + r.Str("head"));
			return Ok(Obj("head", r.Str("head")));
		}

		// 2030 {code} -> HttpCallBack.ExchangeCodeGetGoods: a gift code of the server's settings pays its reward
		// ("id&amount|...") once per player; data = the new totals of what changed (UserMgr.UpdateAndShowRewards).
		readonly Dictionary<Player, HashSet<string>> usedCodes = new Dictionary<Player, HashSet<string>>();

		[Cmd("2030")]
		object GiftCode(Request r)
		{
			Player p = r.Player;
			string code = r.Str("code").Trim(), reward;
			if (!settings.GiftCodes.TryGetValue(code, out reward)) return Info("code_not_exist");
			if (!usedCodes.ContainsKey(p)) usedCodes[p] = new HashSet<string>();
			if (!usedCodes[p].Add(code)) return Info("code_used");
			var changed = new Dictionary<string, object>();
			foreach (string item in reward.Split('|'))
			{
				string[] kv = item.Split('&');
				int n;
				if (kv.Length == 2 && int.TryParse(kv[1], out n)) GiveItem(p, kv[0], n, changed);
			}
			Log.Write("2030: uid " + p.Uid + " used gift code " + code);
			return Ok(changed);
		}
	}
}
